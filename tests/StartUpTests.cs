/*
 * Boots the menu scene and checks that it creates the options, loaders and music, and sets quality
 * to Good with glow on. After ten frames of down input, no new game entry is drawn and the menu
 * reports its domain as not allowed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void MenuSceneMakesSettingsLoadersAndMusicAndStaysHiddenOffSite()
	{
		Game.Boot();
		Assert.NotNull(GameObject.Find("_options").GetComponent<GameOptions>());
		Assert.NotNull(GameObject.Find("RLD_SH").GetComponent<AssetBundleLoader>());
		Assert.NotNull(GameObject.Find("RLD1").GetComponent<LevelLoader>());
		Assert.NotNull(GameObject.Find("menu_music(Clone)").GetComponent<MusicPlayer>());
		Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
		Assert.True(Camera.main.GetComponent<GlowEffect>().enabled);
		Game.Frames(10, "down");
		Assert.DoesNotContain(EngineHost.Drawn, drawn => drawn.Contains("new game"));
		Assert.False(Game.Find<MainMenu>("menu").IsDomainAllowed);
	}
}
