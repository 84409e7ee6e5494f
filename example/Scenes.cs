using UnityEngine;

// The host's part of the two scenes that the game loads by name: just the objects that the game's code
// finds by name and that nothing in the game creates. Everything else the game makes itself.
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("menu", BuildMenu);
		EngineHost.RegisterScene("tetris", BuildTetris);
	}

	static GameObject MainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent(typeof(Camera));
		camera.AddComponent(typeof(GlowEffect));
		return camera;
	}

	static void BuildMenu()
	{
		MainCamera();
		GameObject menu = new GameObject("menu");
		menu.AddComponent(typeof(AudioSource));
		menu.AddComponent(typeof(MainMenu));
	}

	static void BuildTetris()
	{
		GameObject camera = MainCamera();
		camera.AddComponent(typeof(SSAOEffect));
		camera.AddComponent(typeof(BlurEffect));
		camera.AddComponent(typeof(ShadowOverlayRenderer));
		GameObject main = new GameObject("_main");
		main.AddComponent(typeof(AudioSource));
		main.AddComponent(typeof(GameController));
		GameObject shadowCamera = new GameObject("shadow2d Camera");
		shadowCamera.AddComponent(typeof(Camera));
		shadowCamera.AddComponent(typeof(ShadowCameraController));
		new GameObject("ico_Volume").AddComponent(typeof(SoundToggle));
		new GameObject("ico_Music").AddComponent(typeof(SoundToggle));
	}
}
