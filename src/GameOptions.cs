/*
 * Holds settings and load progress on an object that survives scene loads, so code in every scene
 * reads and writes the same values.
 */
using UnityEngine;

[System.Serializable]
public class GameOptions : MonoBehaviour
{
	public int antiAliasing = 4;

	public bool ambientOcclusion = true;

	public int volumeScale = 80;

	public int musicVolume = 80;

	public bool glow = true;

	public bool muted = false;

	public bool musicMuted = false;

	public bool optionsOpen = false;

	public bool bonusMessageShown = false;

	public bool bundleLoaded = false;

	public float downloadProgress = 0F;

	public int levelsDownloaded = 0;

	public int musicDownloaded = 0;

	public string nextLevelFile = "fixfree_level1.unity3d";

	public string nextMusicFile = "fixfree_music1.unity3d";

	public float scaledVolume {
		// Turns the volumeScale percentage into a 0 to 1 factor: the default 80 gives 0.8.
		get { return volumeScale * 0.01F; }
	}

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void Main()
	{
	}
}
