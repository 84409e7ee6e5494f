/*
 * Tests for play past the first piece: a tilted piece teleports after resting, the pause menu
 * works, the score is rounded and submitted at game over, the high-score table is kept in a file,
 * and the game exchanges calls with the Kongregate page. The high-score tests change the process's
 * current directory and restore it in finally. This relies on the assembly's tests running one at
 * a time.
 */
using Object = UnityEngine.Object;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void APieceRestingTiltedForFiveSecondsTeleportsToTheFirstFreePlace()
	{
		GameController game = Game.StartGame();
		GameObject piece = Game.SpawnPiece(game);
		// The piece is placed at (2, -7) and tilted 45 degrees. No teleport effect appears at 4.5
		// seconds, but one does by 5.1 seconds.
		piece.transform.position = new Vector3(2, -7, 0);
		piece.transform.rotation = Quaternion.Euler(0, 0, 45);
		EngineHost.Wait(4.5f);
		Assert.Null(piece.transform.Find("teleport1(Clone)"));
		EngineHost.Wait(0.6f);
		Assert.NotNull(piece.transform.Find("teleport1(Clone)"));
		Assert.True(game.IsFlashing);
		EngineHost.Wait(0.7f);
		// 0.7 seconds later the piece stands at (-3, -8), with its rotation a multiple of 90
		// degrees.
		Game.Near(new Vector3(-3, -8, 0), piece.transform.position);
		Assert.Equal(0, piece.transform.eulerAngles.z % 90, 2);
		Assert.False(piece.GetComponent<control>().grounded);
	}

	[Fact]
	public void PauseStopsTimeAndItsMenuResumesOpensOptionsAndEndsTheGame()
	{
		GameController game = Game.StartGame();
		Game.SpawnPiece(game).transform.position = new Vector3(0, 0, 0);
		Game.Press("escape");
		Assert.True(game.IsPauseOverlayShown);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Camera.main.GetComponent<BlurEffect>().enabled);
		Assert.Contains(EngineHost.Drawn, drawn => drawn.Contains("resume game"));
		Game.Press("return");
		Assert.False(game.IsPauseOverlayShown);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pause_menu(Clone)"));
		EngineHost.Wait(0.3f);
		// The p key opens the same pause menu as escape. Two downs then return reach the options
		// entry, which opens in its compact form.
		Game.Press("p");
		Game.Press("down");
		Game.Press("down");
		Game.Press("return");
		MenuController options = Game.Find<MenuController>("optionsMenu_pref(Clone)");
		Assert.True(options.IsCompact);
		Assert.True(game.Options.optionsOpen);
		// A click at (300, 670) closes the compact options window, and a click at (220, 500)
		// leaves the game for the menu with time running again.
		EngineHost.MoveMouse(300, 670);
		EngineHost.Frame(true);
		Assert.False(options);
		Assert.False(game.Options.optionsOpen);
		EngineHost.Frame(false);
		EngineHost.MoveMouse(220, 500);
		EngineHost.Frame(true);
		EngineHost.Frame(false);
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("menu"));
		Assert.Null(GameObject.Find("_main"));
	}

	[Fact]
	public void AStalledPieceAboveTheTopEndsTheGameWithTheRoundedScore()
	{
		GameController game = Game.StartGame();
		Game.SpawnPiece(game);
		ScoreManager scores = Game.Find<ScoreManager>("_scores");
		scores.totalScore = 5432;
		// 160 frames are enough for the spawned piece to stall above the top and end the game,
		// which rounds 5432 up to 5500 and submits it.
		var logged = Game.Logged(160);
		Assert.False(game.IsPlaying);
		Assert.Equal(5500, scores.totalScore);
		Assert.Contains("page call kongregate.stats.submit(HighScore, 5500)", logged);
		Transform popup = GameObject.Find("one_more_time(Clone)").transform;
		Game.Near(new Vector3(0.25f, 1, 0), popup.position);
		// The four digit children show the four digits of 5500.
		Assert.Equal(4, popup.Cast<Transform>().Count(t => t.name == "scr_digit(Clone)"));
		Assert.True(GameObject.Find("bkg_music1(Clone)").GetComponent<MusicPlayer>().isFadingOut);
		EngineHost.Wait(0.3f);
		Game.Press("space");
		Assert.NotNull(GameObject.Find("menu"));
	}

	[Theory]
	[InlineData(3920, 4000, false)]
	[InlineData(1234567, 1235000, true)]
	public void GameOverRoundsTheScoreUpAndSubmitsFromFiveThousand(int score, int rounded, bool submitted)
	{
		GameController game = Game.StartGame();
		Game.Frames(2);
		ScoreManager scores = Game.Find<ScoreManager>("_scores");
		scores.totalScore = score;
		game.GameOver();
		Assert.Equal(rounded, scores.totalScore);
		Assert.Equal(submitted, EngineHost.Log.Any(line => line.StartsWith("page call kongregate.stats.submit")));
	}

	static ScoreScreen HighScores(string folder, int score)
	{
		Game.Boot();
		// The current directory is switched first, because the table file high_scores.dat is read
		// and written relative to it.
		Directory.SetCurrentDirectory(folder);
		Object scores = Object.Instantiate(Resources.Load("scores_pref"));
		scores.name = "_scores";
		((GameObject)scores).GetComponent<ScoreManager>().totalScore = score;
		ScoreScreen screen = new GameObject("high_scores").AddComponent<ScoreScreen>();
		Game.Frames(2);
		return screen;
	}

	[Fact]
	public void HighScoreScreenTakesANameSavesTheTableAndReturnsToTheMenu()
	{
		string home = Directory.GetCurrentDirectory();
		string folder = Directory.CreateTempSubdirectory().FullName;
		try
		{
			File.WriteAllLines(Path.Combine(folder, "high_scores.dat"), new[] { "ann,300", "bob,100" });
			HighScores(folder, 200);
			Assert.Contains(EngineHost.Drawn, drawn => drawn.Contains("You Scored  200"));
			// The typed "zed" is saved after "player" as "playerzed", placed by score between 300
			// and 100.
			EngineHost.Type("zed");
			EngineHost.Frame(false);
			Game.Press("return");
			Assert.Equal(new[] { "ann,300", "playerzed,200", "bob,100" }, File.ReadAllLines(Path.Combine(folder, "high_scores.dat")));
			Assert.Contains(EngineHost.Drawn, drawn => drawn.EndsWith("HIGH SCORES"));
			Assert.Contains(EngineHost.Drawn, drawn => drawn.EndsWith("playerzed"));
			// After saving, "_scores" is gone.
			Assert.Null(GameObject.Find("_scores"));
			EngineHost.Wait(0.3f);
			Game.Press("space");
			Assert.NotNull(GameObject.Find("menu"));
			// Where no table was saved yet, the first save makes it.
			string empty = Directory.CreateTempSubdirectory().FullName;
			HighScores(empty, 700);
			Game.Press("return");
			Assert.Equal(new[] { "player,700" }, File.ReadAllLines(Path.Combine(empty, "high_scores.dat")));
		}
		finally
		{
			Directory.SetCurrentDirectory(home);
		}
	}

	[Fact]
	public void HighScoreTableKeepsTheTopTwenty()
	{
		string home = Directory.GetCurrentDirectory();
		string folder = Directory.CreateTempSubdirectory().FullName;
		try
		{
			// Twenty entries run from p1 at 100 to p20 at 2000. A score of 50 is below all of them
			// and is not kept.
			File.WriteAllLines(Path.Combine(folder, "high_scores.dat"), Enumerable.Range(1, 20).Select(i => "p" + i + "," + i * 100));
			HighScores(folder, 50);
			Game.Press("return");
			string[] table = File.ReadAllLines(Path.Combine(folder, "high_scores.dat"));
			Assert.Equal(20, table.Length);
			Assert.DoesNotContain("player,50", table);
			HighScores(folder, 5000);
			Game.Press("return");
			table = File.ReadAllLines(Path.Combine(folder, "high_scores.dat"));
			Assert.Equal(20, table.Length);
			Assert.Equal("player,5000", table[0]);
			// 5000 goes first, p1 at 100 drops off, and p2 at 200 becomes the twentieth line.
			Assert.Equal("p2,200", table[19]);
		}
		finally
		{
			Directory.SetCurrentDirectory(home);
		}
	}

	[Fact]
	public void KongregateAsksThePageTakesTheUserAndSubmitsScores()
	{
		// The boot is done by hand so the first frame's log, with the page eval asking for the
		// API, can be captured.
		EngineHost.Reset(7);
		Scenes.Register();
		EngineHost.LoadScene("menu");
		var logged = Game.Logged(1);
		Assert.Contains(logged, line => line.StartsWith("page eval if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('_options', 'OnKongregateAPILoaded');"));
		// The page answers with user id, name and token joined by '|', and each part lands in its
		// own field.
		EngineHost.SendMessage(GameObject.Find("_options"), "OnKongregateAPILoaded", "4957|anvil|t0k3n");
		KongregateAPI_script kongregate = Game.Find<KongregateAPI_script>("_options");
		Assert.True(kongregate.isKongregate);
		Assert.Equal(4957, kongregate.userId);
		Assert.Equal("anvil", kongregate.username);
		Assert.Equal("t0k3n", kongregate.gameAuthToken);
		kongregate.SendK(12000);
		Assert.Contains("page call kongregate.stats.submit(HighScore, 12000)", EngineHost.Log);
	}
}
