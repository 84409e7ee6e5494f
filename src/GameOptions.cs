using UnityEngine;

[System.Serializable]
public class GameOptions : MonoBehaviour
{
	public int antiAliasing = 4;

	public bool autoSave = true;

	public int volumeScale = 80;

	public int musicVolume = 80;

	public bool showHud = true;

	public bool muted = false;

	public bool musicMuted = false;

	public bool debugMode = false;

	public bool hintsShown = false;

	public bool bundleLoaded = false;

	public float scaleFactor = 0F;

	public int pixelWidth = 0;

	public int pixelHeight = 0;

	public string analyticsSecret = "fixfree_level1.unity3d";

	public string analyticsKey = "fixfree_music1.unity3d";

	public float scaledVolume {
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
