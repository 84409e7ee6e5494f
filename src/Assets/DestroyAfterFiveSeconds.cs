/*
 * Destroys its game object five seconds after the component starts.
 */
using UnityEngine;

[System.Serializable]
public class DestroyAfterFiveSeconds : MonoBehaviour
{
	public virtual void Start()
	{
		Destroy(gameObject, 5);
	}
	
	public virtual void Main()
	{
	}
}
