/*
 * Destroys its game object six seconds after the component starts.
 */
using UnityEngine;

[System.Serializable]
public class DestroyAfterSixSeconds : MonoBehaviour
{
	public virtual void Start()
	{
		Destroy(gameObject, 6);
	}
	
	public virtual void Main()
	{
	}
}
