/*
 * Drives a running game through the engine host to check bottom-row clears, cursed blocks, piece
 * splitting, scoring and level changes. The row tests start from Ready and lay pieces on the
 * bottom row with Game.Resting. After a couple of frames they call Touch so each brick reports
 * itself to the trigger under it, then wait about 0.35 s and check block counts, children and
 * score. The scoring and level tests set GameController and ScoreManager fields directly, then
 * assert on logged sounds, drawn text and spawned objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RowTests
{
	// What the engine reports when bricks rest in the grid's triggers of the bottom row.
	static void Touch(params GameObject[] pieces)
	{
		// Bottom-row triggers are told apart only by name and by a y below -9, which matches the
		// row height of -9.5 used below.
		GameObject[] triggers = EngineHost.Objects.Where(o => o.name == "vs_pos(Clone)" && o.transform.position.y < -9).ToArray();
		// Every child transform of each piece is treated as a brick and must carry a Collider.
		foreach (Transform brick in pieces.SelectMany(p => p.transform.Cast<Transform>()))
		{
			// A brick at x 1.5 picks the trigger whose x lies strictly between 1.0 and 2.0. First
			// throws if no trigger is that close, so bricks must sit on column centres.
			GameObject trigger = triggers.First(t => Mathf.Abs(t.transform.position.x - brick.position.x) < 0.5f);
			EngineHost.SendMessage(trigger, "OnTriggerStay", brick.GetComponent<Collider>());
		}
	}

	/// <summary>
	/// Starts a game and puts its first piece at the origin, well above the bottom row, so only the
	/// pieces a test lays there fill the row.
	/// </summary>
	static GameController Ready()
	{
		GameController game = Game.StartGame();
		GameObject first = Game.SpawnPiece(game);
		first.transform.position = new Vector3(0, 0, 0);
		return game;
	}

	[Fact]
	public void AFullLevelRowOfSeveralPiecesClears()
	{
		GameController game = Ready();
		// Game.Resting takes the row height and then one x per brick. Four bricks here and six in
		// the next piece fill the ten columns from -4.5 to 4.5.
		GameObject left = Game.Resting(game, -9.5f, -4.5f, -3.5f, -2.5f, -1.5f);
		GameObject right = Game.Resting(game, -9.5f, -0.5f, 0.5f, 1.5f, 2.5f, 3.5f, 4.5f);
		Game.Frames(2);
		Touch(left, right);
		EngineHost.Wait(0.35f);
		// One full row takes one from RemainingBlocks, leaves the line effect at the row height
		// and empties both pieces of their bricks.
		Assert.Equal(17, game.RemainingBlocks);
		Game.Near(new Vector3(0, -9.5f, 0), GameObject.Find("line1(Clone)").transform.position);
		Assert.Empty(left.transform.Cast<Transform>());
		Assert.Empty(right.transform.Cast<Transform>());
		Assert.Equal(1, game.NewBlockCount);
		EngineHost.Wait(2.1f);
		// After 2.1 s the total is 80, the value the theory case for level 1, one row, loop 1 and
		// no gold expects.
		Assert.Equal(80, Game.Find<ScoreManager>("_scores").totalScore);
	}

	[Fact]
	public void ARowDoesNotClearWhenAHoleATiltAStepOrADoubledBrickIsInIt()
	{
		GameController game = Ready();
		// Nine bricks from -4.5 to 3.5 leave column 4.5 empty, so the row has a hole and the count
		// stays at 18.
		GameObject holed = Game.Resting(game, -9.5f, -4.5f, -3.5f, -2.5f, -1.5f, -0.5f, 0.5f, 1.5f, 2.5f, 3.5f);
		Game.Frames(2);
		Touch(holed);
		EngineHost.Wait(0.35f);
		Assert.Equal(18, game.RemainingBlocks);
		GameObject last = Game.Resting(game, -9.5f, 4.5f);
		Transform lastBrick = last.transform.Cast<Transform>().First();
		// The brick filling the hole is tilted 30 degrees about z, and the row still does not
		// clear.
		lastBrick.Rotate(Vector3.forward * 30);
		Game.Frames(2);
		Touch(holed, last);
		EngineHost.Wait(0.35f);
		Assert.Equal(18, game.RemainingBlocks);
		lastBrick.rotation = Quaternion.identity;
		// Upright again but at y -9.2 instead of -9.5, the brick is a step off the row. Touch
		// still finds its trigger by x.
		lastBrick.position = new Vector3(4.5f, -9.2f, 0);
		Touch(holed, last);
		EngineHost.Wait(0.35f);
		Assert.Equal(18, game.RemainingBlocks);
		lastBrick.position = new Vector3(4.5f, -9.5f, 0);
		Touch(holed, last);
		Transform doubled = holed.transform.Cast<Transform>().First();
		// Back at -9.5 the row is whole, but the holed piece's brick at -4.5 is also reported to
		// the trigger at 4.5. That trigger then holds two bricks, and the row must stay.
		EngineHost.SendMessage(EngineHost.Objects.First(o => o.name == "vs_pos(Clone)" && Game.Close(o.transform.position, new Vector3(4.5f, -9.5f, 0))), "OnTriggerStay", doubled.GetComponent<Collider>());
		EngineHost.Wait(0.35f);
		Assert.Equal(18, game.RemainingBlocks);
		// Nothing was removed: all nine plus one bricks are still children of their pieces.
		Assert.Equal(10, holed.transform.Cast<Transform>().Count() + last.transform.Cast<Transform>().Count());
	}

	[Fact]
	public void ACursedBlockOnTheBoardTakesABrickInsteadOfTheRow()
	{
		GameController game = Ready();
		Game.Set(game, "cursedQueued", true);
		game.AllowSpawn();
		GameObject cursed = Game.SpawnPiece(game);
		cursed.transform.position = new Vector3(0, 0, 0);
		GameObject row = Game.Resting(game, -9.5f, -4.5f, -3.5f, -2.5f, -1.5f, -0.5f);
		GameObject rest = Game.Resting(game, -9.5f, 0.5f, 1.5f, 2.5f, 3.5f, 4.5f);
		Game.Frames(2);
		// Counts bricks outside the two row pieces, the cursed piece's among them, so the check
		// below can show exactly one of them went.
		int others = EngineHost.Objects.Count(o => o.name == "brick" && o.transform.parent != row.transform && o.transform.parent != rest.transform);
		Touch(row, rest);
		EngineHost.Wait(0.35f);
		Assert.Equal(18, game.RemainingBlocks);
		Assert.Equal(10, row.transform.Cast<Transform>().Count() + rest.transform.Cast<Transform>().Count());
		// The full row keeps all ten bricks while one brick elsewhere is removed, the curse sound
		// is spawned and the game reports exploding.
		Assert.Equal(others - 1, EngineHost.Objects.Count(o => o.name == "brick" && o.transform.parent != row.transform && o.transform.parent != rest.transform));
		Assert.NotNull(GameObject.Find("curse_snd_pref(Clone)"));
		Assert.True(game.IsExploding);
	}

	[Fact]
	public void APieceThatLosesABrickSplitsIntoConnectedDetachedPieces()
	{
		GameController game = Game.StartGame();
		game.NextPieces[0] = 1f;
		GameObject piece = Game.SpawnPiece(game);
		piece.transform.position = new Vector3(0, -8, 0);
		// Bricks are sorted by height and the second lowest is destroyed. The assertions expect
		// the rest to split into parts of one and two bricks.
		Transform[] bricks = piece.transform.Cast<Transform>().Where(t => t.name == "brick").OrderBy(t => t.position.y).ToArray();
		Object.Destroy(bricks[1].gameObject);
		Game.Frames(2);
		// Split parts are found by the name new_det and each is unlocked before more frames run.
		GameObject[] detached = EngineHost.Objects.Where(o => o.name == "new_det").ToArray();
		foreach (GameObject part in detached)
		{
			Game.Unlock(part);
		}
		Game.Frames(3);
		// Destroyed Unity objects compare false, so this drops parts that no longer exist.
		detached = detached.Where(part => part).ToArray();
		Assert.Equal(new[] { 1, 2 }, detached.Select(part => part.transform.Cast<Transform>().Count(t => t.name == "brick")).OrderBy(n => n));
		Assert.All(detached, part => Assert.True(part.GetComponent<control>().armed));
		Assert.All(detached, part => Assert.Equal("inactive_brick", part.tag));
		Assert.All(detached, part => Assert.Contains(part, game.Blocks.Cast<object>()));
		Assert.Equal(new[] { 8, 9 }, detached.Select(part => part.GetComponent<BrickBehaviour>().shapeIndex).OrderBy(n => n));
		Assert.All(detached, part => Assert.Single(part.transform.Cast<Transform>(), t => t.name == "model"));
		Assert.False(piece);
		// Each part's light starts between 0.1 and 0.99 intensity and is destroyed within a
		// second.
		Light[] lights = detached.Select(part => part.transform.Find("light").light).ToArray();
		Assert.All(lights, light => Assert.InRange(light.intensity, 0.1f, 0.99f));
		EngineHost.Wait(1);
		Assert.All(lights, light => Assert.False(light));
	}

	[Fact]
	public void ScoreFollowsLevelComboLoopAndGoldAndShowsPopupAndRow()
	{
		GameController game = Game.StartGame();
		Game.Frames(2);
		ScoreManager scores = Game.Find<ScoreManager>("_scores");
		// Level 3, loop 2 and one pending gold bonus make a two-row hit worth 1200. That sum is
		// added straight to the total and logs the gold sound.
		game.LevelIndex = 3;
		game.LoopCount = 2;
		scores.pendingBonus = 1;
		scores.AddHitScore(2);
		Assert.Equal(1200, scores.lastPoints);
		Assert.Equal(1200, scores.totalScore);
		Assert.Contains(EngineHost.Log, line => line.StartsWith("sound bonus_gold on _scores"));
		game.LevelIndex = 1;
		// Three frames later the popup has four digit children for 1200, a combo digit and text
		// ending in +25% gold bonus.
		Game.Frames(3);
		Transform popup = GameObject.Find("scores_add(Clone)").transform;
		Assert.Equal(4, popup.Cast<Transform>().Count(t => t.name == "scr_add_digit(Clone)"));
		Assert.Contains(popup.Cast<Transform>(), t => t.name == "combo_digit(Clone)");
		Assert.Contains(EngineHost.Drawn, drawn => drawn.EndsWith("+25% gold bonus"));
		// With 17 blocks left, the on-top score row spawns four pieces, textured digit 1, 8, 1 and
		// none.
		game.RemainingBlocks = 17;
		Game.Frames(1);
		ScoreRowController row = Game.Find<ScoreRowController>("scores_show_ontop");
		Assert.Equal(4, row.spawnedPieces.length);
		Texture[] shown = row.spawnedPieces.Cast<GameObject>().Select(p => p.renderer.material.GetTexture("_MainTex")).ToArray();
		Assert.Equal(new[] { "digit1_diffuse", "digit8_diffuse", "digit1_diffuse", null }, shown.Select(t => t == null ? null : t.name));
	}

	[Theory]
	[InlineData(1, 1, 1, 0, 80)]
	[InlineData(7, 5, 1, 0, 5600)]
	[InlineData(7, 8, 1, 0, 14000)]
	[InlineData(2, 1, 1, 2, 150)]
	public void HitScoreRoundsToTensHundredsAndThousands(int level, int rows, int loop, int gold, int points)
	{
		GameController game = Game.StartGame();
		Game.Frames(2);
		ScoreManager scores = Game.Find<ScoreManager>("_scores");
		game.LevelIndex = level;
		game.LoopCount = loop;
		scores.pendingBonus = gold;
		scores.AddHitScore(rows);
		Assert.Equal(points, scores.lastPoints);
	}

	[Fact]
	public void AnEmptiedLevelAdvancesOnceTheNextBundlesAreInAndLoopsAfterTen()
	{
		GameController game = Game.StartGame();
		Game.Frames(3);
		GameObject piece = Game.SpawnPiece(game);
		// Emptying the count with a piece live starts the fade and sets gravity y to -13. By 1.2 s
		// level 2 holds 20 blocks, Blocks is empty and the piece is destroyed.
		game.RemainingBlocks = 0;
		Game.Frames(2);
		Assert.NotNull(GameObject.Find("screen_fade(Clone)"));
		Assert.Equal(-13, Physics.gravity.y);
		EngineHost.Wait(1.2f);
		Assert.Equal(2, game.LevelIndex);
		Assert.Equal(20, game.RemainingBlocks);
		Assert.Equal(0, game.Blocks.length);
		Assert.False(piece);
		Game.StartLevel(game, 2);
		// Ending level 10 with ten level and music bundles reported wraps to level 1, sets
		// LoopCount to 2 and gravity y back to -10.
		game.LevelIndex = 10;
		game.Options.levelsDownloaded = 10;
		game.Options.musicDownloaded = 10;
		game.RemainingBlocks = 0;
		game.IsLevelEnded = false;
		EngineHost.Wait(1.3f);
		Assert.Equal(1, game.LevelIndex);
		Assert.Equal(2, game.LoopCount);
		Assert.Equal(-10, Physics.gravity.y);
	}

	[Fact]
	public void AnEmptiedLevelWaitsWithALoadingBarWhileTheNextBundleIsMissing()
	{
		GameController game = Game.StartGame();
		Game.Frames(3);
		// With one level bundle reported, level 1 holds for 2 s with ShouldEndLevel set and a
		// loading line drawn. A second bundle lets it advance within 1.3 s.
		game.Options.levelsDownloaded = 1;
		game.RemainingBlocks = 0;
		EngineHost.Wait(2);
		Assert.Equal(1, game.LevelIndex);
		Assert.True(game.ShouldEndLevel);
		Assert.Contains(EngineHost.Drawn, drawn => drawn.EndsWith("[loading_line]"));
		game.Options.levelsDownloaded = 2;
		EngineHost.Wait(1.3f);
		Assert.Equal(2, game.LevelIndex);
	}
}
