/*
 * Each frame clears the x, y and z parts of the object's world rotation quaternion and leaves only
 * w. The object therefore keeps no rotation, whatever turns it.
 */
using UnityEngine;

[System.Serializable]
public class ZeroRotation : MonoBehaviour
{
	private GameController gameController;
	
	public virtual void Start()
	{
		gameController = (GameController) GameObject.Find("_main").GetComponent(typeof(GameController));
	}
	
	public virtual void OnDisable()
	{
	}
	
	public virtual void Update()
	{
		Quaternion rotation = transform.rotation;
		rotation.x = 0;
		transform.rotation = rotation;
		rotation = transform.rotation;
		rotation.y = 0;
		transform.rotation = rotation;
		rotation = transform.rotation;
		rotation.z = 0;
		transform.rotation = rotation;
	}
	
	public virtual void Main()
	{
	}
}
