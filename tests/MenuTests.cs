/*
 * Menu tests that boot the game, set the state the lock would set, then drive the menu with key
 * presses, mouse moves and waits in game time. They check SelectedIndex, logged sounds, drawn text
 * and which objects exist. OpenOptions is the shared setup: from the top entry, down then return
 * opens the options window.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuMovesSelectionOpensOptionsAndCreditsAndStartsTheGame()
	{
		Game.Boot();
		MainMenu menu = Game.MenuBehindTheLock();
		Game.Frames(10);
		// After ten settling frames, one frame holding down moves the selection from 0 to 1 and
		// logs the button sound at volume 0.8.
		EngineHost.Frame(false, "down");
		Assert.Equal(1, menu.SelectedIndex);
		Assert.Contains("sound menu_btn on menu volume 0.8", EngineHost.Log);
		// Down is released for a frame so that the next Press is a fresh press.
		EngineHost.Frame(false);
		Game.Press("down");
		Assert.Equal(2, menu.SelectedIndex);
		// Entry 2 opens the credits, which are recognised by the drawn line ending in the credited
		// name.
		Game.Press("return");
		Assert.Contains(EngineHost.Drawn, drawn => drawn.EndsWith("Dmitri [Anvil] Korolev "));
		// Each Wait lets 0.3 seconds of game time pass before the next key.
		EngineHost.Wait(0.3f);
		Game.Press("x");
		Assert.False(menu.IsCreditsShown);
		EngineHost.Wait(0.3f);
		Game.Press("up");
		Game.Press("return");
		Assert.NotNull(GameObject.Find("optionsMenu_pref(Clone)"));
		Assert.True(menu.Options.optionsOpen);
		EngineHost.Wait(0.3f);
		Game.Press("escape");
		Assert.Null(GameObject.Find("optionsMenu_pref(Clone)"));
		// Fifteen frames pass before the menu is expected to be active again after the options
		// window closes.
		Game.Frames(15);
		Assert.True(menu.IsMenuActive);
		Game.Press("up");
		Assert.Equal(0, menu.SelectedIndex);
		Game.Press("return");
		Assert.NotNull(GameObject.Find("screen_fade(Clone)"));
		// After the fade has run for 1.2 seconds, the tetris scene has replaced the menu: "_main"
		// exists and "menu" is gone.
		EngineHost.Wait(1.2f);
		Assert.NotNull(GameObject.Find("_main").GetComponent<GameController>());
		Assert.Null(GameObject.Find("menu"));
	}

	[Fact]
	public void HoverSelectsWithASoundAndTheLoadingBarShowsUntilBothBundlesAreIn()
	{
		Game.Boot();
		MainMenu menu = Game.MenuBehindTheLock();
		Game.Frames(10);
		EngineHost.MoveMouse(150, 500);
		EngineHost.Frame(false);
		Assert.Equal(1, menu.SelectedIndex);
		Assert.Contains("sound menu_btn on menu volume 0.8", EngineHost.Log);
		// Setting musicDownloaded to 0 holds the start back: the click requests loading and shows
		// the loading bar, but no fade comes for 60 frames until the value is 1.
		menu.Options.musicDownloaded = 0;
		EngineHost.MoveMouse(150, 420);
		// Frame(true) is used where a click is meant, here at the hover position of entry 0.
		EngineHost.Frame(true);
		Assert.True(menu.LoadingRequested);
		Assert.Contains(EngineHost.Drawn, drawn => drawn.StartsWith("texture") && drawn.EndsWith("[loading_line]"));
		Game.Frames(60);
		Assert.Null(GameObject.Find("screen_fade(Clone)"));
		menu.Options.musicDownloaded = 1;
		EngineHost.Frame(false);
		Assert.NotNull(GameObject.Find("screen_fade(Clone)"));
	}

	// The options window, opened from the main menu behind the lock.
	static MenuController OpenOptions()
	{
		Game.Boot();
		Game.MenuBehindTheLock();
		Game.Frames(10);
		Game.Press("down");
		Game.Press("return");
		EngineHost.Wait(0.3f);
		return Game.Find<MenuController>("optionsMenu_pref(Clone)");
	}

	[Fact]
	public void OptionsWindowChangesEverySettingAndCloses()
	{
		MenuController window = OpenOptions();
		GameOptions options = window.Options;
		// Quality wraps: the first right gives antialiasing 6 with Beautiful, and the second wraps
		// to 0 with Fast.
		Game.Press("right");
		Assert.Equal(6, options.antiAliasing);
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
		Game.Press("right");
		Assert.Equal(0, options.antiAliasing);
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		// The rows below the quality row are, in order: ambient occlusion, sound volume, music
		// volume, glow and close. Return toggles a row and left or right steps it by 10 from 80.
		Game.Press("down");
		Game.Press("return");
		Assert.False(options.ambientOcclusion);
		Game.Press("down");
		Game.Press("left");
		Assert.Equal(70, options.volumeScale);
		Game.Press("down");
		Game.Press("right");
		Assert.Equal(90, options.musicVolume);
		Game.Press("down");
		Game.Press("return");
		Assert.False(options.glow);
		Assert.False(Camera.main.GetComponent<GlowEffect>().enabled);
		Assert.Contains(EngineHost.Drawn, drawn => drawn.EndsWith(" 70%"));
		Game.Press("down");
		Game.Press("return");
		// A destroyed Unity object converts to false, so this checks that the window was removed.
		Assert.False(window);
		Assert.False(options.optionsOpen);
	}

	[Fact]
	public void VolumeStepsWrapAtBothEndsAndAStepUnmutesFirst()
	{
		MenuController window = OpenOptions();
		GameOptions options = window.Options;
		Game.Press("down");
		Game.Press("down");
		Game.Press("down");
		// Three downs reach the music row. From 100, one right wraps to 0, and left from 0 wraps
		// back to 100.
		options.musicVolume = 100;
		Game.Press("right");
		Assert.Equal(0, options.musicVolume);
		Game.Press("left");
		Assert.Equal(100, options.musicVolume);
		options.muted = true;
		options.musicMuted = true;
		// While muted, a step only clears both mute flags and leaves the volume at 100.
		Game.Press("left");
		Assert.False(options.muted);
		Assert.False(options.musicMuted);
		Assert.Equal(100, options.musicVolume);
		Game.Press("up");
		options.volumeScale = 0;
		Game.Press("left");
		Assert.Equal(100, options.volumeScale);
		Game.Press("right");
		Assert.Equal(0, options.volumeScale);
	}

	[Fact]
	public void SharedBundleFillsTheLoaderAndTheMenuBindsTheFade()
	{
		Game.Boot();
		AssetBundleLoader shared = Game.Find<AssetBundleLoader>("RLD_SH");
		// After Boot alone, the shared bundle has filled the loader and set bundleLoaded on the
		// options.
		Assert.True(Game.Find<GameOptions>("_options").bundleLoaded);
		Assert.Equal("detail", ((GameObject)shared.detailPrefab).name);
		Assert.NotNull(((GameObject)shared.genericAsset).GetComponent<FallingPiece>());
		Assert.Equal("z_shadow_pref", ((GameObject)shared.zShadowPrefab).name);
		Assert.Equal(10, shared.frameDiffuse.length);
		Assert.Equal("digit7_mask", ((Texture2D)shared.frameMasks[7]).name);
		MainMenu menu = Game.Find<MainMenu>("menu");
		Assert.True(menu.SharedLoaderBound);
		// The menu's private fade prefab must be the very object the loader holds.
		Assert.Same(shared.screenFade, Game.Get(menu, "screenFadePrefab"));
	}
}
