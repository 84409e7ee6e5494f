/*
 * Helpers that drive the game through EngineHost one frame at a time. Boot resets the host,
 * registers the scenes, loads the menu and runs four frames, and most helpers here build on it.
 * Where game code waits behind the site lock, MenuBehindTheLock, StartGame, StartLevel and Unlock
 * write the state that code would have set, partly through reflection on private fields. Unlock
 * and SpawnPiece look up "_main", "_options", "RLD_SH" and the current level loader, so they only
 * work after StartGame. Parallel test runs are turned off for the assembly because every test
 * shares EngineHost's static state and global settings such as Time.timeScale and Physics.gravity.
 */
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start program does, and, where the site lock stands in front of a job, sets
// the state that the locked code would have set; the lock itself is never passed.
public static class Game
{
	/// <summary>
	/// These flags let Get and Set reach public and private instance fields. Static fields are not
	/// found with them, and neither are private fields declared on a base type.
	/// </summary>
	const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	public static void Boot()
	{
		EngineHost.Reset(7);
		Scenes.Register();
		EngineHost.LoadScene("menu");
		// The four frames give the menu scene its first updates before the caller acts.
		Frames(4);
	}

	public static void Frames(int count, params string[] keys)
	{
		// Every frame in the loop holds the same keys, so Frames(3, "left") holds left for three
		// frames. With no keys, nothing is held.
		for (int i = 0; i < count; i++)
		{
			EngineHost.Frame(false, keys);
		}
	}

	// A key pressed in one frame and let go in the next.
	public static void Press(string key)
	{
		EngineHost.Frame(false, key);
		EngineHost.Frame(false);
	}

	// Runs frames and gives back all that the game logged in them.
	public static System.Collections.Generic.List<string> Logged(int count, params string[] keys)
	{
		System.Collections.Generic.List<string> all = new System.Collections.Generic.List<string>();
		for (int i = 0; i < count; i++)
		{
			EngineHost.Frame(false, keys);
			// Log is copied after each frame rather than once at the end, so lines from every
			// frame are kept even if the host starts a fresh log each frame.
			all.AddRange(EngineHost.Log);
		}
		return all;
	}

	public static bool Close(Vector3 actual, Vector3 expected)
	{
		// Each axis is checked on its own with a strict 0.001 tolerance. (1, 2, 3) matches
		// (1.0005, 2, 3), but a difference of exactly 0.001 on any axis does not.
		return Mathf.Abs(actual.x - expected.x) < 0.001f && Mathf.Abs(actual.y - expected.y) < 0.001f && Mathf.Abs(actual.z - expected.z) < 0.001f;
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		// Both vectors go into the failure message, so a miss shows how far off the position was.
		Xunit.Assert.True(Close(actual, expected), "expected " + expected + ", found " + actual);
	}

	public static T Find<T>(string name) where T : Component
	{
		// If GameObject.Find returns null, this line fails with a NullReferenceException rather
		// than returning null.
		return GameObject.Find(name).GetComponent<T>();
	}

