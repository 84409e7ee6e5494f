/*
 * Waits 0.1 s, then pushes each brick tagged inactive_brick that has a rigidbody outward from this
 * object's position, and removes itself two seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExplodeInactiveBricks : MonoBehaviour
{
	private GameController gameController;
	
	
	IEnumerator Start ()
	{
		gameController = ((GameController)(GameObject.Find("_main").GetComponent(typeof(GameController))));

	yield return new WaitForSeconds(0.1f);
	
	GameObject[] inactiveBricks = GameObject.FindGameObjectsWithTag("inactive_brick");
	
	
	for (int i = 0; i < inactiveBricks.Length; i++) {
			// The force grows by 20 per level: level 3 gives 200 + 2 × 20 = 240, with radius 50
			// and upward modifier 3.
			if (inactiveBricks[i].rigidbody && gameController) inactiveBricks[i].gameObject.rigidbody.AddExplosionForce(200 + (gameController.LevelIndex - 1) * 20, transform.position, 50, 3);
		
		}
	
	Destroy(gameObject, 2f);
	}
}
