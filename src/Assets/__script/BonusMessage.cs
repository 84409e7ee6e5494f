/*
 * Shows a bonus explanation card that freezes the game until the player presses a key. Start saves
 * the current time scale, sets it to 0, marks a bonus message as shown in the options, and picks a
 * texture and caption type from the name of the cloned prefab. OnGUI draws the card, scaled to the
 * screen height, until it is dismissed. Update waits one second of real time, then on a key press
 * restores the saved time scale, or keeps it at 0 if the pause overlay is up, and destroys the
 * object a second later.
 */
using UnityEngine;

[System.Serializable]
public class BonusMessage : MonoBehaviour
{
	private GameController gameController;
	public GameOptions optionsSettings;
	
	private Texture2D messageTexture;

	/// <summary>
	/// A value from 1 to 6 for gold, antimatter, timewarp, cursed, plutonium and multidimensional;
	/// it selects the caption drawn in OnGUI.
	/// </summary>
	private int messageType ;
/// <summary>
/// Real-time start stamp. realtimeSinceStartup keeps advancing while timeScale is 0, which scaled
/// time does not.
/// </summary>
public	float timeSinceSt;
	
 	private float previousTimeScale;

public		bool dismissed = false;
/// <summary>
/// Stays true for the first second, so a key already held when the card appears does not dismiss it
/// at once.
/// </summary>
public	bool table_showPause = false;
	
	public		Vector3 guiPosition;
	public		Quaternion guiRotation;
	public		Vector3 guiScale ;
	
	public		float guiScaleFactor ;
	public		float screenHeight;
	
	public GUIStyle flyin = new GUIStyle();	
	public GUIStyle smallStyle = new GUIStyle();
		
	void Start ()
	{
timeSinceSt = Time.realtimeSinceStartup;
		table_showPause = true;

		previousTimeScale = Time.timeScale;
		Time.timeScale = 0;

		
		gameController = ((GameController)(GameObject.Find("_main").GetComponent(typeof(GameController))));
optionsSettings = ((GameOptions)(GameObject.Find("_options").GetComponent(typeof(GameOptions))));
		
		optionsSettings.bonusMessageShown = true;
		
		if (gameObject.name == "message_gold_pref(Clone)") {				
			messageTexture = gameController.GoldMessageTexture;	
				
			messageType = 1;
			
			}
			
		if (gameObject.name == "message_antimatter_pref(Clone)") {				
			messageTexture = gameController.AntimatterMessageTexture;
			messageType = 2;
			
			}

		if (gameObject.name == "message_timewarp_pref(Clone)") {				
			messageTexture = gameController.TimewarpMessageTexture;
			messageType = 3;
			
			}

if (gameObject.name == "message_cursed_pref(Clone)") {				
			messageTexture = gameController.CursedMessageTexture;
			messageType = 4;
			
			}

if (gameObject.name == "message_plutonium_pref(Clone)") {				
			messageTexture = gameController.PlutoniumMessageTexture;
			messageType = 5;
			
			}

	if (gameObject.name == "message_multidimensional_pref(Clone)") {				
			messageTexture = gameController.MultidimensionalMessageTexture;
			messageType = 6;
			
			}

flyin.font = (Font)Resources.Load("SartSB");
flyin.alignment = TextAnchor.MiddleLeft;
		flyin.padding.left = 25;
		
flyin.normal.textColor = new Color(1, 1, 1, 1);

smallStyle.font = (Font)Resources.Load("SartSB_small");
smallStyle.alignment = TextAnchor.MiddleLeft;
		smallStyle.padding.left = 25;
		
smallStyle.normal.textColor = new Color(1, 1, 1, 1);

audio.volume = optionsSettings.scaledVolume;
		audio.mute = optionsSettings.muted;
	} 
	
	void Update ()
	{
		if (!(Time.realtimeSinceStartup - timeSinceSt < 1)) {
				
				table_showPause = false;
			}
		
	
		// Both checks are true on the frame a key goes down.
		if (table_showPause == false && Input.anyKeyDown && Input.anyKey) {  
						
			
		if (gameController.IsPauseOverlayShown == false) {
		 
		 Time.timeScale = previousTimeScale;
		 
		 } else {
		 
		 Time.timeScale = 0;
		 
		 }
		 	
			dismissed = true;
			
			 
			Destroy(gameObject, 1f);
			
			
if (optionsSettings.bonusMessageShown == true) {
optionsSettings.bonusMessageShown = false; }
						   }
	}
	
	void OnGUI ()
	{
		if (dismissed == false) { 

screenHeight = Screen.height;

// The layout is designed for an 800 pixel tall screen; at 600 pixels the factor is 0.75.
guiScaleFactor			=	screenHeight / 800;

// This offset makes the scaling act around the screen center. For an 800 wide screen with factor
// 0.75, x becomes 400 − 300 = 100, so x = 400 still maps to 100 + 0.75 × 400 = 400.
guiPosition			= new Vector3 (Screen.width/2 - (Screen.width /2 * guiScaleFactor),Screen.height/2 - (Screen.height/2 * guiScaleFactor),0);
guiRotation			= Quaternion.Euler(0, 0, 0);
guiScale			= new Vector3 (guiScaleFactor, guiScaleFactor, 1.0f);

		Matrix4x4 guiMatrix = Matrix4x4.TRS(guiPosition, guiRotation, guiScale);
				GUI.matrix = guiMatrix;
						
		// The card is 351 wide and starts 180 left of center, so it sits roughly centered; each
		// caption is offset from this corner.
		int messageX = Screen.width /2 - 180;
		int messageY = Screen.height/2;
			
			GUI.Label(new Rect(messageX, 
					messageY-180, 
					351, 
					400),
						messageTexture);
						
						
						
		 if (messageType == 1) GUI.Label(new Rect(messageX+145, 
					messageY-180-120, 
					500, 
					500),
						" +25% \n Score bonus \n for every piece  "
					,flyin);
					
					
					if (messageType == 2) GUI.Label(new Rect(messageX+155, 
					messageY-180-80, 
					500, 
					500),
						" a small piece \n of antimatter \n from a parallel \n universe"
					,smallStyle);
					
					
					
		 if (messageType == 3) GUI.Label(new Rect(messageX+140, 
					messageY-180-100, 
					500, 
					500),
						 " These mysterious \n blocks subdued \n time itself"
					,flyin);
					
					
					
		 if (messageType == 4) GUI.Label(new Rect(messageX+160, 
					messageY-180-120, 
					500, 
					500),
						" One-way \n ticket to the \n high-score"
					,flyin);
					
					
					
	if (messageType == 5) GUI.Label(new Rect(messageX+142, 
					messageY-180+2-90, 
					500, 
					500),
						 " a bit less \n than critical mass \n of plutonium-239"
					,smallStyle);
					
					
					
					
	if (messageType == 6) GUI.Label(new Rect(messageX+142, 
					messageY-180+2-90, 
					500, 
					500),
						 "  These truly rare \n blocks dissolve \n surrounding space"
					,smallStyle);

}}}
