/*
 * Serializable data holder pairing an untyped tag with a float offset and a rotation.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class PieceState
{
	public object Tag;
	public float Offset;
	public Quaternion Rotation;
}
