/*
 * Watches a brick's tilt each frame and, once it has stayed tilted for five seconds, spawns an
 * effect object and moves the brick to free space. Update counts down while the z angle sits at
 * least 5 degrees off every quarter turn, then calls SpawnPiece. SpawnPiece attaches a copy of the
 * controller's TeleportObject shaped to match the brick and schedules PlaceFirstFit. PlaceFirstFit
 * scans the controller's ColorGrid for the first clear 5 by 5 area and hands that cell to
 * ResetPiece, which drops the brick there with a random quarter-turn rotation. While expiring, the
 * brick also unsettles bricks it touches.
 */
using UnityEngine;

[System.Serializable]
public class PuzzlePiece : MonoBehaviour {
	/// <summary>
	/// True when the z angle is at least 5 degrees from every multiple of 90: 45 gives true, 88
	/// gives false. Recomputed each Update.
	/// </summary>
	private bool isAxisAligned;
	private bool isAligned;
	private GameController gameController;
	private control controller;
	private BrickBehaviour brick;
	private Texture2D cubeTexture;
	private Texture2D i1Texture;
	private Texture2D i2Texture;
	private Texture2D i3Texture;
	private Texture2D i4Texture;
	private Texture2D l3Texture;
	private Texture2D l2Texture;
	private Texture2D tTexture;
	private Texture2D zTexture;
	/// <summary>
	/// Assigned by name lookup in Start; LoadTextures reads from it, so it must be set first.
	/// </summary>
	public AssetBundleLoader textureSet;
	/// <summary>
	/// Seconds left in the tilt window; reset to 5 whenever the brick is not tilted and after each
	/// spawn.
	/// </summary>
	public float countdown;
	/// <summary>
	/// Turns false once countdown reaches zero, which is the condition Update needs before calling
	/// SpawnPiece.
	/// </summary>
	public bool spawnAllowed;
	public bool isLocked;
	/// <summary>
	/// Set during the last second of the tilt window; OnCollisionStay only disturbs neighbours
	/// while it is true.
	/// </summary>
	public bool isExpiring;

	public void Start () {
		// GameObject.Find returns null when no object has that name, so a scene without RLD_SH or
		// _main fails here with a null reference.
		textureSet = (AssetBundleLoader)GameObject.Find ("RLD_SH").GetComponent (typeof(AssetBundleLoader));
		gameController = (GameController)GameObject.Find ("_main").GetComponent (typeof(GameController));
		// The control and BrickBehaviour components must sit on this same object; ResetPiece and
		// SpawnPiece use them without null checks.
		controller = (control)GetComponent (typeof(control));
		brick = (BrickBehaviour)GetComponent (typeof(BrickBehaviour));
		countdown = 5f;
		spawnAllowed = true;
		// Runs last because it reads textureSet, assigned on the first line.
		LoadTextures ();
	}
	
	
	public void LoadTextures () {
		cubeTexture = (Texture2D)textureSet.cubeTeleport;
		i1Texture = (Texture2D)textureSet.i1Teleport;
		i2Texture = (Texture2D)textureSet.i2Teleport;
		i3Texture = (Texture2D)textureSet.i3Teleport;
		i4Texture = (Texture2D)textureSet.i4Teleport;
		l3Texture = (Texture2D)textureSet.l3Teleport;
		l2Texture = (Texture2D)textureSet.l4Teleport;
		tTexture = (Texture2D)textureSet.tTeleport;
		zTexture = (Texture2D)textureSet.zTeleport;
	}
	
