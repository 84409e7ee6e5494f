/*
 * An empty component: its Start and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class PlaceholderBehaviour2 : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Main()
	{
	}
}
