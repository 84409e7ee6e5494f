/*
 * Per-block logic for a falling piece: tracks the block's Row from its height, removes the block
 * once it is locked, and ends the game if the block stays high too long.
 */
using UnityEngine;
using System; 
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class FallingPiece : MonoBehaviour {

	public int IsLocked = 0;
	public int Row;
	private GameController gameController;
	private ScoreManager scoreManager;
	private bool bonusCounted= false;
	private float stallTimer;
	public bool ReachedBottom;		
	
	public virtual void Start () {		
		scoreManager  = ((ScoreManager)(GameObject.Find("_scores").GetComponent(typeof(ScoreManager))));
		stallTimer = 3F;					
		gameController  = ((GameController)(GameObject.Find("_main").GetComponent(typeof(GameController))));
	}
	
	public virtual void Update () {				
		if (!(transform.position.y>(10.3F)))
			ReachedBottom = true;		
		// When locked, the parent stops being steered, a gold bonus parent adds one pending bonus
		// (bonusCounted keeps it to one), and this object is destroyed.
		if ((IsLocked!=0)) {			
			if (RuntimeServices.ToBool(((control)(((Component)(transform.parent)).GetComponent(typeof(control)))))) {
				RuntimeServices.SetProperty(((Component)(transform.parent)).GetComponent(typeof(control)), "steered", ((object)(false)));
			}			
			if ((RuntimeServices.ToBool(((Component)(transform.parent)).GetComponent("GoldBonusBlock")) && !(bonusCounted))) {
				bonusCounted = true;
				scoreManager.pendingBonus = checked(scoreManager.pendingBonus + 1);
			}
			
			UnityEngine.Object.Destroy(gameObject, 0F);	
		}
		
		// Row is round(y + 10.5), so y = -3.2 gives 7.3 and row 7.
		Row = ((int)(UnityEngine.Mathf.Round(((float)transform.position.y)+(10.5F))));		
		
		// While above 10.3 the 3 s timer runs down and calls GameOver at zero, unless the block
		// has already reached 10.3 or lower; being that low also resets the timer.
		stallTimer -= UnityEngine.Time.deltaTime;
		if ((!(stallTimer>(0F)) && !(ReachedBottom)))
			gameController.GameOver();
		
		if (!(transform.position.y>(10.3F)))
			stallTimer = 3F;
	}
	
	public virtual void Main () {	
	}

}
