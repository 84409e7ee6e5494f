/// <summary>
/// Each frame, places the object 15.5 units along the main camera's ray through the mouse cursor,
/// then pins its world Z at -4.58, so it follows the cursor on a fixed plane.
/// </summary>
[System.Serializable]
public class MouseFollower : UnityEngine.MonoBehaviour
{
	public object cameraObject;

	public MouseFollower()
	{
	}

	public virtual void Start()
	{
		this.cameraObject = ((UnityEngine.GameObject)UnityEngine.GameObject.Find("Main Camera"));
	}

	public virtual void Update()
	{
		UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3(((float)UnityEngine.Input.mousePosition.x),((float)UnityEngine.Input.mousePosition.y),((float)((int)0))));
		((UnityEngine.MonoBehaviour)this).transform.position = ((UnityEngine.Ray)ray).GetPoint(15.5f);
		float fixedZ = -4.58f;
		UnityEngine.Vector3 position = ((UnityEngine.MonoBehaviour)this).transform.position;
		position.z = fixedZ;
		((UnityEngine.MonoBehaviour)this).transform.position = position;
	}
}
