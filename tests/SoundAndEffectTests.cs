/*
 * Checks audio, fades, timed objects, level decor and shadows by instantiating prefabs from a
 * booted or started game. It lets frames or seconds pass through EngineHost, then asserts on
 * volume, mute, colour, position and whether objects still exist. Options such as musicVolume,
 * muted and volumeScale are set directly and read back from the sources on the next frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundAndEffectTests
{
	[Fact]
	public void MusicFadesInToTheMusicVolumeFollowsMuteAndFadesOut()
	{
		Game.Boot();
		GameOptions options = Game.Find<GameOptions>("_options");
		AudioSource music = GameObject.Find("menu_music(Clone)").audio;
		// Just after boot the menu music is near silent. By 1.5 s it reaches 0.24, and a
		// musicVolume of 50 brings it to 0.15 a frame later.
		Assert.InRange(music.volume, 0.001f, 0.1f);
		EngineHost.Wait(1.5f);
		Assert.Equal(0.24f, music.volume, 3);
		options.musicVolume = 50;
		Game.Frames(1);
		Assert.Equal(0.15f, music.volume, 3);
		options.musicMuted = true;
		Game.Frames(1);
		Assert.True(music.mute);
		music.GetComponent<MusicPlayer>().fadeRequested = true;
		EngineHost.Wait(0.3f);
		// A requested fade lowers the volume within 0.3 s, and the music object is gone 2.5 s
		// later.
		Assert.InRange(music.volume, 0.01f, 0.14f);
		EngineHost.Wait(2.5f);
		Assert.False(music);
	}

	[Fact]
	public void TheIconsMuteSoundOrMusicAndEffectSoundsFollowTheOptions()
	{
		GameController game = Game.StartGame();
		Game.Frames(2);
		SoundToggle musicIcon = Game.Find<SoundToggle>("ico_Music");
		SoundToggle soundIcon = Game.Find<SoundToggle>("ico_Volume");
		Assert.True(musicIcon.soundOn);
		// The music icon sets only musicMuted and the volume icon sets muted. The level music
		// mutes on the next frame.
		EngineHost.SendMessage(musicIcon.gameObject, "OnMouseDown");
		Assert.True(game.Options.musicMuted);
		Assert.False(game.Options.muted);
		Game.Frames(1);
		Assert.True(GameObject.Find("bkg_music1(Clone)").audio.mute);
		EngineHost.SendMessage(soundIcon.gameObject, "OnMouseDown");
		Assert.True(game.Options.muted);
		game.Options.volumeScale = 50;
		// Effects made after the change follow it: the line sound is muted with pitch 0.9 and the
		// curse sound is muted at volume 0.5.
		GameObject line = (GameObject)Object.Instantiate((Object)game.CurrentLevelRoot.lineObject);
		GameObject curse = (GameObject)Object.Instantiate((Object)game.CurseSoundPrefab);
		Game.Frames(1);
		Assert.True(line.audio.mute);
		Assert.Equal(0.9f, line.audio.pitch, 3);
		Assert.True(curse.audio.mute);
		Assert.Equal(0.5f, curse.audio.volume, 3);
		// The curse loses its Plane child by 1.1 s, while the line object lasts until about 1.6 s.
		EngineHost.Wait(1.1f);
		Assert.Null(curse.transform.Find("Plane"));
		Assert.True(line);
		EngineHost.Wait(0.5f);
		Assert.False(line);
		EngineHost.SendMessage(soundIcon.gameObject, "OnMouseDown");
		Assert.False(game.Options.muted);
		game.Options.musicMuted = false;
		// With both mutes undone, ApplyGraphicsOptions shows the music icon as on again.
		game.ApplyGraphicsOptions();
		Assert.True(musicIcon.soundOn);
	}

	[Fact]
	public void FadesLightsAndTimedObjectsRunTheirCourse()
	{
		GameController game = Game.StartGame();
		Game.Frames(2);
		GameObject fade = (GameObject)Object.Instantiate((Object)game.Prefabs.screenFade);
		EngineHost.Wait(0.5f);
		// Half a second in, the tint alpha is about half. Once isFadingOut is set it drops below
		// 1, and the fade is destroyed within two seconds.
		float dark = fade.renderer.material.GetColor("_TintColor").a;
		Assert.InRange(dark, 0.4f, 0.6f);
		fade.GetComponent<TintFader>().isFadingOut = true;
		EngineHost.Wait(0.2f);
		Assert.True(fade.renderer.material.GetColor("_TintColor").a < 1);
		EngineHost.Wait(2);
		Assert.False(fade);
		GameObject sparks = (GameObject)Object.Instantiate((Object)game.Prefabs.sparksPrefab);
		GameObject bright = (GameObject)Object.Instantiate((Object)game.PlutoniumBrightPrefab);
		// Sparks are gone by 5.1 s, while the bright object outlasts them and is gone a second
		// later.
		EngineHost.Wait(5.1f);
		Assert.False(sparks);
		Assert.True(bright);
		EngineHost.Wait(1);
		Assert.False(bright);
	}

	[Fact]
	public void LevelDecorSwingsDropsBobsAndFollowsTheMouse()
	{
		GameController game = Game.StartGame();
		Transform level = ((GameObject)game.CurrentLevelObject).transform;
		Transform lantern = level.Find("lantern");
		Quaternion rest = lantern.rotation;
		// With the mouse at 100, 300, after 50 frames the top light is above 0.5 and the mouse
		// light sits near 100, 500 at depth -4.58.
		EngineHost.MoveMouse(100, 300);
		Game.Frames(50);
		Assert.True(level.Find("top_light").position.y > 0.5f);
		Transform follower = level.Find("mouse_light");
		Game.Near(new Vector3(100, 500, -4.58f), follower.position);
		Light[] lights = level.Cast<Transform>().Where(t => t.light).Select(t => t.light).ToArray();
		float[] bright = lights.Select(light => light.intensity).ToArray();
		bool swung = false;
		bool dimmed = false;
		// Runs up to 3000 frames, stopping once the lantern's y angle passes 1 degree and some
		// light has dropped below its first reading.
		for (int frame = 0; frame < 3000 && !(swung && dimmed); frame++)
		{
			EngineHost.Frame(false);
			swung |= lantern.eulerAngles.y > 1;
			dimmed |= lights.Where((light, i) => light.intensity < bright[i]).Any();
		}
		Assert.True(swung);
		Assert.True(dimmed);
		// After 1.5 s every light is back at its first intensity.
		EngineHost.Wait(1.5f);
		Assert.Equal(bright, lights.Select(light => light.intensity));
		// A level prefab made at level 5 has its floor at y -12 a frame later. A warp zone created
		// turned 30 degrees is upright after two frames.
		game.LevelIndex = 5;
		GameObject dropped = (GameObject)Object.Instantiate((Object)game.CurrentLevelPrefab);
		Game.Frames(1);
		Assert.Equal(-12, dropped.transform.Find("floor").position.y);
		GameObject warp = (GameObject)Object.Instantiate((Object)game.WarpZonePrefab, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 30));
		Game.Frames(2);
		Assert.Equal(0, warp.transform.rotation.z);
	}

	[Fact]
	public void ShadowsTakeTheLevelsShadeAndDropTheirLowerEdge()
	{
		GameController game = Game.StartGame();
		Game.Frames(2);
		// The bonus orb and shadows take the shadow colour of the second ThemeList entry.
		Color shade = ((ThemeSettings)game.ThemeList[1]).shadowColor;
		Assert.Equal(shade, ((GameObject)game.BonusOrbInstance).renderer.material.GetColor("_Color"));
		GameObject shadow = (GameObject)Object.Instantiate((Object)game.Prefabs.i4ShadowPrefab);
		// With its renderer off, two frames later the shadow has that shade, its fifth vertex at y
		// -0.6 and its renderer on again.
		shadow.renderer.enabled = false;
		Game.Frames(2);
		Assert.Equal(shade, shadow.renderer.material.GetColor("_Color"));
		Game.Near(new Vector3(0, -0.6f, 0), shadow.GetComponent<MeshFilter>().mesh.vertices[4]);
		Assert.True(shadow.renderer.enabled);
		ShadowCameraController shadowCamera = Game.Find<ShadowCameraController>("shadow2d Camera");
		// The shadow camera draws into a 758-wide texture that the main camera's overlay reads
		// through a shadowMultiply material, while its own viewport is 0.001 wide.
		Assert.Equal(758, shadowCamera.shadowRenderTexture.width);
		Assert.Same(shadowCamera.shadowRenderTexture, shadowCamera.camera.targetTexture);
		ShadowOverlayRenderer overlay = Camera.main.GetComponent<ShadowOverlayRenderer>();
		Assert.Same(shadowCamera.shadowRenderTexture, overlay.shadowTexture);
		Assert.Same(game.Prefabs.shadowMultiply, overlay.overlayShader);
		Assert.Same(overlay.overlayShader, overlay.overlayMaterial.shader);
		Assert.Equal(0.001f, shadowCamera.camera.rect.width, 4);
	}
}
