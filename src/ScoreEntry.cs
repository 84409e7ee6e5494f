/*
 * Holds a player name and score, sortable by score.
 */
using UnityEngine;
using System; 
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class ScoreEntry : IComparable {
	public string PlayerName;
	public int Score;	
	
	/// <summary>
	/// Orders by Score alone, ascending; PlayerName plays no part.
	/// </summary>
	public virtual int CompareTo (object other) {
		ScoreEntry a  = ((ScoreEntry)(RuntimeServices.Coerce(other, typeof(ScoreEntry))));
		return Score.CompareTo(a.Score);
	}

}
