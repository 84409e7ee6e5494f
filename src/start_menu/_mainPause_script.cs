/*
 * Runs an in-game pause menu with three buttons (resume, end game, options) that can be driven by
 * keyboard or mouse. Start caches the scene's GameOptions, GameController and AssetBundleLoader
 * components, loads the button sound and textures, builds the three GUI styles, and destroys music
 * objects that are already fading out. Update handles key input and picks which style each button
 * is drawn with. OnGUI draws the buttons, acts on clicks and tracks mouse hover. Both feed
 * selectedIndex, mouseOverButton and usingKeyboard to each other from frame to frame.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class PauseMenu : MonoBehaviour
{

	private GameController gameController;

	public GUIStyle normalButtonStyle = new GUIStyle();

	public Texture2D buttonHoverBackground;

	public Texture2D buttonBackground;

	public GUIStyle selectedButtonStyle = new GUIStyle();

	public GUIStyle hoverButtonStyle = new GUIStyle();

	public AudioClip buttonSound;

	public AssetBundleLoader infoLabel;

	public GameOptions options;

	/// <summary>
	/// False while the options menu spawned from here is showing. Update sets it back to true once
	/// options.optionsOpen turns false.
	/// </summary>
	public bool isMainMenuOpen;

	/// <summary>
	/// True after a key press, false as soon as the mouse moves. Clicks on resume and end game
	/// count only while this is false.
	/// </summary>
	public bool usingKeyboard;

	/// <summary>
	/// Button picked by keyboard or hover: 0 resume, 1 end game, 2 options. Update clamps it to
	/// this range.
	/// </summary>
	public int selectedIndex;

	public bool mouseOverButton;

	public int hoveredIndex;

	public int lastMouseX;

	public int lastMouseY;

	/// <summary>
	/// Counts down from 0.25 seconds after a key action; inputLocked clears when it reaches zero.
	/// </summary>
	public float keyRepeatTimer;

	public bool inputLocked;

	public bool hoverActive;

	/// <summary>
	/// Kept above zero by OnGUI while the mouse is over a button, so hoverActive stays set only
	/// during hover.
	/// </summary>
	public float hoverTimer;

	public bool hoverSoundPlayed;

	public int buttonX;

	public int buttonY;

	public int buttonSpacing;

	public GUIStyle resumeButtonStyle;

	public GUIStyle endGameButtonStyle;

	public GUIStyle optionsButtonStyle;

	public object spawnedOptions;

	public object optionsMenuPrefab;

	public Vector3 guiOffset;

	public Quaternion guiRotation;

	public Vector3 guiScale;

	public float scaleFactor;

	public float screenHeight;

	public void Start()
	{
		isMainMenuOpen = true;
		options = (GameOptions)GameObject.Find("_options").GetComponent(typeof(GameOptions));
		optionsMenuPrefab = Resources.Load("optionsMenu_pref");
		infoLabel = (AssetBundleLoader)GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader));
		// Stored as whole numbers so Update can spot mouse movement by comparing against the
		// current position.
		lastMouseX = checked((int)Input.mousePosition.x);
		lastMouseY = checked((int)Input.mousePosition.y);
		usingKeyboard = true;
		gameController = (GameController)GameObject.Find("_main").GetComponent(typeof(GameController));
		((Component)this).gameObject.AddComponent("AudioSource");
		((Component)this).audio.minDistance = 450;
		buttonSound = (AudioClip)Resources.Load("menu/menu_btn");
		buttonHoverBackground = (Texture2D)Resources.Load("menu/button_hover_bkg");
		buttonBackground = (Texture2D)Resources.Load("menu/button_bkg");
		normalButtonStyle.font = (Font)Resources.Load("prop");
		normalButtonStyle.alignment = TextAnchor.MiddleLeft;
		normalButtonStyle.padding.left = 25;
		normalButtonStyle.normal.textColor = Color.white;
		normalButtonStyle.hover.background = buttonHoverBackground;
		normalButtonStyle.hover.textColor = new Color(1, 0.65f, 0, 1);
		selectedButtonStyle.font = normalButtonStyle.font;
		selectedButtonStyle.alignment = normalButtonStyle.alignment;
		selectedButtonStyle.padding = normalButtonStyle.padding;
		selectedButtonStyle.normal.textColor = normalButtonStyle.normal.textColor;
		selectedButtonStyle.normal.background = buttonHoverBackground;
		selectedButtonStyle.normal.textColor = new Color(1, 0.65f, 0, 1);
		hoverButtonStyle.font = normalButtonStyle.font;
		hoverButtonStyle.alignment = normalButtonStyle.alignment;
		hoverButtonStyle.padding = normalButtonStyle.padding;
		hoverButtonStyle.normal.textColor = normalButtonStyle.normal.textColor;
		hoverButtonStyle.normal.textColor = new Color(1, 0.65f, 0, 1);
		hoverButtonStyle.hover.background = buttonBackground;
		hoverButtonStyle.hover.textColor = normalButtonStyle.normal.textColor;
		// All three fields hold the same GUIStyle object, normalButtonStyle, until Update picks
		// per-button styles.
		resumeButtonStyle = normalButtonStyle;
		endGameButtonStyle = normalButtonStyle;
		optionsButtonStyle = normalButtonStyle;
		int a = 0;
		// Music objects whose MusicPlayer reports isFadingOut are destroyed when the menu starts.
		GameObject[] b = GameObject.FindGameObjectsWithTag("music_pref");
		int g;
		for (g = ((System.Array)b).Length; a < g; a = checked(a + 1))
			if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(b[a].GetComponent(typeof(MusicPlayer)), "isFadingOut"))) Object.Destroy(b[a].gameObject);
	}

	public void Update()
	{
		hoverTimer -= Time.deltaTime;
		if (!(hoverTimer > 0))
			hoverActive = false;
		keyRepeatTimer -= Time.deltaTime;
		if (!(keyRepeatTimer > 0))
			inputLocked = false;
		if (isMainMenuOpen)
		{
			if (Input.GetKey("down") && !inputLocked)
			{
				inputLocked = true;
				keyRepeatTimer = 0.25f;
				Screen.showCursor = false;
				// The first key press after the mouse moves, with the cursor off the buttons, only
				// switches to keyboard mode and keeps the selection.
				if (usingKeyboard || mouseOverButton)
					selectedIndex = checked(selectedIndex + 1);
				usingKeyboard = true;
				// Tested before the clamp further down: at index 2, down gives 3, so no sound
				// plays and the clamp puts it back to 2.
				if (selectedIndex >= 0 && selectedIndex <= 2)
				{
					((Component)this).audio.volume = options.scaledVolume;
					((Component)this).audio.PlayOneShot(buttonSound);
					((Component)this).audio.mute = options.muted;
				}
			}
			// Down sets inputLocked first, so if both arrows are held in one frame only down takes
			// effect.
			if (Input.GetKey("up") && !inputLocked)
			{
				inputLocked = true;
				keyRepeatTimer = 0.25f;
				Screen.showCursor = false;
				if (usingKeyboard || mouseOverButton)
					selectedIndex = checked(selectedIndex - 1);
				usingKeyboard = true;
				if (selectedIndex >= 0 && selectedIndex <= 2)
				{
					((Component)this).audio.volume = options.scaledVolume;
					((Component)this).audio.PlayOneShot(buttonSound);
					((Component)this).audio.mute = options.muted;
				}
			}
			// Confirm works in either input mode, unlike the mouse clicks in OnGUI.
			if (Input.GetKey("space") || Input.GetKey("enter") || Input.GetKey("return"))
				if (!inputLocked)
				{
					inputLocked = true;
					keyRepeatTimer = 0.25f;
					if (selectedIndex == 0) gameController.HidePauseOverlay();
					// Time scale is reset before loading "menu". Music that is not already fading
					// gets fadeRequested, so it can fade rather than stop at once.
					if (selectedIndex == 1)
					{
						Time.timeScale = 1;
						int a = 0;
						GameObject[] b = GameObject.FindGameObjectsWithTag("music_pref");
						for (int g = ((System.Array)b).Length; a < g; a = checked(a + 1))
							if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(b[a].GetComponent(typeof(MusicPlayer)), "isFadingOut"))) RuntimeServices.SetProperty(b[a].GetComponent(typeof(MusicPlayer)), "fadeRequested", true);
						Application.LoadLevel("menu");
					}
					// The main buttons stop drawing and the spawned menu is put in compact mode.
					// options.optionsOpen is the flag watched at the end of Update to bring this
					// menu back.
					if (selectedIndex == 2)
					{
						isMainMenuOpen = false;
						spawnedOptions = Object.Instantiate((Object)RuntimeServices.Coerce(optionsMenuPrefab, typeof(Object)));
						RuntimeServices.SetProperty(RuntimeServices.Invoke(spawnedOptions, "GetComponent", new object[]
						{
							"MenuController"
						}), "IsCompact", true);
						options.optionsOpen = true;
					}
				}
			// Letting go of any key ends the lock early, so quick taps are not held to the 0.25
			// second repeat.
			if (Input.GetKeyUp("down") || Input.GetKeyUp("up") || Input.GetKeyUp("left") || Input.GetKeyUp("right") || Input.GetKeyUp("space") || Input.GetKeyUp("enter") || Input.GetKeyUp("return"))
				inputLocked = false;
			if (selectedIndex < 0)
				selectedIndex = 0;
			if (selectedIndex > 2)
				selectedIndex = 2;
			// In keyboard mode the selected button gets the highlighted style and the other two
			// get the normal style.
			if (selectedIndex == 0 && usingKeyboard)
			{
				resumeButtonStyle = selectedButtonStyle;
				endGameButtonStyle = normalButtonStyle;
				optionsButtonStyle = normalButtonStyle;
			}
			if (selectedIndex == 1 && usingKeyboard)
			{
				resumeButtonStyle = normalButtonStyle;
				endGameButtonStyle = selectedButtonStyle;
				optionsButtonStyle = normalButtonStyle;
			}
			if (selectedIndex == 2 && usingKeyboard)
			{
				resumeButtonStyle = normalButtonStyle;
				endGameButtonStyle = normalButtonStyle;
				optionsButtonStyle = selectedButtonStyle;
			}
			// A hovered button other than the selected one gets hoverButtonStyle, but only while
			// still in keyboard mode.
			if (hoveredIndex == 0 && mouseOverButton && usingKeyboard && hoveredIndex != selectedIndex)
				resumeButtonStyle = hoverButtonStyle;
			if (hoveredIndex == 1 && mouseOverButton && usingKeyboard && hoveredIndex != selectedIndex)
				endGameButtonStyle = hoverButtonStyle;
			if (hoveredIndex == 2 && mouseOverButton && usingKeyboard && hoveredIndex != selectedIndex)
				optionsButtonStyle = hoverButtonStyle;
			// In mouse mode every button uses normalButtonStyle, and its own hover state does the
			// highlighting.
			if (!usingKeyboard)
				resumeButtonStyle = endGameButtonStyle = optionsButtonStyle = normalButtonStyle;
		}
		// Any change from the stored whole-number position counts as movement and hands control
		// back to the mouse.
		if (Input.mousePosition.x != lastMouseX || Input.mousePosition.y != lastMouseY)
		{
			Screen.showCursor = true;
			usingKeyboard = false;
		}
		lastMouseX = checked((int)Input.mousePosition.x);
		lastMouseY = checked((int)Input.mousePosition.y);
		// Reopens the main menu after options.optionsOpen has been cleared elsewhere.
		if (!options.optionsOpen && !isMainMenuOpen)
			isMainMenuOpen = true;
	}

	public void OnGUI()
	{
		screenHeight = Screen.height;
		// The layout is designed for an 800-pixel-tall screen and scaled to fit the real height.
		scaleFactor = screenHeight / 800;
		// The offset keeps the screen centre in place while scaling. Example: 800×600 gives scale
		// 0.75 and offset (100, 75), so the centre (400, 300) maps to 100+300, 75+225 = (400,
		// 300).
		guiOffset = new Vector3(Screen.width / 2 - Screen.width / 2 * scaleFactor, Screen.height / 2 - Screen.height / 2 * scaleFactor, 0);
		guiRotation = Quaternion.Euler(0, 0, 0);
		guiScale = new Vector3(scaleFactor, scaleFactor, 1f);
		Matrix4x4 a = Matrix4x4.TRS(guiOffset, guiRotation, guiScale);
		GUI.matrix = a;
		Rect b, g, r;
		if (isMainMenuOpen)
		{
			// Buttons sit just left of centre and start at mid-height, spaced 80 apart and 55
			// high. That leaves a 25-unit gap between neighbours.
			buttonX = checked(Screen.width / 2 - 95);
			buttonY = Screen.height / 2;
			buttonSpacing = 80;
			b = new Rect(buttonX, buttonY, 190, 55);
			g = new Rect(buttonX, checked(buttonY + buttonSpacing), 210, 55);
			r = new Rect(buttonX, checked(buttonY + buttonSpacing * 2), 160, 55);
			// Clicks are ignored in keyboard mode, where Update's confirm keys act instead. The
			// options button below has no such check.
			if (GUI.Button(b, "resume game", resumeButtonStyle) && !usingKeyboard) gameController.HidePauseOverlay();
			if (GUI.Button(g, "end game", endGameButtonStyle) && !usingKeyboard)
			{
				Time.timeScale = 1;
				int x = 0;
				GameObject[] y = GameObject.FindGameObjectsWithTag("music_pref");
				for (int z = ((System.Array)y).Length; x < z; x = checked(x + 1))
					if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(y[x].GetComponent(typeof(MusicPlayer)), "isFadingOut"))) RuntimeServices.SetProperty(y[x].GetComponent(typeof(MusicPlayer)), "fadeRequested", true);
				Application.LoadLevel("menu");
			}
			if (GUI.Button(r, "options", optionsButtonStyle))
			{
				isMainMenuOpen = false;
				spawnedOptions = Object.Instantiate((Object)RuntimeServices.Coerce(optionsMenuPrefab, typeof(Object)));
				RuntimeServices.SetProperty(RuntimeServices.Invoke(spawnedOptions, "GetComponent", new object[]
				{
					"MenuController"
				}), "IsCompact", true);
				options.optionsOpen = true;
			}
			// In mouse mode, hovering a button also selects it, so a later key press starts from
			// that button.
			if (b.Contains(Event.current.mousePosition) || g.Contains(Event.current.mousePosition) || r.Contains(Event.current.mousePosition))
			{
				mouseOverButton = true;
				if (b.Contains(Event.current.mousePosition) && !usingKeyboard)
				{
					hoveredIndex = 0;
					selectedIndex = 0;
				}
				if (g.Contains(Event.current.mousePosition) && !usingKeyboard)
				{
					hoveredIndex = 1;
					selectedIndex = 1;
				}
				if (r.Contains(Event.current.mousePosition) && !usingKeyboard)
				{
					hoveredIndex = 2;
					selectedIndex = 2;
				}
				// Renewed on every pass while hovering; Update clears hoverActive about 0.01
				// seconds after the cursor leaves.
				hoverActive = true;
				hoverTimer = 0.01f;
				// OnGUI can run several times per frame, so this flag limits the sound to once per
				// entry onto a button. The gaps between buttons reset it, so moving to another
				// button plays it again.
				if (!hoverSoundPlayed)
				{
					((Component)this).audio.volume = options.scaledVolume;
					((Component)this).audio.PlayOneShot(buttonSound);
					((Component)this).audio.mute = options.muted;
				}
				hoverSoundPlayed = true;
			}
			else
			{
				mouseOverButton = false;
				hoverSoundPlayed = false;
			}
			// Draws infoLabel.pausedFrame at its own width and height above the buttons. With the
			// menu closed it moves 60 units higher, using the buttonX and buttonY kept from the
			// last pass with the menu open.
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[]
			{
				checked(new Rect(buttonX - 70, buttonY - 280, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(infoLabel.pausedFrame, "width")), RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(infoLabel.pausedFrame, "height")))),
				infoLabel.pausedFrame
			}, typeof(MonoBehaviour));
		}
		else
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[]
			{
				checked(new Rect(buttonX - 70, buttonY - 340, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(infoLabel.pausedFrame, "width")), RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(infoLabel.pausedFrame, "height")))),
				infoLabel.pausedFrame
			}, typeof(MonoBehaviour));
	}

}
