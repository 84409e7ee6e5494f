/*
 * Runs the end-of-game score screen: when a scene object named "_scores" carries a ScoreManager,
 * it first asks for a player name, otherwise it goes straight to the high-score table. Update
 * reads keys, OnGUI draws the name field or the table, and SaveHighScore and LoadHighScores keep
 * the table in sync with a comma-separated file. Update and the save and escape paths share
 * delayTimer and inputLocked, so a single key press is not acted on twice.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.IO;


[Serializable]
public class ScoreScreen : MonoBehaviour
{
	/// <summary>
	/// Set only when "_scores" exists; OnGUI and SaveHighScore read its totalScore only during name
	/// entry, which needs that object.
	/// </summary>
	private ScoreManager scoreManager;

	private GameObject scoresObject;

	private GUIStyle labelStyle;

	private GUIStyle nameStyle;

	private UnityScript.Lang.Array highScores;

	/// <summary>
	/// Counts down once per frame; while above zero, inputLocked stays set, so every accepted key
	/// press blocks further keys for about 0.25 seconds.
	/// </summary>
	public float delayTimer;

	public bool inputLocked;

	private string playerName;

	private bool showHighScores;

	private bool enteringName;

	public ScoreScreen()
	{
		labelStyle = new GUIStyle();
		nameStyle = new GUIStyle();
		highScores = new UnityScript.Lang.Array();
		playerName = "player";
	}

	public virtual void Start()
	{
		scoresObject = GameObject.Find("_scores");
		if ((bool)scoresObject)
		{
			scoreManager = (ScoreManager)scoresObject.GetComponent(typeof(ScoreManager));
			scoreManager.isEnabled = false;
		}
		Screen.showCursor = true;
		LoadHighScores();
		if ((bool)scoresObject)
		{
			// Without a ScoreManager there is no score to save, so name entry is started only when
			// the object was found.
			BeginNameEntry();
		}
		else
		{
			showHighScores = true;
		}
	}

	public virtual void Update()
	{
		delayTimer -= Time.deltaTime;
		if (!(delayTimer > 0f))
		{
			inputLocked = false;
		}
		if (enteringName)
		{
			if (Input.GetKey("return") || Input.GetKey("enter"))
			{
				if (!inputLocked)
				{
					inputLocked = true;
					delayTimer = 0.25f;
					// inputLocked stays true after saving, so the menu check below cannot fire on
					// the same Enter press in this frame.
					SaveHighScore();
				}
			}
			if (Input.GetKey("escape") && !inputLocked)
			{
				inputLocked = true;
				delayTimer = 0.25f;
				// Escape leaves without saving, and the score is not kept.
				UnityEngine.Object.Destroy(scoresObject);
				enteringName = false;
				showHighScores = true;
			}
		}
		if (!enteringName && (Input.GetKey("space") || Input.GetKey("escape") || Input.GetKey("enter") || Input.GetKey("return") || Input.GetMouseButton(0)) && !inputLocked)
		{
			inputLocked = true;
			delayTimer = 0.25f;
			Application.LoadLevel("menu");
		}
	}

	public virtual void BeginNameEntry()
	{
		enteringName = true;
	}

	public virtual void OnGUI()
	{
		if (enteringName)
		{
			GUI.Label(new Rect(200f, 100f, 500f, 60f), "You Scored  " + scoreManager.totalScore, labelStyle);
			GUI.SetNextControlName("MyTextField");
			// Holds at most 14 characters; focus is set every frame so typing always goes to this
			// field.
			playerName = GUI.TextField(new Rect(200f, 150f, 200f, 20f), playerName, 14);
			GUI.FocusControl("MyTextField");
		}
		if (showHighScores)
		{
			GUI.Label(new Rect(250f, 35f, 500f, 100f), "HIGH SCORES", labelStyle);
			// Row i sits at y = 80 + 30*i, so the third row (i = 2) is at 140, with the name at x
			// 250 and the score at x 450.
			for (int i = 0; i < highScores.length; i++)
			{
				UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[3]
				{
					new Rect(250f, 80 + 30 * i, 500f, 100f),
					UnityRuntimeServices.GetProperty(highScores[i], "PlayerName"),
					nameStyle
				}, typeof(MonoBehaviour));
				GUI.Label(new Rect(450f, 80 + 30 * i, 500f, 100f), UnityRuntimeServices.GetProperty(highScores[i], "Score").ToString(), labelStyle);
			}
		}
	}

	public virtual void SaveHighScore()
	{
		// Commas would break the file format, so "a,b" is split and rejoined as "a b".
		string[] array = playerName.Split(",".ToCharArray());
		playerName = string.Empty;
		int num = 0;
		string[] array2 = array;
		foreach (string text in array2)
		{
			if (num == 0)
			{
				playerName = text;
			}
			else
			{
				playerName = playerName + " " + text;
			}
			num++;
		}
		ScoreEntry entry = new ScoreEntry();
		entry.PlayerName = playerName;
		entry.Score = scoreManager.totalScore;
		highScores.Push(entry);
		// The list ends in the reverse of ScoreEntry's sort order, and only the first 20 entries
		// are kept.
		highScores.Sort();
		highScores.Reverse();
		highScores.length = Math.Min(highScores.length, 20);
		// Rewrites the whole file with one "name,score" line for each kept entry.
		using (StreamWriter streamWriter = new StreamWriter("high_scores.dat"))
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(highScores);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				streamWriter.WriteLine(((UnityRuntimeServices.GetProperty(current, "PlayerName") as string) + ",") + ((UnityRuntimeServices.GetProperty(current, "Score") as int?).ToString() as string));
			}
		}
		UnityEngine.Object.Destroy(scoresObject);
		// Reloads from the file just written, so the table shows what was saved.
		LoadHighScores();
		enteringName = false;
		showHighScores = true;
	}

	public virtual void LoadHighScores()
	{
		((CollectionBase)highScores).Clear();
		if (!File.Exists("high_scores.dat"))
		{
			return;
		}
		StreamReader streamReader = new StreamReader("high_scores.dat");
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(streamReader);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			// Each line must have at least two comma-separated fields with an integer in the
			// second; int.Parse throws otherwise.
			string[] array = RuntimeServices.Coerce(UnityRuntimeServices.Invoke(current, "Split", new object[1] { ",".ToCharArray() }, typeof(MonoBehaviour)), typeof(string[])) as string[];
			ScoreEntry entry = new ScoreEntry();
			entry.PlayerName = array[0];
			entry.Score = int.Parse(array[1]);
			highScores.Push(entry);
		}
		streamReader.Close();
	}

	public virtual void Main()
	{
		labelStyle.font = Resources.Load("dinova") as Font;
		labelStyle.normal.textColor = Color.white;
		nameStyle.font = Resources.Load("GemFont One") as Font;
		nameStyle.normal.textColor = Color.white;
	}
}