	public void Update () {
		countdown -= Time.deltaTime;
		if(!(countdown > 0)) spawnAllowed = false;
		isAxisAligned = false;
		// Each pair of tests keeps the flag only inside one of [5,85], [95,175], [185,265] or
		// [275,355]. eulerAngles.z lies in [0,360), so angles within 5 degrees of a quarter turn,
		// including 355 to 360, leave it false.
		if(!(transform.eulerAngles.z < 5)) if(!(transform.eulerAngles.z > 85)) isAxisAligned = true;
		if(!(transform.eulerAngles.z < 95)) if(!(transform.eulerAngles.z > 175)) isAxisAligned = true;
		if(!(transform.eulerAngles.z < 185)) if(!(transform.eulerAngles.z > 265)) isAxisAligned = true;
		if(!(transform.eulerAngles.z < 275)) if(!(transform.eulerAngles.z > 355)) isAxisAligned = true;
		isAligned = isAxisAligned;
		// Trace: at 45 degrees, countdown reaches 1 after four seconds and isExpiring turns on.
		// After five it reaches 0 and spawnAllowed drops. The spawn then runs unless the
		// controller is flashing; in that case countdown keeps going negative until the flag
		// clears.
		if(isAligned){ if(!(countdown > 1)) isExpiring = true;
			if(!spawnAllowed && !gameController.IsFlashing){ SpawnPiece();
				spawnAllowed = true;
				countdown = 5f;
				// IsFlashing lives on the shared controller, so while it stays set no PuzzlePiece
				// passes the check above.
				gameController.IsFlashing = true;
				gameController.FlashTimer = 2f;
			}
		}else{ spawnAllowed = true;
			countdown = 5f;
			isExpiring = false;
		}
	}
	
