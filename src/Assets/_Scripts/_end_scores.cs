/*
 * Empty behaviour component; its only method, Main, has no body.
 */
using UnityEngine;

[System.Serializable]
public class PlaceholderBehaviour : MonoBehaviour 
{
	public virtual void Main()
	{
	}
}
