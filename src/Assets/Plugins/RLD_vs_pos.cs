/*
 * Writes whichever collider overlaps this grid-cell trigger into the shared GameController grids.
 */
using UnityEngine;

[System.Serializable]
public class GridTracker : MonoBehaviour {
	private GameController gameController;
	
	// Use this for initialization
	public virtual void  Start (){
		gameController=(GameController) GameObject.Find("_main").GetComponent(typeof(GameController));
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	}
	
	/// <summary>
	/// Row is (int)(y+9.5) and column is (int)(x+4.5), so (0.5, -9) gives row 0, column 5.
	/// ColorGrid is written whenever the parent has a rigidbody. BlockGrid is written only for
	/// vertical speed within ±1 and an unlocked piece.
	/// </summary>
	public virtual void  OnTriggerStay ( Collider  other){
		if(other.gameObject.transform.parent.rigidbody){
			if(other.gameObject.transform.parent.rigidbody.velocity.y>-1){
		if(other.gameObject.transform.parent.rigidbody.velocity.y<1)
			if(((FallingPiece) other.GetComponent(typeof(FallingPiece))).IsLocked == 0) gameController.BlockGrid[((int) (transform.position.y+9.5f))][((int) (transform.position.x+4.5f))]=other.gameObject;	
			}
		gameController.ColorGrid[((int) (transform.position.y+9.5f))][((int) (transform.position.x+4.5f))]=other.gameObject;	
	}}
}