	/// <summary>
	/// Each shapeIndex from 1 to 11 follows the same recipe with its own Plane scale, rotation,
	/// texture and offset: instantiate TeleportObject, reshape its child named Plane, parent it to
	/// this brick, then shift it. Translate uses the object's own axes, so the offset follows the
	/// brick's rotation.
	/// </summary>
	public void SpawnPiece () {
		GameObject piece = null;
		if(brick.shapeIndex == 1){ piece = (GameObject)Instantiate((Object)gameController.TeleportObject, transform.position, transform.rotation);
			foreach(Transform child in piece.transform){
				if(child.name == "Plane"){
					child.localScale = new Vector3(0.3f, child.localScale.y, 0.6f);
					child.renderer.material.SetTexture("_MainTex", i4Texture);
				}
			}
			piece.transform.parent = transform;
			piece.transform.Translate(-0.5f, 1, 0);
		}
		if(brick.shapeIndex == 2){ piece = (GameObject)Instantiate((Object)gameController.TeleportObject, transform.position, transform.rotation);
			foreach(Transform child in piece.transform){
				if(child.name == "Plane"){
					child.localScale = new Vector3(0.4f, child.localScale.y, 0.5f);
					child.transform.Rotate(Vector3.up * 180);
					child.renderer.material.SetTexture("_MainTex", l2Texture);
				}
			}
			piece.transform.parent = transform;
			piece.transform.Translate(0, 0.5f, 0);
		}
		if(brick.shapeIndex == 3){ piece = (GameObject)Instantiate((Object)gameController.TeleportObject, transform.position, transform.rotation);
			foreach(Transform child in piece.transform){
				if(child.name == "Plane"){
					child.localScale = new Vector3(0.4f, child.localScale.y, 0.5f);
					child.transform.Rotate(Vector3.up * 180);
					child.transform.Rotate(Vector3.forward * 180);
					child.renderer.material.SetTexture("_MainTex", l2Texture);
				}
			}
			piece.transform.parent = transform;
			piece.transform.Translate(0, 0.5f, 0);
		}
		if(brick.shapeIndex == 4){ piece = (GameObject)Instantiate((Object)gameController.TeleportObject, transform.position, transform.rotation);
			foreach(Transform child in piece.transform){
				if(child.name == "Plane"){
					child.localScale = new Vector3(0.4f, child.localScale.y, 0.4f);
					child.renderer.material.SetTexture("_MainTex", cubeTexture);
				}
			}
			piece.transform.parent = transform;
			piece.transform.Translate(0, 0, 0);
		}
		if(brick.shapeIndex == 5){ piece = (GameObject)Instantiate((Object)gameController.TeleportObject, transform.position, transform.rotation);
			foreach(Transform child in piece.transform){
				if(child.name == "Plane"){
					child.localScale = new Vector3(0.4f, child.localScale.y, 0.5f);
					child.transform.Rotate(Vector3.up * 90);
					child.renderer.material.SetTexture("_MainTex", zTexture);
				}
			}
			piece.transform.parent = transform;
			piece.transform.Translate(-0.5f, 0, 0);
		}
		if(brick.shapeIndex == 6){ piece = (GameObject)Instantiate((Object)gameController.TeleportObject, transform.position, transform.rotation);
			foreach(Transform child in piece.transform){
				if(child.name == "Plane"){
					child.localScale = new Vector3(0.4f, child.localScale.y, 0.5f);
					child.transform.Rotate(Vector3.up * 90);
					child.transform.Rotate(Vector3.forward * 180);
					child.renderer.material.SetTexture("_MainTex", zTexture);
				}
			}
			piece.transform.parent = transform;
			piece.transform.Translate(0.5f, 0, 0);
		}
		if(brick.shapeIndex == 7){ piece = (GameObject)Instantiate((Object)gameController.TeleportObject, transform.position, transform.rotation);
			foreach(Transform child in piece.transform){
				if(child.name == "Plane"){
					child.localScale = new Vector3(0.4f, child.localScale.y, 0.5f);
					child.transform.Rotate(Vector3.forward * 180);
					child.renderer.material.SetTexture("_MainTex", tTexture);
				}
			}
			piece.transform.parent = transform;
			piece.transform.Translate(0, 0.5f, 0);
		}
		// Shapes 8 to 11 spawn at a child named model instead of the brick's origin; if several
		// match the last one wins, and if none does nothing is spawned.
		if(brick.shapeIndex == 8){
			foreach(Transform model in transform){
				if(model.name == "model") piece = (GameObject)Instantiate((Object)gameController.TeleportObject, model.position, model.rotation);
			}
			if(piece){
				foreach(Transform child in piece.transform){
					if(child.name == "Plane"){
						child.localScale = new Vector3(0.3f, child.localScale.y, 0.3f);
						child.renderer.material.SetTexture("_MainTex", i1Texture);
					}
				}
				piece.transform.parent = transform;
				piece.transform.Translate(0, 0, 0);
			}
		}
		if(brick.shapeIndex == 9){
			foreach(Transform model in transform){
				if(model.name == "model") piece = (GameObject)Instantiate((Object)gameController.TeleportObject, model.position, model.rotation);
			}
			if(piece){
				foreach(Transform child in piece.transform){
					if(child.name == "Plane"){
						child.localScale = new Vector3(0.3f, child.localScale.y, 0.4f);
						child.renderer.material.SetTexture("_MainTex", i2Texture);
					}
				}
				piece.transform.parent = transform;
				piece.transform.Translate(0, 0.5f, 0);
			}
		}
		if(brick.shapeIndex == 10){
			foreach(Transform model in transform){
				if(model.name == "model") piece = (GameObject)Instantiate((Object)gameController.TeleportObject, model.position, model.rotation);
			}
			if(piece){
				foreach(Transform child in piece.transform){
					if(child.name == "Plane"){
						child.localScale = new Vector3(0.3f, child.localScale.y, 0.5f);
						child.renderer.material.SetTexture("_MainTex", i3Texture);
					}
				}
				piece.transform.parent = transform;
				piece.transform.Translate(0, 1, 0);
			}
		}
		if(brick.shapeIndex == 11){
			foreach(Transform model in transform){
				if(model.name == "model") piece = (GameObject)Instantiate((Object)gameController.TeleportObject, model.position, model.rotation);
			}
			if(piece){
				foreach(Transform child in piece.transform){
					if(child.name == "Plane"){
						child.localScale = new Vector3(0.4f, child.localScale.y, 0.4f);
						child.transform.Rotate(Vector3.up * 90);
						child.renderer.material.SetTexture("_MainTex", l3Texture);
					}
				}
				piece.transform.parent = transform;
				piece.transform.Translate(-0.5f, 0.5f, 0);
			}
		}
		// Placement is scheduled 0.6 seconds later for every shapeIndex, even one that spawned
		// nothing.
		Invoke("PlaceFirstFit", 0.6f);
	}
	
	/// <summary>
	/// A cell counts as occupied when Boo's runtime conversion turns its value into true; row is
	/// the first index.
	/// </summary>
	private bool Occupied (int row, int col) {
		return Boo.Lang.Runtime.RuntimeServices.ToBool((object)gameController.ColorGrid[row][col]);
	}
	
