/*
 * Connects the game to the Kongregate host page. Awake asks the page's Kongregate support script,
 * if present, to initialise and call OnKongregateAPILoaded back. That callback stores the player's
 * id, name and token, and SendK submits a score as the HighScore stat.
 */
using UnityEngine;

[System.Serializable]
public class KongregateAPI_script : MonoBehaviour
{
	public bool isKongregate;
	
	public int userId;
	
	public string username = "Guest";
	
	public string gameAuthToken = string.Empty;
	
	public virtual void OnKongregateAPILoaded(string userInfoString)
	{
		isKongregate = true;
		// Expects id, name and token separated by bars; example: "12|player|t" gives userId 12.
		string[] userInfo = userInfoString.Split(new char[]{'|'});
		userId = global::UnityScript.Lang.UnityBuiltins.parseInt(userInfo[0]);
		username = userInfo[1];
		gameAuthToken = userInfo[2];
	}
	
	public virtual void Awake()
	{
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" + " kongregateUnitySupport.initAPI('_options', 'OnKongregateAPILoaded');" + "};");
	}
	
	public virtual void OnGUI()
	{
	}
	
	public virtual void SendK(int score)
	{
		Application.ExternalCall("kongregate.stats.submit", new object[]{"HighScore", score});
	}
	
	public virtual void Main()
	{
	}
}
