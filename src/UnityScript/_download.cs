/*
 * Downloads a level asset bundle and a music bundle named by GameOptions, then loads the prefabs,
 * materials and sounds for the current level index. The object survives scene loads. A download
 * starts either from Start, when the object is named "RLD1", or from Update, once a "_main"
 * GameController appears and the next level index is below 11. A finished level load derives the
 * next level and music file names by hashing asset properties, and this object reports counters
 * and download progress back through GameOptions.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Security.Cryptography;
using System.Text;


[Serializable]
public class LevelLoader : MonoBehaviour
{
	public WWW levelRequest;

	public string url;

	/// <summary>
	/// Base vertical offset for OnGUI. The spacing is baseSpace + levelIndex * 20, so level 3 gives
	/// 60 + 60 = 120.
	/// </summary>
	public int baseSpace;

	public AssetBundle assetBundle;

	public object levelPrefab;

	public object cubePrefab;

	public object item1Prefab;

	public object item2Prefab;

	public object item3Prefab;

	public object item4Prefab;

	public object line3Prefab;

	public object line4Prefab;

	public object tilePrefab;

	public object zPrefab;

	public object cubeMaterial;

	public object item1Material;

	public object item2Material;

	public object item3Material;

	public object item4Material;

	public object line3Material;

	public object line3FlipMaterial;

	public object line4Material;

	public object tileMaterial;

	public object zMaterial;

	public object line4MirrorMaterial;

	public object zMirrorMaterial;

	public object teleportObject;

	public object lineObject;

	public object brickSound;

	public object bgMusic;

	private GameController gameController;

	public int levelIndex;

	/// <summary>
	/// Set before any download starts and never cleared here, so each instance starts at most one
	/// level download.
	/// </summary>
	public bool levelRequested;

	public bool mainFound;

	public WWW musicRequest;

	public string musicUrl;

	public AssetBundle musicBundle;

	public GameOptions gameOptions;

	public int levelSpacing;

	public bool isRldLevel;

	public LevelLoader()
	{
		baseSpace = 60;
	}

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
	}

	public virtual void Start()
	{
		gameOptions = (GameOptions)GameObject.Find("_options").GetComponent(typeof(GameOptions));
		levelIndex = 1;
		url = "http://chat.kongregate.com/gamez/0010/4957/live/" + gameOptions.nextLevelFile;
		musicUrl = "http://chat.kongregate.com/gamez/0010/4957/live/" + gameOptions.nextMusicFile;
		if (base.name == "RLD1")
		{
			isRldLevel = true;
			levelSpacing = baseSpace + levelIndex * 20;
			levelRequested = true;
			StartCoroutine_Auto(LoadLevelBundle());
			StartCoroutine_Auto(LoadMusic());
		}
	}

	public virtual void Update()
	{
		if (!mainFound && (bool)GameObject.Find("_main"))
		{
			gameController = (GameController)GameObject.Find("_main").GetComponent(typeof(GameController));
			mainFound = true;
		}
		if (mainFound)
		{
			// The next level after the controller's current one, so a controller at level 4 makes
			// this instance load level 5.
			levelIndex = gameController.LevelIndex + 1;
			musicUrl = "http://chat.kongregate.com/gamez/0010/4957/live/" + gameOptions.nextMusicFile;
			if (!levelRequested && levelIndex < 11)
			{
				isRldLevel = true;
				levelSpacing = baseSpace + levelIndex * 20;
				levelRequested = true;
				StartCoroutine_Auto(LoadLevelBundle());
				if (levelIndex < 8)
				{
					StartCoroutine_Auto(LoadMusic());
				}
				else
				{
					// Levels 8 to 10 download no music, but the counter still advances so that
					// anything counting finished music downloads matches.
					gameOptions.musicDownloaded++;
				}
			}
		}
		if ((bool)gameOptions && null != (object)levelRequest)
		{
			if (null != (object)musicRequest)
			{
				bool flag = false;
				if (levelRequest.isDone && musicRequest.isDone)
				{
					flag = true;
				}
				if (!flag)
				{
					// Averages both requests, so level 0.4 and music 0.8 give 0.6.
					gameOptions.downloadProgress = (levelRequest.progress + musicRequest.progress) * 0.5f;
				}
			}
			else if (!levelRequest.isDone)
			{
				gameOptions.downloadProgress = levelRequest.progress;
			}
		}
	}

	public virtual IEnumerator LoadMusic()
	{
		musicRequest = new WWW(musicUrl);
		// Waits until the request finishes. The counter rises even when the bundle is null.
		yield return musicRequest;
		gameOptions.musicDownloaded++;
		musicBundle = musicRequest.assetBundle;
		if (null != musicBundle)
		{
			bgMusic = musicBundle.Load("bkg_music" + levelIndex);
		}
	}

	public virtual IEnumerator LoadLevelBundle()
	{
		levelRequest = new WWW(url);
		yield return levelRequest;
		// Counted before checking the bundle, so a failed download still counts as finished.
		gameOptions.levelsDownloaded++;
		assetBundle = levelRequest.assetBundle;
		if (null != assetBundle)
		{
			levelPrefab = assetBundle.Load("level" + levelIndex);
			cubePrefab = assetBundle.Load("cube_pref");
			item1Prefab = assetBundle.Load("i1_pref");
			item2Prefab = assetBundle.Load("i2_pref");
			item3Prefab = assetBundle.Load("i3_pref");
			item4Prefab = assetBundle.Load("i4_pref");
			line3Prefab = assetBundle.Load("L3_pref");
			line4Prefab = assetBundle.Load("L4_pref");
			tilePrefab = assetBundle.Load("t_pref");
			zPrefab = assetBundle.Load("z_pref");
			cubeMaterial = assetBundle.Load("cube_mat_" + levelIndex);
			// Each loaded material is renamed "1" straight after loading.
			RuntimeServices.SetProperty(cubeMaterial, "name", "1");
			item1Material = assetBundle.Load("i1_mat_" + levelIndex);
			RuntimeServices.SetProperty(item1Material, "name", "1");
			item2Material = assetBundle.Load("i2_mat_" + levelIndex);
			RuntimeServices.SetProperty(item2Material, "name", "1");
			item3Material = assetBundle.Load("i3_mat_" + levelIndex);
			RuntimeServices.SetProperty(item3Material, "name", "1");
			item4Material = assetBundle.Load("i4_mat_" + levelIndex);
			RuntimeServices.SetProperty(item4Material, "name", "1");
			line3Material = assetBundle.Load("L3_mat_" + levelIndex);
			RuntimeServices.SetProperty(line3Material, "name", "1");
			line3FlipMaterial = assetBundle.Load("L3_flip_mat_" + levelIndex);
			RuntimeServices.SetProperty(line3FlipMaterial, "name", "1");
			line4Material = assetBundle.Load("L4_mat_" + levelIndex);
			RuntimeServices.SetProperty(line4Material, "name", "1");
			tileMaterial = assetBundle.Load("t_mat_" + levelIndex);
			RuntimeServices.SetProperty(tileMaterial, "name", "1");
			zMaterial = assetBundle.Load("z_mat_" + levelIndex);
			RuntimeServices.SetProperty(zMaterial, "name", "1");
			line4MirrorMaterial = assetBundle.Load("L4_mat_" + levelIndex + "_mirror");
			RuntimeServices.SetProperty(line4MirrorMaterial, "name", "1");
			zMirrorMaterial = assetBundle.Load("z_mat_" + levelIndex + "_mirror");
			RuntimeServices.SetProperty(zMirrorMaterial, "name", "1");
			teleportObject = assetBundle.Load("teleport" + levelIndex);
			lineObject = assetBundle.Load("line" + levelIndex);
			brickSound = assetBundle.Load("brick" + levelIndex + "_sound");
			MD5 mD = new MD5CryptoServiceProvider();
			// MD5 of the cube material's colour text plus the brick sound's length text. That
			// digest is read back as UTF-8 text, a suffix is added, and the result is hashed
			// again.
			byte[] array = mD.ComputeHash(Encoding.UTF8.GetBytes(RuntimeServices.Invoke(cubeMaterial, "GetColor", new object[1] { "_Color" }).ToString() + UnityRuntimeServices.GetProperty(brickSound, "length").ToString()));
			byte[] array2 = mD.ComputeHash(Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(array) + "ololololo"));
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < array2.Length; i++)
			{
				// Lowercase two-digit hex for each of the 16 digest bytes gives a 32-character
				// file name.
				stringBuilder.Append(array2[i].ToString("x2"));
			}
			gameOptions.nextLevelFile = stringBuilder.ToString();
			// Same two-pass scheme for the music name, seeded by the item1 and z material colours
			// and the sound length.
			byte[] array3 = mD.ComputeHash(Encoding.UTF8.GetBytes(RuntimeServices.Invoke(item1Material, "GetColor", new object[1] { "_Color" }).ToString() + RuntimeServices.Invoke(zMaterial, "GetColor", new object[1] { "_Color" }).ToString() + UnityRuntimeServices.GetProperty(brickSound, "length").ToString()));
			byte[] array4 = mD.ComputeHash(Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(array3) + "kjhsd"));
			StringBuilder stringBuilder2 = new StringBuilder();
			for (int j = 0; j < array4.Length; j++)
			{
				stringBuilder2.Append(array4[j].ToString("x2"));
			}
			gameOptions.nextMusicFile = stringBuilder2.ToString();
		}
	}

	[DuckTyped]
	public virtual object Decrypt(byte[] encryptedData, string key, string iv)
	{
		// With 128-bit key and block sizes, the UTF-8 bytes of both key and iv must be exactly 16
		// bytes.
		byte[] bytes = Encoding.UTF8.GetBytes(iv);
		byte[] bytes2 = Encoding.UTF8.GetBytes(key);
		Rijndael rijndael = Rijndael.Create();
		rijndael.KeySize = 128;
		rijndael.BlockSize = 128;
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, rijndael.CreateDecryptor(bytes2, bytes), CryptoStreamMode.Write);
		cryptoStream.Write(encryptedData, 0, encryptedData.Length);
		// Closing the CryptoStream flushes the final block into memoryStream before its bytes are
		// read.
		cryptoStream.Close();
		byte[] array = memoryStream.ToArray();
		UnityEngine.Debug.Log(array);
		return array;
	}

	public virtual void OnGUI()
	{
		if (!isRldLevel)
		{
			// Before a download is set up, the spacing comes from the live levelIndex. After that
			// it comes from levelSpacing, which is fixed when the request is made.
			GUILayout.Space((float)(baseSpace + levelIndex * 20));
		}
		else
		{
			GUILayout.Space(levelSpacing);
		}
		GUILayout.BeginHorizontal();
		if (RuntimeServices.EqualityOperator(levelRequest, null) || RuntimeServices.EqualityOperator(musicRequest, null))
		{
		}
		else if (levelRequest.error == null && musicRequest.error == null && null != (object)levelRequest && null != (object)musicRequest)
		{
			// Averaged percent of both downloads, so level 0.5 and music 1.0 give 75.
			int num = UnityBuiltins.parseInt((levelRequest.progress * 100 + musicRequest.progress * 100) * 0.5f);
		}
		GUILayout.EndHorizontal();
	}

	public virtual void Main()
	{
	}
}
