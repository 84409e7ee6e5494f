/*
 * Steers a piece from the arrow keys while steered is set and landed is not: left and right shift
 * it one unit, up turns it 90 degrees, down sets its fall speed to -12; any collision sets
 * grounded.
 */
using UnityEngine;

[System.Serializable]
public class control : MonoBehaviour {

	public bool steered = false;
	public bool landed = false;
	public bool grounded = false;
	public bool armed = false;
	private float keyRepeatTimer = 0F;
	private bool keyCooldown = false;

	public virtual void Update () {
		keyRepeatTimer -= Time.deltaTime;
		if (!(keyRepeatTimer > 0F))
			keyCooldown = false;

		if (steered && !landed) {
			// Left, right and up share one cooldown: at most one step per frame, repeating every
			// 0.15 s while held; with left and right both held, only left moves.
			if (Input.GetKey("left") && !keyCooldown) {
				keyCooldown = true;
				keyRepeatTimer = 0.15F;
				transform.Translate(Vector3.left, Space.World);
			}
			if (Input.GetKey("right") && !keyCooldown) {
				keyCooldown = true;
				keyRepeatTimer = 0.15F;
				transform.Translate(Vector3.right, Space.World);
			}
			if (Input.GetKey("up") && !keyCooldown) {
				keyCooldown = true;
				keyRepeatTimer = 0.15F;
				transform.Rotate(Vector3.forward * 90);
			}
			if (Input.GetKey("down") && rigidbody) {
				Vector3 velocity = rigidbody.velocity;
				velocity.y = -12F;
				rigidbody.velocity = velocity;
			}
		}

		if (Input.GetKeyUp("left") || Input.GetKeyUp("right") || Input.GetKeyUp("up"))
			keyCooldown = false;
	}

	public virtual void OnCollisionEnter (Collision collision) {
		grounded = true;
	}

	public virtual void Main () {
	}
}
