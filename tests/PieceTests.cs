/*
 * Tests for level loaders, piece spawning, steering and landing. Md5Chain recomputes the file-name
 * chain expected from a loader, so the names can be compared without being written into the tests.
 * Most tests start from Game.StartGame and get each new piece through Game.SpawnPiece, so its
 * state is set as the lock would set it.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class PieceTests
{
	/// <summary>
	/// The text is hashed as UTF-8. The 16 raw hash bytes are read back as UTF-8 text, so invalid
	/// sequences become replacement characters. The salt is appended, the result is hashed again,
	/// and 32 lowercase hex characters are returned.
	/// </summary>
	static string Md5Chain(string text, string salt)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] first = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			byte[] second = md5.ComputeHash(Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(first) + salt));
			return string.Concat(second.Select(b => b.ToString("x2")));
		}
	}

	[Fact]
	public void LevelLoaderLoadsLevelAndMusicAndChainsTheNextFileNames()
	{
		Game.Boot();
		LevelLoader loader = Game.Find<LevelLoader>("RLD1");
		GameOptions options = loader.gameOptions;
		Assert.Equal("level1", ((GameObject)loader.levelPrefab).name);
		Assert.Equal("bkg_music1", ((GameObject)loader.bgMusic).name);
		Assert.Equal("brick1_sound", ((AudioClip)loader.brickSound).name);
		Assert.Equal(1, options.levelsDownloaded);
		Assert.Equal(1, options.musicDownloaded);
		// The level name and the music name are derived from the cube material's _Color as printed
		// by Color.ToString. The level uses the color once plus "0", and the music uses it twice
		// plus "0", each with its own salt.
		string color = ((Material)loader.cubeMaterial).GetColor("_Color").ToString();
		string levelFile = Md5Chain(color + "0", "ololololo");
		Assert.Equal(levelFile, options.nextLevelFile);
		Assert.Equal(Md5Chain(color + color + "0", "kjhsd"), options.nextMusicFile);
		GameController game = Game.StartGame();
		options = game.Options;
		LevelLoader next = Game.Find<LevelLoader>("RLD2");
		// Two frames let RLD2 fetch from a URL ending in the predicted level name and bump both
		// download counts to 2.
		Game.Frames(2);
		Assert.EndsWith("/" + levelFile, next.url);
		Assert.Equal("level2", ((GameObject)next.levelPrefab).name);
		Assert.Equal(2, options.levelsDownloaded);
		Assert.Equal(2, options.musicDownloaded);
	}

	[Fact]
	public void LoadersFromLevelEightOnSkipTheMusicButCountIt()
	{
		GameController game = Game.StartGame();
		Game.Frames(3);
		// With LevelIndex at 7, SpawnLevelLoader makes "RLD8".
		game.LevelIndex = 7;
		game.SpawnLevelLoader();
		GameOptions options = game.Options;
		int music = options.musicDownloaded;
		Game.Frames(3);
		LevelLoader eighth = Game.Find<LevelLoader>("RLD8");
		Assert.Equal(8, eighth.levelIndex);
		Assert.Null(eighth.musicRequest);
		// From level eight on, no music is requested, yet the music count still rises by one so it
		// keeps pace with the level count.
		Assert.Equal(music + 1, options.musicDownloaded);
	}

	[Fact]
	public void DecryptUndoesAes128Cbc()
	{
		Game.Boot();
		byte[] plain = Encoding.UTF8.GetBytes("FixFree level data, 2010-2011");
		byte[] cipher;
		using (Aes aes = Aes.Create())
		{
			// Aes.Create defaults to CBC with PKCS7 padding, and a 16-byte key gives AES-128, so
			// Decrypt must use the same mode to return the plain bytes.
			cipher = aes.CreateEncryptor(Encoding.UTF8.GetBytes("0123456789abcdef"), Encoding.UTF8.GetBytes("fedcba9876543210")).TransformFinalBlock(plain, 0, plain.Length);
		}
		object result = Game.Find<LevelLoader>("RLD1").Decrypt(cipher, "0123456789abcdef", "fedcba9876543210");
		Assert.Equal(plain, (byte[])result);
	}

	[Fact]
	public void GameStartBuildsThemesGridQueueAndSpawnsTheFirstPiece()
	{
		GameController game = Game.StartGame();
		Assert.Equal(100, game.ThemeList.length);
		Assert.Equal(3, ((ThemeSettings)game.ThemeList[10]).modelSet);
		Assert.Equal(10, ((ThemeSettings)game.ThemeList[10]).materialSet);
		Assert.Equal(1, ((ThemeSettings)game.ThemeList[11]).materialSet);
		Assert.Equal(new Color(0.47f, 0.721f, 1f, 1f), ((ThemeSettings)game.ThemeList[3]).lightColor);
		GameObject[] triggers = EngineHost.Objects.Where(o => o.name == "vs_pos(Clone)").ToArray();
		// 200 triggers form a 10 by 20 grid of cell centres: x runs from -4.5 to 4.5 and y from
		// 9.5 to -9.5 in steps of 1.
		Assert.Equal(200, triggers.Length);
		Assert.Contains(triggers, t => Game.Close(t.transform.position, new Vector3(-4.5f, 9.5f, 0)));
		Assert.Contains(triggers, t => Game.Close(t.transform.position, new Vector3(4.5f, -9.5f, 0)));
		Assert.Equal(3, game.NextPieces.length);
		Assert.NotNull(GameObject.Find("RLD2"));
		Assert.NotNull(GameObject.Find("bkg_music1(Clone)"));
		Game.Frames(2);
		Assert.Equal("detail(Clone)", game.CurrentBlock.name);
		Assert.True(game.CurrentBlock.GetComponent<control>().steered);
		// The queue is back to three after the spawn, because one entry is taken and one is added.
		Assert.Equal(3, game.NextPieces.length);
		Assert.Equal("just_dropped", game.CurrentBlock.tag);
	}

	[Fact]
	public void SpawningBuildsTheShapeRefreshesTheQueueAndAttachesAQueuedBonus()
	{
		GameController game = Game.StartGame();
		// The front of the queue is forced to shape 4, so the spawned piece must report shapeIndex
		// 4.
		game.NextPieces[0] = 4f;
		GameObject piece = Game.SpawnPiece(game);
		LevelLoader level = Game.Find<LevelLoader>("RLD1");
		Transform[] parts = piece.transform.Cast<Transform>().ToArray();
		Assert.Equal(4, parts.Count(t => t.name == "brick"));
		Assert.Same(level.cubeMaterial, parts.Single(t => t.name == "model").renderer.material);
		Assert.Contains(parts, t => t.name == "light" && t.light.intensity == 0.23f);
		Assert.Single(parts, t => t.name == "cube_shadow_pref(Clone)");
		Assert.Equal(4, piece.GetComponent<BrickBehaviour>().shapeIndex);
		Transform queue = GameObject.Find("show_queue(Clone)").transform;
		Assert.Equal(3, queue.Cast<Transform>().Count(t => t.name == "model"));
		// A queued gold bonus makes the next spawn carry GoldBonusBlock, PlaneSpawner and a z-aura
		// child, and it takes steering away from the previous piece.
		Game.Set(game, "goldQueued", true);
		game.AllowSpawn();
		GameObject bonus = Game.SpawnPiece(game);
		Assert.NotNull(bonus.GetComponent<GoldBonusBlock>());
		Assert.NotNull(bonus.GetComponent<PlaneSpawner>());
		Assert.False(piece.GetComponent<control>().steered);
		Assert.Contains(bonus.transform.Cast<Transform>(), t => t.name == "zaura_pref(Clone)");
	}

	[Fact]
	public void ArrowsMoveTurnAndPushThePieceInPlay()
	{
		GameController game = Game.StartGame();
		GameObject piece = Game.SpawnPiece(game);
		float x = piece.transform.position.x;
		EngineHost.Frame(false, "left");
		// Each left or right press moves the piece by one unit. The empty frames between them
		// release the key so the next press counts.
		Assert.Equal(x - 1, piece.transform.position.x, 3);
		EngineHost.Frame(false);
		EngineHost.Frame(false, "right");
		EngineHost.Frame(false);
		EngineHost.Frame(false, "right");
		Assert.Equal(x + 1, piece.transform.position.x, 3);
		EngineHost.Frame(false);
		EngineHost.Frame(false, "up");
		Assert.Equal(90, piece.transform.eulerAngles.z, 2);
		EngineHost.Frame(false, "down");
		// After one frame holding down, the falling speed exceeds 10.
		Assert.True(piece.rigidbody.velocity.y < -10);
	}

	[Fact]
	public void OnlyThePieceInPlayIsSteered()
	{
		GameController game = Game.StartGame();
		GameObject piece = Game.SpawnPiece(game);
		control steering = piece.GetComponent<control>();
		// A landed piece ignores arrows, and so does an unlanded one that is no longer steered.
		steering.landed = true;
		Vector3 landed = piece.transform.position;
		EngineHost.Frame(false, "left");
		Assert.Equal(landed, piece.transform.position);
		steering.landed = false;
		steering.steered = false;
		EngineHost.Frame(false);
		EngineHost.Frame(false, "left");
		EngineHost.Frame(false, "up");
		Assert.Equal(landed, piece.transform.position);
		Assert.Equal(0, piece.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void LandingMarksThePieceAndSchedulesTheNextWithSparksAndSound()
	{
		GameController game = Game.StartGame();
		GameObject piece = Game.SpawnPiece(game);
		piece.transform.position = new Vector3(0, -8, 0);
		GameObject ground = new GameObject("ground");
		ground.tag = "ground";
		// The collision comes from a "ground"-tagged collider, with relative velocity (0, 35, 0)
		// and a contact at (0.5, -10.2, 0).
		Collision hit = new Collision(ground.AddComponent<Collider>(), new Vector3(0, 35, 0), new ContactPoint(new Vector3(0.5f, -10.2f, 0)));
		EngineHost.SendMessage(piece, "OnCollisionEnter", hit);
		Assert.Equal("inactive_brick", piece.tag);
		Assert.False(piece.GetComponent<BrickBehaviour>().pendingRelease);
		Assert.True(piece.GetComponent<control>().landed);
		Assert.True(piece.GetComponent<control>().grounded);
		// The sparks sit 0.4 above the contact and 0.5 lower in z.
		Game.Near(new Vector3(0.5f, -9.8f, -0.5f), GameObject.Find("sparks(Clone)").transform.position);
		Assert.Contains("sound brick1_sound on detail(Clone) volume 0.64", EngineHost.Log);
		piece.rigidbody.velocity = new Vector3(-1, -1, 0);
		EngineHost.Wait(3.3f);
		// A piece still sliding down and to the left is kept awake.
		Assert.InRange(piece.GetComponent<BrickBehaviour>().sleepTimer, 2, 2.5f);
		Assert.Same(piece, game.CurrentBlock);
		// 3.3 seconds is not enough to hand over the piece, but 0.4 more is.
		EngineHost.Wait(0.4f);
		Assert.NotSame(piece, game.CurrentBlock);
	}
}