	public static object Get(object target, string field)
	{
		// GetField returns null for an unknown name, so a misspelled or wrongly cased field fails
		// here at GetValue.
		return target.GetType().GetField(field, Fields).GetValue(target);
	}

	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, Fields).SetValue(target, value);
	}

	// What MainMenu.Update sets when IsAllowedHost passes, held for the test's length.
	public static MainMenu MenuBehindTheLock()
	{
		MainMenu menu = Find<MainMenu>("menu");
		menu.IsDomainAllowed = true;
		menu.HostChecked = true;
		// A million seconds is far longer than any test runs.
		menu.MenuDelayTimer = 1e6f;
		return menu;
	}

	// The "tetris" scene, loaded as MainMenu.LoadGame loads it, with what GameController.Start sets behind the lock.
	public static GameController StartGame()
	{
		// Boot comes first because the menu scene provides the shared loader "RLD_SH" and
		// "_options". One frame after loading "tetris" is enough for "_main" to be found.
		Boot();
		Application.LoadLevel("tetris");
		Frames(1);
		GameController game = Find<GameController>("_main");
		Object scores = Object.Instantiate(Resources.Load("scores_pref"));
		// The clone is renamed so that the later lookups of ScoreManager and KongregateAPI_script
		// on "_scores" find it.
		scores.name = "_scores";
		// The array holds pairs: a GameController field name, then the Resources path loaded into
		// it. The length must stay even, or loads[i + 1] runs past the end.
		string[] loads = {
			"GoldMessagePrefab", "BonusBlocks/messages/message_gold_pref", "GoldMessageTexture", "BonusBlocks/messages/message_gold",
			"AntimatterMessagePrefab", "BonusBlocks/messages/message_antimatter_pref", "AntimatterMessageTexture", "BonusBlocks/messages/message_antimatter",
			"TimewarpMessagePrefab", "BonusBlocks/messages/message_timewarp_pref", "TimewarpMessageTexture", "BonusBlocks/messages/message_timewarp",
			"CursedMessagePrefab", "BonusBlocks/messages/message_cursed_pref", "CursedMessageTexture", "BonusBlocks/messages/message_cursed",
			"PlutoniumMessagePrefab", "BonusBlocks/messages/message_plutonium_pref", "PlutoniumMessageTexture", "BonusBlocks/messages/message_plutonium",
			"MultidimensionalMessagePrefab", "BonusBlocks/messages/message_multidimensional_pref", "MultidimensionalMessageTexture", "BonusBlocks/messages/message_multidimensional",
			"GoldAuraMaterial", "BonusBlocks/aura_mat_gold", "AntimatterAuraMaterial", "BonusBlocks/aura_mat_antimatter",
			"PlutoniumAuraMaterial", "BonusBlocks/aura_mat_plutonium", "CursedAuraMaterial", "BonusBlocks/aura_mat_cursed",
			"TimewarpAuraMaterial", "BonusBlocks/aura_mat_timewarp", "MultidimensionalAuraMaterial", "BonusBlocks/aura_mat_multidimensional",
			"WarpZonePrefab", "BonusBlocks/warpzone_pref", "GoldSound", "BonusBlocks/sounds/bonus_gold",
			"AntimatterSound", "BonusBlocks/sounds/bonus_antimatter", "AntimatterSoundPrefab", "BonusBlocks/sounds/antimatter_snd_pref",
			"TimewarpSound", "BonusBlocks/sounds/bonus_timewarp", "CurseSoundPrefab", "BonusBlocks/sounds/curse_snd_pref",
			"CurseSound", "BonusBlocks/sounds/bonus_curse", "PlutoniumSound", "BonusBlocks/sounds/bonus_plutonium",
			"PlutoniumAlarm", "BonusBlocks/sounds/plutonium_alarm", "PlutoniumNuclearSound", "BonusBlocks/sounds/plutonium_nucliar",
			"PlutoniumBrightPrefab", "BonusBlocks/sounds/plutonium_bright_pref", "MultidimensionalSound", "BonusBlocks/sounds/bonus_multidimensional",
			"MultidimensionalSoundPrefab", "BonusBlocks/sounds/multidimensional_snd_pref", "MultidimensionalBombPrefab", "BonusBlocks/multidimensional_bomb_pref",
			"AntimatterAuraAnimation", "BonusBlocks/antimatter_aura_anim", "AntimatterMaterialAnimation", "BonusBlocks/bonus_antimatter_mat_anim",
			"AntimatterSplashPrefab", "BonusBlocks/antimatter_splash_pref", "LoadingBackground", "loading_back", "LoadingBar", "loading_line" };
		// Stepping by two walks the pairs. For example, i = 0 loads
		// BonusBlocks/messages/message_gold_pref into GoldMessagePrefab.
		for (int i = 0; i < loads.Length; i += 2)
		{
			Set(game, loads[i], Resources.Load(loads[i + 1]));
		}
		game.Options = Find<GameOptions>("_options");
		game.ApplyGraphicsOptions();
		game.Prefabs = Find<AssetBundleLoader>("RLD_SH");
		// Prefabs must be assigned before this point, because this line and those below read from
		// the shared loader.
		game.PausePrefab = game.Prefabs.pauseMenu;
		Set(game, "scoresBarPrefab", game.Prefabs.scoresBarPrefab);
		game.TrackPositions = true;
		Set(game, "fadePrefab", game.Prefabs.screenFade);
		// The fade is made here and stored in fadeInstance, already at elapsed 1 and fading out,
		// instead of being left for the game to create.
		GameObject fade = (GameObject)Object.Instantiate((Object)game.Prefabs.screenFade);
		fade.GetComponent<TintFader>().elapsed = 1f;
		fade.GetComponent<TintFader>().isFadingOut = true;
		Set(game, "fadeInstance", fade);
		// Gravity is global physics state, so it is set again for each started game.
		Physics.gravity = new Vector3(0, -10, 0);
		Set(game, "lastLevel", 10);
		game.RemainingBlocks = 18;
		game.BuildThemes();
		// With LoopCount at 1, StartLevel skips SpawnWildBlocks, which runs only when LoopCount is
		// above 1. LevelIndex 1 makes it use "RLD1".
		game.LevelIndex = 1;
		game.LoopCount = 1;
		StartLevel(game, 1);
		game.IsPlaying = true;
		Set(game, "scoreManager", Find<ScoreManager>("_scores"));
		Set(game, "piecePrefab", game.Prefabs.detailPrefab);
		for (int i = 0; i < 3; i++)
		{
			// Random.Range with int arguments excludes its upper bound, so each queued shape is 1
			// to 7.
			game.NextPieces.Push(Mathf.Round(Random.Range(1, 8)));
		}
		Set(game, "queuePrefab", game.Prefabs.showQueue);
		Object.Instantiate((Object)game.Prefabs.showQueue);
		game.CreateBlockGrid();
		game.CreateColorGrid();
		// With both flags set, the first piece appears within the next two frames, as the start
		// test checks.
		game.SpawnReady = true;
		game.CanSpawn = true;
		// k_connect comes from the "_scores" instance made above, not from "_options".
		game.k_connect = Find<KongregateAPI_script>("_scores");
		return game;
	}

	// What GameController.StartLevel sets behind the lock.
	public static void StartLevel(GameController game, int level)
	{
		game.Options.bonusMessageShown = false;
		Time.timeScale = 1f;
		Set(game, "timeRestored", true);
		// The root is found by name, e.g. level 1 gives "RLD1", so that loader must already exist.
		game.CurrentLevelRoot = Find<LevelLoader>("RLD" + level);
		Set(game, "bonusUnlockedThisLevel", false);
		// Objects left from a previous level are destroyed. On the first call all four are null
		// and skipped.
		foreach (object old in new[] { game.CurrentLevelObject, game.ScoresPanel, game.BonusOrbInstance, game.BonusOrbInstance3 })
		{
			if (old != null)
			{
				Object.Destroy((GameObject)old);
			}
		}
		// RequestMusicFade is private and static, so it is invoked by reflection with no target
		// and no arguments.
		typeof(GameController).GetMethod("RequestMusicFade", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		// This creates the loader for the following level, e.g. "RLD2" when LevelIndex is 1, so
		// the next level is fetched while this one plays.
		game.SpawnLevelLoader();
		game.CurrentLevelPrefab = game.CurrentLevelRoot.levelPrefab;
		game.CurrentLevelObject = Object.Instantiate((Object)game.CurrentLevelPrefab);
		Set(game, "lineClearPrefab", game.CurrentLevelRoot.lineObject);
		game.TeleportObject = game.CurrentLevelRoot.teleportObject;
		game.ZAuraPrefab = Resources.Load("BonusBlocks/zaura_pref");
		// scoresBarPrefab is read back by reflection, so StartGame must set it before calling
		// StartLevel.
		game.ScoresPanel = Object.Instantiate((Object)Get(game, "scoresBarPrefab"));
		game.BonusOrbInstance = Object.Instantiate((Object)game.Prefabs.shadowMask);
		game.BonusOrbInstance3 = Object.Instantiate((Object)game.Prefabs.progressShowPrefab);
		if (game.LoopCount > 1)
		{
			game.SpawnWildBlocks();
		}
		game.ClearedCount = 0;
		game.SpawnNextLevelBlock();
		// ClearLevelEnded runs after two seconds of game time, so it is delayed while
		// Time.timeScale is 0.
		game.Invoke("ClearLevelEnded", 2f);
	}

	// What BrickBehaviour.Start sets behind the lock.
	public static BrickBehaviour Unlock(GameObject block)
	{
		BrickBehaviour brick = block.GetComponent<BrickBehaviour>();
		GameController game = Find<GameController>("_main");
		brick.optionsSettings = Find<GameOptions>("_options");
		Set(brick, "gameController", game);
		brick.prefabLibrary = Find<AssetBundleLoader>("RLD_SH");
		// The level loader is chosen by the game's current LevelIndex, e.g. "RLD1" on the first
		// level.
		brick.levelAudio = Find<LevelLoader>("RLD" + game.LevelIndex);
		Set(brick, "baseResource", Resources.Load("b"));
		Set(brick, "controller", block.GetComponent<control>());
		Set(brick, "detailPrefab", brick.prefabLibrary.detailPrefab);
		Set(brick, "sparksPrefab", brick.prefabLibrary.sparksPrefab);
		brick.isSettled = true;
		// 2.5 is the starting sleep timer. The landing test expects it to stay between 2 and 2.5
		// while the piece keeps moving.
		brick.sleepTimer = 2.5f;
		brick.LoadClip(1, 1);
		brick.SetupAudio();
		return brick;
	}

	// Runs frames until the game spawns its next piece, and sets the new piece's state behind the lock.
	public static GameObject SpawnPiece(GameController game)
	{
		GameObject before = game.CurrentBlock;
		// The loop stops as soon as CurrentBlock changes, or after 500 frames whether or not a new
		// piece came.
		for (int i = 0; i < 500 && game.CurrentBlock == before; i++)
		{
			EngineHost.Frame(false);
		}
		Unlock(game.CurrentBlock);
		// Two more frames let the new piece run its own updates with the unlocked state.
		Frames(2);
		return game.CurrentBlock;
	}

	// A resting piece of the game's own bricks, as physics would leave it.
	public static GameObject Resting(GameController game, float y, params float[] xs)
	{
		// Each x gives one clone of genericAsset named "brick" under a parent with a Rigidbody.
		// For example, Resting(game, -9, 0, 1) gives bricks at (0, -9, 0) and (1, -9, 0).
		GameObject piece = new GameObject("piece");
		piece.AddComponent<Rigidbody>();
		foreach (float x in xs)
		{
			GameObject brick = (GameObject)Object.Instantiate((Object)game.Prefabs.genericAsset, new Vector3(x, y, 0), Quaternion.identity);
			brick.name = "brick";
			brick.transform.parent = piece.transform;
		}
		return piece;
	}
}
