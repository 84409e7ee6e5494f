/*
 * Records the object's starting local depth (z scale) and width (x scale) in Start; Update and
 * Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class ScaleRecorder : MonoBehaviour
{
	private float initialDepth;
	
	private float initialWidth;
	
	public virtual void Start()
	{
		initialDepth = transform.localScale.z;
		initialWidth = transform.localScale.x;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
