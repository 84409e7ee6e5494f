/*
 * Attaches an aura to a brick when it starts. The game controller's aura prefab is spawned at the
 * brick's position and rotation, and its children named Plane are resized and turned to fit the
 * brick's shape index. The aura is then parented to the brick and nudged by a per-shape offset.
 * Shape indices 1 to 7 each have their own branch, and any other index spawns nothing. Every
 * branch uses the same prefab and differs only in the plane scale, rotation and offset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlaneSpawner : MonoBehaviour
{
	private GameController gameController;
	
	private BrickBehaviour brick;
	
	public virtual void Start()
	{
		// Looks up the game controller on the object named _main for its aura prefab, and this
		// object's BrickBehaviour for the shape index. Both must exist before SpawnPlanes runs.
		gameController = (GameController) GameObject.Find("_main").GetComponent(typeof(GameController));
		brick = (BrickBehaviour) gameObject.GetComponent(typeof(BrickBehaviour));
		SpawnPlanes();
	}
	
	public virtual void SpawnPlanes()
	{
		// Holds the spawned aura. Its type is object, so it is read through the runtime's dynamic
		// property helpers.
		object spawned = null;
		// Shape 1: planes are scaled to 0.3 wide and 0.6 deep with no turn, then the aura is moved
		// -0.5 on x and 1 on y.
		if (brick.shapeIndex == 1)
		{
			spawned = Instantiate((UnityEngine.Object) (gameController.ZAuraPrefab), transform.position, transform.rotation);
			// Only direct children of the aura are visited; those not named Plane keep their
			// prefab scale.
			IEnumerator children = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"));
			while (children.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(children.Current, typeof(Transform));
				if (child.name == ("Plane"))
				{
					// localScale is a struct copy, so each axis is edited on a copy and assigned
					// back. Rereading before the z edit keeps the new x.
					Vector3 scale = child.localScale;
					scale.x = 0.3f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					scale = child.localScale;
					scale.z = 0.6f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
				}
			}
			object spawnedTransform = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform");
			// Parenting after spawning keeps the aura's world pose, so it starts on the brick and
			// afterwards moves with it.
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnedTransform, "parent", transform);
			global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(spawned, "transform", spawnedTransform)});
			// Translate with three numbers moves in the aura's own space, whose axes match the
			// brick's because it was spawned with the brick's rotation. Example: here it shifts
			// -0.5 along the brick's x axis and 1 along its y axis.
			global::UnityScript.Lang.UnityRuntimeServices.Invoke(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"), "Translate", new object[]{-0.5f, 1, 0}, typeof(MonoBehaviour));
		}
		// Shape 2: planes are scaled to 0.4 by 0.5 and turned 180 degrees about their up axis,
		// then the aura is raised 0.5 on y.
		if (brick.shapeIndex == 2)
		{
			spawned = Instantiate((UnityEngine.Object) (gameController.ZAuraPrefab), transform.position, transform.rotation);
			IEnumerator children = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"));
			while (children.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(children.Current, typeof(Transform));
				if (child.name == ("Plane"))
				{
					Vector3 scale = child.localScale;
					scale.x = 0.4f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					scale = child.localScale;
					scale.z = 0.5f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					// Rotate without a space argument turns the plane about its own up axis.
					child.transform.Rotate(Vector3.up * 180);
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
				}
			}
			object spawnedTransform = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform");
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnedTransform, "parent", transform);
			global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(spawned, "transform", spawnedTransform)});
			global::UnityScript.Lang.UnityRuntimeServices.Invoke(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"), "Translate", new object[]{0, 0.5f, 0}, typeof(MonoBehaviour));
		}
		// Shape 3: as shape 2, plus a further 180-degree turn about the plane's forward axis,
		// which flips it over.
		if (brick.shapeIndex == 3)
		{
			spawned = Instantiate((UnityEngine.Object) (gameController.ZAuraPrefab), transform.position, transform.rotation);
			IEnumerator children = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"));
			while (children.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(children.Current, typeof(Transform));
				if (child.name == ("Plane"))
				{
					Vector3 scale = child.localScale;
					scale.x = 0.4f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					scale = child.localScale;
					scale.z = 0.5f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					child.transform.Rotate(Vector3.up * 180);
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					// This turn is applied after the up turn, so it uses the forward axis as
					// already rotated.
					child.transform.Rotate(Vector3.forward * 180);
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
				}
			}
			object spawnedTransform = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform");
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnedTransform, "parent", transform);
			global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(spawned, "transform", spawnedTransform)});
			global::UnityScript.Lang.UnityRuntimeServices.Invoke(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"), "Translate", new object[]{0, 0.5f, 0}, typeof(MonoBehaviour));
		}
		// Shape 4: square planes of 0.4 by 0.4 with no turn; the zero offset leaves the aura
		// centred on the brick.
		if (brick.shapeIndex == 4)
		{
			spawned = Instantiate((UnityEngine.Object) (gameController.ZAuraPrefab), transform.position, transform.rotation);
			IEnumerator children = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"));
			while (children.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(children.Current, typeof(Transform));
				if (child.name == ("Plane"))
				{
					Vector3 scale = child.localScale;
					scale.x = 0.4f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					scale = child.localScale;
					scale.z = 0.4f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
				}
			}
			object spawnedTransform = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform");
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnedTransform, "parent", transform);
			global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(spawned, "transform", spawnedTransform)});
			global::UnityScript.Lang.UnityRuntimeServices.Invoke(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"), "Translate", new object[]{0, 0, 0}, typeof(MonoBehaviour));
		}
		// Shape 5: planes of 0.4 by 0.5 are turned 90 degrees about up, so their width and depth
		// swap against the brick's axes. The aura is then moved -0.5 on x.
		if (brick.shapeIndex == 5)
		{
			spawned = Instantiate((UnityEngine.Object) (gameController.ZAuraPrefab), transform.position, transform.rotation);
			IEnumerator children = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"));
			while (children.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(children.Current, typeof(Transform));
				if (child.name == ("Plane"))
				{
					Vector3 scale = child.localScale;
					scale.x = 0.4f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					scale = child.localScale;
					scale.z = 0.5f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					child.transform.Rotate(Vector3.up * 90);
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
				}
			}
			object spawnedTransform = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform");
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnedTransform, "parent", transform);
			global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(spawned, "transform", spawnedTransform)});
			global::UnityScript.Lang.UnityRuntimeServices.Invoke(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"), "Translate", new object[]{-0.5f, 0, 0}, typeof(MonoBehaviour));
		}
		// Shape 6: the same 90-degree turn as shape 5 plus a 180-degree flip about forward, with
		// the aura moved +0.5 on x instead of -0.5.
		if (brick.shapeIndex == 6)
		{
			spawned = Instantiate((UnityEngine.Object) (gameController.ZAuraPrefab), transform.position, transform.rotation);
			IEnumerator children = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"));
			while (children.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(children.Current, typeof(Transform));
				if (child.name == ("Plane"))
				{
					Vector3 scale = child.localScale;
					scale.x = 0.4f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					scale = child.localScale;
					scale.z = 0.5f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					child.transform.Rotate(Vector3.up * 90);
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					child.transform.Rotate(Vector3.forward * 180);
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
				}
			}
			object spawnedTransform = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform");
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnedTransform, "parent", transform);
			global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(spawned, "transform", spawnedTransform)});
			global::UnityScript.Lang.UnityRuntimeServices.Invoke(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"), "Translate", new object[]{0.5f, 0, 0}, typeof(MonoBehaviour));
		}
		// Shape 7: planes of 0.4 by 0.5 are flipped 180 degrees about forward without the up turn,
		// then the aura is raised 0.5 on y.
		if (brick.shapeIndex == 7)
		{
			spawned = Instantiate((UnityEngine.Object) (gameController.ZAuraPrefab), transform.position, transform.rotation);
			IEnumerator children = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"));
			while (children.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(children.Current, typeof(Transform));
				if (child.name == ("Plane"))
				{
					Vector3 scale = child.localScale;
					scale.x = 0.4f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					scale = child.localScale;
					scale.z = 0.5f;
					child.localScale = scale;
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
					child.transform.Rotate(Vector3.forward * 180);
					global::UnityScript.Lang.UnityRuntimeServices.Update(children, (object) (child));
				}
			}
			object spawnedTransform = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform");
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(spawnedTransform, "parent", transform);
			global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(spawned, "transform", spawnedTransform)});
			global::UnityScript.Lang.UnityRuntimeServices.Invoke(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(spawned, "transform"), "Translate", new object[]{0, 0.5f, 0}, typeof(MonoBehaviour));
		}
	}
	public virtual void Main()
	{
	}
}
