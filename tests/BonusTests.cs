/*
 * Exercises the bonus pieces through the Game helper and EngineHost. A test starts a game, then
 * either unlocks bonuses with a row count or sets a queued flag and spawns a piece through
 * SpawnWith. It fakes collisions by sending OnCollisionStay or OnCollisionEnter with a Collision
 * built by Hit. Each test advances time itself with Game.Frames and EngineHost.Wait, so every
 * check follows the wait that lets the game react. Results are read from clones found by name,
 * from Time.timeScale and from game fields, some read or written by name through Game.Get and
 * Game.Set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests
{
	/// <summary>
	/// Sets the named queued flag on the controller, allows one spawn and spawns, so the new piece
	/// carries that bonus; the piece is moved to y -6 and one frame runs before it is returned.
	/// </summary>
	static GameObject SpawnWith(GameController game, string queued)
	{
		Game.Set(game, queued, true);
		game.AllowSpawn();
		GameObject piece = Game.SpawnPiece(game);
		piece.transform.position = new Vector3(0, -6, 0);
		Game.Frames(1);
		return piece;
	}

	static Collision Hit(GameObject other, float speed)
	{
		// Uses the first child named brick, and First throws if the piece has none; the collision
		// moves up at the given speed and touches at that brick's world position.
		Transform brick = other.transform.Cast<Transform>().First(t => t.name == "brick");
		return new Collision(brick.GetComponent<Collider>(), new Vector3(0, speed, 0), new ContactPoint(brick.position));
	}

	[Fact]
	public void ClearingThreeRowsShowsTheGoldMessageAndQueuesGoldOntoTheNextPiece()
	{
		GameController game = Game.StartGame();
		Game.SpawnPiece(game).transform.position = new Vector3(0, 0, 0);
		game.UnlockBonuses(3);
		Game.Frames(1);
		Assert.NotNull(GameObject.Find("message_gold_pref(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(game.Options.bonusMessageShown);
		Assert.Contains(EngineHost.Drawn, drawn => drawn.Contains("Score bonus"));
		EngineHost.Wait(1.05f);
		EngineHost.Frame(false, "space");
		Assert.Equal(1, Time.timeScale);
		Assert.False(game.Options.bonusMessageShown);
		EngineHost.Wait(1.1f);
		Assert.Null(GameObject.Find("message_gold_pref(Clone)"));
		game.AllowSpawn();
		GameObject gold = Game.SpawnPiece(game);
		Game.Frames(1);
		Assert.NotNull(gold.GetComponent<GoldBonusBlock>());
		Transform aura = gold.transform.Find("zaura_pref(Clone)");
		Assert.Same(game.GoldAuraMaterial, aura.Find("Plane").renderer.material);
		// Marking one brick of the gold piece as locked and running a frame is what leaves a
		// pending bonus of 1.
		gold.transform.Cast<Transform>().First(t => t.name == "brick").GetComponent<FallingPiece>().IsLocked = 1;
		Game.Frames(1);
		Assert.Equal(1, Game.Find<ScoreManager>("_scores").pendingBonus);
	}

	[Fact]
	public void RowCountsUnlockOneBonusALevelAndCursedOnlyFromLevelFour()
	{
		GameController game = Game.StartGame();
		game.UnlockBonuses(2);
		Assert.Null(GameObject.Find("message_gold_pref(Clone)"));
		game.UnlockBonuses(6);
		Assert.NotNull(GameObject.Find("message_timewarp_pref(Clone)"));
		game.UnlockBonuses(8);
		Assert.Null(GameObject.Find("message_multidimensional_pref(Clone)"));
		// The flag is cleared before every later unlock so each call may unlock again; before
		// LevelIndex is set to 4, eight rows unlock nothing, while from level 4 six rows give
		// cursed and then antimatter.
		Game.Set(game, "bonusUnlockedThisLevel", false);
		game.LevelIndex = 4;
		game.UnlockBonuses(6);
		Assert.NotNull(GameObject.Find("message_cursed_pref(Clone)"));
		Game.Set(game, "bonusUnlockedThisLevel", false);
		game.UnlockBonuses(6);
		Assert.NotNull(GameObject.Find("message_antimatter_pref(Clone)"));
		Game.Set(game, "bonusUnlockedThisLevel", false);
		game.UnlockBonuses(8);
		Assert.NotNull(GameObject.Find("message_multidimensional_pref(Clone)"));
		Assert.True((bool)Game.Get(game, "multidimensionalQueued"));
	}

	[Fact]
	public void TimewarpSlowsTimeForItsBricksThenTimeComesBack()
	{
		GameController game = Game.StartGame();
		GameObject warp = SpawnWith(game, "timewarpQueued");
		Assert.NotNull(warp.GetComponent<TimewarpBonusBlock>());
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(5, game.SlowMotionTime, 1);
		Assert.NotNull(GameObject.Find("warpzone_pref(Clone)"));
		EngineHost.Wait(12);
		Assert.Equal(1, Time.timeScale, 2);
	}

	[Fact]
	public void AntimatterEatsTheBrickItTouches()
	{
		GameController game = Game.StartGame();
		GameObject antimatter = SpawnWith(game, "antimatterQueued");
		GameObject resting = Game.Resting(game, -9.5f, 0.5f, 1.5f);
		resting.tag = "inactive_brick";
		Collision touch = Hit(resting, 3);
		EngineHost.SendMessage(antimatter, "OnCollisionStay", touch);
		Assert.NotNull(GameObject.Find("antimatter_splash_pref(Clone)"));
		Assert.NotNull(GameObject.Find("antimatter_snd_pref(Clone)"));
		EngineHost.Wait(0.6f);
		// The Object bool conversion turns false once the touched brick's game object has been
		// destroyed.
		Assert.False(touch.collider.gameObject);
		Assert.Single(resting.transform.Cast<Transform>());
	}

	[Fact]
	public void PlutoniumPiecesKnockingTogetherBlowTheBoardAway()
	{
		GameController game = Game.StartGame();
		GameObject first = SpawnWith(game, "plutoniumQueued");
		GameObject second = SpawnWith(game, "plutoniumQueued");
		GameObject[] pieces = { first, second };
		// Each piece in turn takes four knocks from the other piece's brick, 2.05 seconds apart;
		// the count is still 0 after the first knock and 1 after the first piece's four.
		for (int p = 0; p < 2; p++)
		{
			Collision knock = Hit(pieces[1 - p], 2);
			for (int i = 0; i < 4; i++)
			{
				EngineHost.SendMessage(pieces[p], "OnCollisionStay", knock);
				EngineHost.Wait(2.05f);
				if (i == 0 && p == 0)
				{
					Assert.Equal(0, game.PlutoniumCount);
				}
			}
			if (p == 0)
			{
				// A piece's combo of four knocks counts once, however long the combo lasts.
				Assert.Equal(1, game.PlutoniumCount);
				Assert.True(first);
			}
		}
		EngineHost.Wait(1.1f);
		Assert.False(first);
		Assert.False(second);
		Assert.Equal(0, game.Blocks.length);
		Assert.NotNull(GameObject.Find("plutonium_bright_pref(Clone)"));
	}

	[Fact]
	public void MultidimensionalShattersItselfAndDropsABomb()
	{
		GameController game = Game.StartGame();
		GameObject multi = SpawnWith(game, "multidimensionalQueued");
		int bricks = multi.transform.Cast<Transform>().Count(t => t.name == "brick");
		GameObject resting = Game.Resting(game, -9.5f, 0.5f);
		resting.tag = "inactive_brick";
		EngineHost.SendMessage(multi, "OnCollisionEnter", Hit(resting, 4));
		// One new_det object appears for each brick the piece had before the hit.
		Assert.Equal(bricks, EngineHost.Objects.Count(o => o.name == "new_det"));
		Assert.NotNull(GameObject.Find("multidimensional_bomb_pref(Clone)"));
		Assert.NotNull(GameObject.Find("multidimensional_snd_pref(Clone)"));
		Assert.Contains(Game.Logged(8), line => line.StartsWith("explosion force 200 on piece"));
		EngineHost.Wait(2);
		Assert.Null(GameObject.Find("multidimensional_bomb_pref(Clone)"));
	}
}