	/// <summary>
	/// Scans rows 2 to 19, and columns 2 to 7 within each row, for the first cell whose surrounding
	/// 5 by 5 block is empty. Once found is set, later cells are skipped but the loops still run to
	/// the end.
	/// </summary>
	public void PlaceFirstFit () {
		bool found = false;
		for (int b = 2; b < 20; ++b) {
			for (int g = 2; g < 8; ++g) { if(!found && !Occupied(b, g)){ bool r;
					r = true;
					if(r && Occupied(b - 2, g - 2)) r = false;
					if(r && Occupied(b - 1, g - 2)) r = false;
					if(r && Occupied(b, g - 2)) r = false;
					// Rows past b are tested only while they stay at or below 19, so at b = 19
					// only rows 17 to 19 are checked. Columns always span g-2 to g+2, reaching
					// index 9.
					if(r && b < 19 && Occupied(b + 1, g - 2)) r = false;
					if(r && b < 18 && Occupied(b + 2, g - 2)) r = false;
					if(r && Occupied(b - 2, g - 1)) r = false;
					if(r && Occupied(b - 1, g - 1)) r = false;
					if(r && Occupied(b, g - 1)) r = false;
					if(r && b < 19 && Occupied(b + 1, g - 1)) r = false;
					if(r && b < 18 && Occupied(b + 2, g - 1)) r = false;
					if(r && Occupied(b - 2, g)) r = false;
					if(r && Occupied(b - 1, g)) r = false;
					if(r && Occupied(b, g)) r = false;
					if(r && b < 19 && Occupied(b + 1, g)) r = false;
					if(r && b < 18 && Occupied(b + 2, g)) r = false;
					if(r && Occupied(b - 2, g + 1)) r = false;
					if(r && Occupied(b - 1, g + 1)) r = false;
					if(r && Occupied(b, g + 1)) r = false;
					if(r && b < 19 && Occupied(b + 1, g + 1)) r = false;
					if(r && b < 18 && Occupied(b + 2, g + 1)) r = false;
					if(r && Occupied(b - 2, g + 2)) r = false;
					if(r && Occupied(b - 1, g + 2)) r = false;
					if(r && Occupied(b, g + 2)) r = false;
					if(r && b < 19 && Occupied(b + 1, g + 2)) r = false;
					if(r && b < 18 && Occupied(b + 2, g + 2)) r = false;
					if(r){ found = true;
						// The column goes in as x and the row as y.
						ResetPiece(false, g, b);
					}
				}
			}
		}
		// With no free block the brick falls back to a fixed spawn point.
		if(!found) ResetPiece(true, 0, 0);
	}
	
	/// <summary>
	/// Re-enables physics and unsettles the brick so it drops again from the chosen spot. A cell
	/// maps to world x = xpos - 5 and y = ypos - 10, so column 2, row 2 gives (-3, -8).
	/// </summary>
	public void ResetPiece (bool useDefault, float xpos, float ypos) {
		controller.grounded = false;
		rigidbody.isKinematic = false;
		brick.isSettled = false;
		brick.settleTimer = 3;
		if(useDefault) transform.position = new Vector3(-3f, 11f, 0); else transform.position = new Vector3(xpos - 4.5f - 0.5f, ypos - 9.5f - 0.5f, 0);
		transform.rigidbody.velocity = new Vector3(0, 0, 0);
		transform.rigidbody.angularVelocity = new Vector3(0, 0, 0);
		// Both arguments are ints, so Range returns 0 to 3. The result picks one of four quarter
		// turns, applied from identity so any earlier tilt is discarded.
		int a = (int)Mathf.Round(UnityEngine.Random.Range(0, 4));
		transform.rotation = Quaternion.identity;
		if(a == 1) transform.Rotate(Vector3.forward * 90);
		if(a == 2) transform.Rotate(Vector3.forward * 180);
		if(a == 3) transform.Rotate(Vector3.forward * 270);
		isExpiring = false;
	}
	
	public void DestroySelf () {
		// Removes entries equal to this object from the controller's Blocks before destroying it.
		for ( int a = 0; a < gameController.Blocks.length; ++a) { if(Equals(gameController.Blocks[a], gameObject)) gameController.Blocks.RemoveAt(a);
		}
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public void OnCollisionStay (UnityEngine.Collision collision) {
		// Called for each contact on every physics step, so while this brick is expiring a
		// touching brick keeps its settleTimer held at 3 and stays unsettled.
		if(isExpiring && collision.gameObject.GetComponent(typeof(BrickBehaviour))){ BrickBehaviour a = (BrickBehaviour)collision.gameObject.GetComponent(typeof(BrickBehaviour));
			a.isSettled = false;
			a.settleTimer = 3;
		}
	}
	
}
