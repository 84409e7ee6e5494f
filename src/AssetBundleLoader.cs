/*
 * Downloads one shared asset bundle when the scene starts and keeps the assets it holds for the
 * rest of the game. Awake marks the object to survive scene loads, Start launches LoadSharedBundle
 * as a coroutine, and that coroutine waits on the web request, then copies each asset it finds by
 * name into a public field and into five digit arrays. Other code learns that these are ready only
 * through the bundleLoaded flag on the GameOptions of the object named "_options"; until it is
 * set, the fields are null and the arrays empty.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AssetBundleLoader : MonoBehaviour
{
	public object detailPrefab;

	public object genericAsset;

	public object triggerPrefab;

	public object showQueue;

	public object screenFade;

	public object shadowMask;

	public object progressShowPrefab;

	public object scoresBarPrefab;

	public object pauseMenu;

	public object oneMoreTime;

	public object sparksPrefab;

	public object scoresAdd;

	public object dbkPrefab;

	public object scrDigitPrefab;

	public object slashPrefab;

	public object addDigitPrefab;

	public object comboDigitPrefab;

	public object comboPrefab;

	public object exclamationPrefab;

	public object xPrefab;

	public object i4ShadowPrefab;

	public object l4ShadowPrefab;

	public object cubeShadowPrefab;

	public object zShadowPrefab;

	public object tShadowPrefab;

	public object i1ShadowPrefab;

	public object i2ShadowPrefab;

	public object i3ShadowPrefab;

	public object l3ShadowPrefab;

	public object cubeTeleport;

	public object i1Teleport;

	public object i2Teleport;

	public object i3Teleport;

	public object i4Teleport;

	public object l3Teleport;

	public object l4Teleport;

	public object tTeleport;

	public object zTeleport;

	public object pausedFrame;

	public object shadowMultiply;

	/// <summary>
	/// LoadSharedBundle pushes digits 0 to 9 in order into each of these five arrays, so index i
	/// holds the asset for digit i and each array ends with ten entries.
	/// </summary>
	public UnityScript.Lang.Array frameDiffuse = new UnityScript.Lang.Array();

	public UnityScript.Lang.Array frameBumpMaps = new UnityScript.Lang.Array();

	public UnityScript.Lang.Array frameSpecular = new UnityScript.Lang.Array();

	public UnityScript.Lang.Array frameLightmaps = new UnityScript.Lang.Array();

	public UnityScript.Lang.Array frameMasks = new UnityScript.Lang.Array();

	public virtual void Awake()
	{
		// Without this the object, and with it every loaded asset reference, would be destroyed at
		// the next scene load.
		UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(LoadSharedBundle());
	}

	public virtual IEnumerator LoadSharedBundle()
	{
		// Looked up before the download starts, so an object named "_options" with a GameOptions
		// component must already exist when Start runs; otherwise GetComponent is called on null
		// and the coroutine stops here with nothing loaded.
		GameOptions gameOptions = (GameOptions)GameObject.Find("_options").GetComponent(typeof(GameOptions));
		WWW sharedRequest = new WWW("http://chat.kongregate.com/gamez/0010/4957/live/fixfree_shared.unity3d");
		// Yielding the request suspends the coroutine until the download has finished, whether it
		// succeeded or not.
		yield return sharedRequest;
		AssetBundle assetBundle = sharedRequest.assetBundle;
		// A failed download leaves the bundle null; then no field is set and bundleLoaded is left
		// false.
		if (null != assetBundle)
		{
			detailPrefab = assetBundle.Load("detail");
			genericAsset = assetBundle.Load("brick");
			triggerPrefab = assetBundle.Load("vs_pos");
			showQueue = assetBundle.Load("show_queue");
			screenFade = assetBundle.Load("screen_fade");
			shadowMask = assetBundle.Load("shadow_mask");
			progressShowPrefab = assetBundle.Load("progress_show_pref");
			scoresBarPrefab = assetBundle.Load("scores_bar");
			pauseMenu = assetBundle.Load("pause_menu");
			oneMoreTime = assetBundle.Load("one_more_time");
			sparksPrefab = assetBundle.Load("sparks");
			scoresAdd = assetBundle.Load("scores_add");
			dbkPrefab = assetBundle.Load("dbk");
			scrDigitPrefab = assetBundle.Load("scr_digit");
			slashPrefab = assetBundle.Load("slash");
			addDigitPrefab = assetBundle.Load("scr_add_digit");
			comboDigitPrefab = assetBundle.Load("combo_digit");
			comboPrefab = assetBundle.Load("combo");
			exclamationPrefab = assetBundle.Load("excl");
			xPrefab = assetBundle.Load("x");
			i4ShadowPrefab = assetBundle.Load("i4_shadow_pref");
			l4ShadowPrefab = assetBundle.Load("L4_shadow_pref");
			cubeShadowPrefab = assetBundle.Load("cube_shadow_pref");
			zShadowPrefab = assetBundle.Load("z_shadow_pref");
			tShadowPrefab = assetBundle.Load("T_shadow_pref");
			i1ShadowPrefab = assetBundle.Load("i1_shadow_pref");
			i2ShadowPrefab = assetBundle.Load("i2_shadow_pref");
			i3ShadowPrefab = assetBundle.Load("i3_shadow_pref");
			l3ShadowPrefab = assetBundle.Load("L3_shadow_pref");
			cubeTeleport = assetBundle.Load("cube_teleport");
			i1Teleport = assetBundle.Load("i1_teleport");
			i2Teleport = assetBundle.Load("i2_teleport");
			i3Teleport = assetBundle.Load("i3_teleport");
			i4Teleport = assetBundle.Load("i4_teleport");
			l3Teleport = assetBundle.Load("L3_teleport");
			l4Teleport = assetBundle.Load("L4_teleport");
			tTeleport = assetBundle.Load("t_teleport");
			zTeleport = assetBundle.Load("z_teleport");
			pausedFrame = assetBundle.Load("paused_frame");
			shadowMultiply = assetBundle.Load("shadow_multiply");
			for (int i = 0; i < 10; i++)
			{
				frameDiffuse.Push(assetBundle.Load("digit" + i + "_diffuse"));
				frameBumpMaps.Push(assetBundle.Load("digit" + i + "_bump"));
				frameSpecular.Push(assetBundle.Load("digit" + i + "_spec"));
				frameLightmaps.Push(assetBundle.Load("digit" + i + "_lightmap"));
				frameMasks.Push(assetBundle.Load("digit" + i + "_mask"));
			}
			// Set only after every field and array has been filled, so code that polls the flag
			// finds all assets in place.
			gameOptions.bundleLoaded = true;
		}
	}

	public virtual void Main()
	{
	}
}
