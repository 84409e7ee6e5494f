/*
 * Runs the title menu. Start loads styles and textures and makes sure the shared options, loader
 * and shared-loader objects exist. Update handles keyboard navigation, timers, the host check and
 * the switch to the game scene. OnGUI draws the scaled buttons, credits and loading bar and writes
 * mouse hover back into fields. SelectedIndex, HoveredIndex, MouseAtRest and IsHoveringButton
 * decide each button's style. LoadingRequested, set by keys or clicks, is only acted on in Update
 * once the downloads reported by GameOptions are ready, and nothing is drawn or navigable until
 * IsAllowedHost passes.
 */
using UnityEngine;
using System; 
using System.Linq;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	/// <summary>
	/// Filled from the shared loader's screenFade once the bundle is loaded; while it is null the
	/// load simply starts without a fade.
	/// </summary>
	private System.Object screenFadePrefab;
	public GUIStyle ButtonStyle = new GUIStyle();
	public GUIStyle DigitsStyle = new GUIStyle();
	public GUIStyle SmallTextStyle = new GUIStyle();
	public GUIStyle CreditHeadingStyle = new GUIStyle();
	public GUIStyle MicroTextStyle = new GUIStyle();
	public Texture2D ButtonHoverTexture;
	public Texture2D ButtonTexture;
	public Texture2D LogoTexture;
	public GUIStyle SelectedStyle = new GUIStyle();
	public GUIStyle HoveredStyle = new GUIStyle();	
	public AudioClip ButtonSound;	
	public GameOptions Options;
	public Texture2D CopyrightTexture;
	/// <summary>
	/// Counts down in Update; at zero HostChecked is cleared, so the host check reruns about every
	/// 2 seconds.
	/// </summary>
	public float MenuDelayTimer = 0F;
	public bool HostChecked = false;
	public object LoaderInstance = null;
	public object SharedLoaderInstance = null;	
	public object OptionsInstance = null;
	private System.Object screenFadeInstance;
	public AssetBundleLoader SharedLoader;
	/// <summary>
	/// Set once the RLD_SH loader has been looked up, so that Find in Update runs a single time.
	/// </summary>
	public bool SharedLoaderBound = false;
	public bool IsMenuActive = true;			
	public object PendingObject = null;	
	public object ScratchObject = null;				
	/// <summary>
	/// True while input is in keyboard mode: set by arrow keys and by CaptureMousePosition, cleared
	/// in Update as soon as the pointer moves between frames.
	/// </summary>
	public bool MouseAtRest = false;
	/// <summary>
	/// Highlighted button: 0 new game, 1 options, 2 about; Update clamps it to 0..2 on each frame
	/// the menu is active.
	/// </summary>
	public int SelectedIndex;
	public bool IsHoveringButton = false;
	/// <summary>
	/// Button under the pointer as last seen by OnGUI, numbered like SelectedIndex.
	/// </summary>
	public int HoveredIndex = 0;
	public int LastMouseX;
	public int LastMouseY;
	public float keyRepeatTimer = 0F;
	/// <summary>
	/// Each handled key sets this and a 0.25 s keyRepeatTimer; Update clears it when the timer runs
	/// out, so a held key acts about four times a second.
	/// </summary>
	public bool keyCooldown = false;
	/// <summary>
	/// Asks for the game to start; it stays set until levels, music and the bundle are all reported
	/// loaded, and the loading bar is drawn meanwhile.
	/// </summary>
	public bool LoadingRequested = false;
	/// <summary>
	/// Once set, Update no longer reactivates the menu.
	/// </summary>
	public bool LoadingStarted = false;
	/// <summary>
	/// Result of the latest IsAllowedHost call; while false the menu is neither drawn nor driven by
	/// keys.
	/// </summary>
	public bool IsDomainAllowed = false;
	public bool IsHovering = false;
	/// <summary>
	/// Refreshed to 0.01 s by OnGUI while over a button, so IsHovering drops to false about a frame
	/// after the pointer leaves.
	/// </summary>
	public float hoverTimer = 0F;
	/// <summary>
	/// Keeps the hover sound to one play per entry into the button area, even though OnGUI runs
	/// several times per frame.
	/// </summary>
	public bool HoverSoundPlayed= false;
	public int MenuX;
	public int MenuY;
	public int ButtonSpacing;
	public GUIStyle NewGameStyle;
	public GUIStyle OptionsStyle;
	public GUIStyle AboutStyle;
	public GUIStyle ReturnStyle;
	public GUIStyle QuitStyle;
	public GUIStyle ExtraStyle;
	public Texture2D LoadingBackTexture;
	public Texture2D LoadingLineTexture;	
	public Vector2 LoadingBarSize;
	public Vector2 LoadingBarPosition;
	public Vector3 GuiOffset;
	public Quaternion GuiRotation;
	public Vector3 GuiScale;
	public float GuiScaleFactor;
	public float ScreenHeight;
	public object OptionsWindowInstance = null;	
	public object OptionsMenuPrefab = null;
	public bool IsCreditsShown = false;
	public string stringToEdit ="";
	public string stringToEdit2 ="";
	
	/// <summary>
	/// Invoked 0.1 s after Start. If HoveredIndex is still 0 or below, it records the pointer and
	/// enters keyboard mode, so the current selection shows highlighted before the mouse moves.
	/// </summary>
	public virtual void CaptureMousePosition() {	
		if ((HoveredIndex<=0)) {
			LastMouseX  = ((int)(UnityEngine.Input.mousePosition.x));
			LastMouseY = ((int)(UnityEngine.Input.mousePosition.y));
			MouseAtRest = true;
		}
	}
	
	public virtual void Start () {	
		int g=0;
		// Destroys every object tagged scor_pref before the menu builds.
		GameObject[] r = GameObject.FindGameObjectsWithTag("scor_pref");
		for (int x=r.Length; g<x; g=checked(g+1)) {
			UnityEngine.Object.Destroy(r[g].gameObject);
		}		
		
		IsMenuActive = true;	
		// The options object is created only when none named _options exists, and is renamed
		// before the Find below reads GameOptions from it; ApplyQualitySettings needs that Options
		// reference.
		if (!((UnityEngine.Object)(GameObject.Find("_options")))) {
			OptionsInstance = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("options_pref"));
			RuntimeServices.SetProperty(OptionsInstance, "name", RuntimeServices.CheckCast(typeof(string), RuntimeServices.Coerce("_options", typeof(string))));
		}				
		
		LoadingBackTexture = ((Texture2D)(UnityEngine.Resources.Load("loading_back")));
		LoadingLineTexture  = ((Texture2D)(UnityEngine.Resources.Load("loading_line")));
		Options  = ((GameOptions)(GameObject.Find("_options").GetComponent(typeof(GameOptions))));
		OptionsMenuPrefab = UnityEngine.Resources.Load("optionsMenu_pref");
		ApplyQualitySettings();
		
		UnityEngine.Object  a = UnityEngine.Resources.Load("menu/menu_music");
		object  b = UnityEngine.Object.Instantiate(a);				
		MenuDelayTimer = 2.55F;		
		
		// RLD_SH and RLD1 are created only if absent; the RLD_SH name is how Update later finds
		// the shared loader.
		if (!((UnityEngine.Object)(GameObject.Find("RLD_SH")))) {
			SharedLoaderInstance  = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("rloader_shared"));
			RuntimeServices.SetProperty(SharedLoaderInstance, "name", RuntimeServices.CheckCast(typeof(string), RuntimeServices.Coerce("RLD_SH", typeof(string))));
		}	
		
		if (!((UnityEngine.Object)(GameObject.Find("RLD1")))) {
			LoaderInstance  = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("rloader"));
			RuntimeServices.SetProperty(LoaderInstance, "name", RuntimeServices.CheckCast(typeof(string), RuntimeServices.Coerce("RLD1", typeof(string))));
		} 		
		
		Invoke("CaptureMousePosition" , 0.1F);

		ButtonSound = ((AudioClip)(UnityEngine.Resources.Load("menu/menu_btn")));
		ButtonHoverTexture = ((Texture2D)(UnityEngine.Resources.Load("menu/button_hover_bkg")));
		ButtonTexture = ((Texture2D)(UnityEngine.Resources.Load("menu/button_bkg")));
		ButtonStyle.font = ((UnityEngine.Font)(UnityEngine.Resources.Load("prop")));
		DigitsStyle.font = ((UnityEngine.Font)(UnityEngine.Resources.Load("dinova_digits")));
		DigitsStyle.alignment = TextAnchor.MiddleLeft;
		DigitsStyle.padding.left = 25;
		DigitsStyle.normal.textColor = new UnityEngine.Color(1F,0.725F,0F,1F);
		ButtonStyle.alignment = TextAnchor.MiddleLeft;
		ButtonStyle.padding.left = 25;
		ButtonStyle.normal.textColor = UnityEngine.Color.white;
		// ButtonStyle lights up through its hover state; SelectedStyle below uses the same texture
		// and orange text as its normal state, so a keyboard-selected button looks hovered with no
		// pointer.
		ButtonStyle.hover.background = ButtonHoverTexture;
		ButtonStyle.hover.textColor = new UnityEngine.Color(1F,0.65F,0F,1F);
		SelectedStyle.font = ButtonStyle.font;
		SelectedStyle.alignment = ButtonStyle.alignment;
		SelectedStyle.padding = ButtonStyle.padding;
		SelectedStyle.normal.textColor = ButtonStyle.normal.textColor;
		SelectedStyle.normal.background = ButtonHoverTexture;
		SelectedStyle.normal.textColor = new UnityEngine.Color(1F,0.65F,0F,1F);
		// HoveredStyle is the reverse: orange text with no background normally, and the plain
		// button texture with white text while the pointer is over it.
		HoveredStyle.font = ButtonStyle.font;
		HoveredStyle.alignment = ButtonStyle.alignment;
		HoveredStyle.padding = ButtonStyle.padding;
		HoveredStyle.normal.textColor = ButtonStyle.normal.textColor;
		HoveredStyle.normal.textColor = new UnityEngine.Color(1F,0.65F,0F,1F);
		HoveredStyle.hover.background = ButtonTexture;
		HoveredStyle.hover.textColor = ButtonStyle.normal.textColor;		
		UnityEngine.Screen.showCursor  = true;		
		// Every button starts with ButtonStyle; Update swaps in SelectedStyle or HoveredStyle each
		// frame.
		NewGameStyle = ButtonStyle;
		OptionsStyle = ButtonStyle;
		AboutStyle = ButtonStyle;
		ReturnStyle = ButtonStyle;
		QuitStyle = ButtonStyle;
		ExtraStyle = ButtonStyle;			
		DigitsStyle.normal.background = null;		
		
		LogoTexture = ((Texture2D)(UnityEngine.Resources.Load("valnetro_logo")));
		SmallTextStyle.font = ((UnityEngine.Font)(UnityEngine.Resources.Load("SartSB_small")));
		SmallTextStyle.alignment = TextAnchor.MiddleLeft;
		SmallTextStyle.padding.left = 25;
		SmallTextStyle.normal.textColor = new UnityEngine.Color(1F,1F,1F,1F);
		MicroTextStyle.font = ((UnityEngine.Font)(UnityEngine.Resources.Load("SartSB_micro")));
		MicroTextStyle.alignment = TextAnchor.MiddleLeft;
		MicroTextStyle.padding.left = 25;
		MicroTextStyle.normal.textColor = new UnityEngine.Color(1F,1F,1F,1F);
		CreditHeadingStyle.font = ((UnityEngine.Font)(UnityEngine.Resources.Load("SartSB_small")));
		CreditHeadingStyle.alignment = TextAnchor.MiddleLeft;
		CreditHeadingStyle.padding.left = 25;
		CreditHeadingStyle.normal.textColor = new UnityEngine.Color(1F,0.65F,0F,1F);	
		CopyrightTexture = ((Texture2D)(UnityEngine.Resources.Load("copyright_sign")));
	}
	
	/// <summary>
	/// Maps Options.antiAliasing 0, 2, 4 and 6 to the Fast, Simple, Good and Beautiful levels; any
	/// other value leaves the level unchanged. The main camera's GlowEffect is found by name and
	/// enabled to match Options.glow.
	/// </summary>
	public virtual void ApplyQualitySettings() {
		if ((Options.antiAliasing==0))
			UnityEngine.QualitySettings.currentLevel  = UnityEngine.QualityLevel.Fast;		
		if ((Options.antiAliasing==2))
			UnityEngine.QualitySettings.currentLevel  = UnityEngine.QualityLevel.Simple;
		if ((Options.antiAliasing==4))
			UnityEngine.QualitySettings.currentLevel  = UnityEngine.QualityLevel.Good;
		if ((Options.antiAliasing==6))
			UnityEngine.QualitySettings.currentLevel  = UnityEngine.QualityLevel.Beautiful;
			
		if (!(Options.glow))
			RuntimeServices.SetProperty(((Component)(UnityEngine.Camera.main)).gameObject.GetComponent("GlowEffect"), "enabled", ((object)(false)));
		else
			RuntimeServices.SetProperty(((Component)(UnityEngine.Camera.main)).gameObject.GetComponent("GlowEffect"), "enabled", ((object)(true)));		
	}
	
	/// <summary>
	/// Both the player's source value and its absolute URL are cut at the first '?', so query
	/// strings are ignored, and each must equal the fixed address; either mismatch returns false.
	/// </summary>
	public virtual bool IsAllowedHost () {
		bool a = true;;
		
		if (!(((UnityEngine.Application.srcValue).Split(new char[]{"?"[0]})[0])==("http://chat.kongregate.com/gamez/0010/4957/live/fixfree.unity3d")))
			a = false;
			
		if (!(((UnityEngine.Application.absoluteURL).Split(new char[]{"?"[0]})[0])==("http://chat.kongregate.com/gamez/0010/4957/live/fixfree.unity3d")))	
			a = false;
		
		return a;
	}
	
	/// <summary>
	/// Works in a fixed order: bind the shared loader, tick timers, handle keys and pick styles,
	/// track mouse motion, recheck the host, then start the game or restore the menu.
	/// </summary>
	public virtual void Update () {	
		if (Options.bundleLoaded && !(SharedLoaderBound)) {	
			SharedLoaderBound = true;
			SharedLoader  = ((AssetBundleLoader)(GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader))));
			screenFadePrefab  = SharedLoader.screenFade;
		}
		
		hoverTimer -= UnityEngine.Time.deltaTime;	
		if (!(hoverTimer>(0F)))
			IsHovering = false;
		
		keyRepeatTimer -= UnityEngine.Time.deltaTime;
		if (!(keyRepeatTimer>(0F)))
			keyCooldown = false;
	
		// Keys and styles are left alone while the options window is open, a load is under way, or
		// the host check has failed.
		if (IsMenuActive && IsDomainAllowed) {	
		
			// While credits show, any key closes them and takes the cooldown, so the same press is
			// not read as a menu action next frame.
			if (IsCreditsShown ) {
				if (UnityEngine.Input.anyKey && !(keyCooldown)) {					
					IsCreditsShown = false;
					keyCooldown = true;		
					keyRepeatTimer = 0.25F;							
				}
			}
			else {
				
				if (UnityEngine.Input.GetKey("down")&& !(keyCooldown)) {
					keyCooldown = true;		
					keyRepeatTimer = 0.25F;						
						
					UnityEngine.Screen.showCursor  = false;
					
					// The first arrow press after the pointer moved off the buttons only enters
					// keyboard mode; e.g. with SelectedIndex 1, down keeps 1 highlighted and the
					// next down gives 2. A press made while hovering a button moves at once.
					if ((MouseAtRest || IsHoveringButton))
							SelectedIndex = checked(SelectedIndex+1);
					MouseAtRest = true;

					// The click plays only for a real button: down at index 2 gives 3, stays
					// silent, and is clamped back to 2 below.
					if ((SelectedIndex>=0 && SelectedIndex<=2)) {
							audio.volume = Options.scaledVolume; 
							audio.PlayOneShot(ButtonSound); 
							audio.mute = Options.muted;	
					}					
				}

				
				if (UnityEngine.Input.GetKey("up") && !(keyCooldown)) {
					keyCooldown=true;		
					keyRepeatTimer = 0.25F;							

					UnityEngine.Screen.showCursor  = false;
					
					if ((MouseAtRest || IsHoveringButton))
							SelectedIndex = checked(SelectedIndex-1);
					MouseAtRest = true;
					
					// Up at index 0 gives -1, which is silent and clamped back to 0.
					if ((SelectedIndex>=0 && SelectedIndex<=2)) {
							audio.volume = Options.scaledVolume; 
							audio.PlayOneShot(ButtonSound); 
							audio.mute = Options.muted;	
					}	
				}
				
				// Confirm keys act on SelectedIndex: 0 requests the load, 1 hides the menu and
				// opens the options window, 2 shows the credits.
				if (UnityEngine.Input.GetKey("space") || UnityEngine.Input.GetKey("enter") || UnityEngine.Input.GetKey("return")) {
					if (!(keyCooldown)) {
						keyCooldown = true;		
						keyRepeatTimer = 0.25F;							

						if ((SelectedIndex==0))
							LoadingRequested = true;
						if ((SelectedIndex==1)) {
							LoadingRequested = false;
							IsMenuActive = false;
							// The menu stays inactive while Options.optionsOpen is true; the check
							// at the end of Update reactivates it once that flag is false.
							OptionsWindowInstance = UnityEngine.Object.Instantiate(((UnityEngine.Object)(RuntimeServices.Coerce(OptionsMenuPrefab, typeof(UnityEngine.Object)))));
							Options.optionsOpen = true;
						}	
						if ((SelectedIndex==2))
							if (!(IsCreditsShown)) {
								LoadingRequested = false;
								IsCreditsShown = true;	
							}
							else
								IsCreditsShown = false;
					}					
				}				
			}		
			
			// Releasing an arrow key ends the cooldown at once, so quick taps are not held to the
			// 0.25 s rate.
			if ((UnityEngine.Input.GetKeyUp("down") || UnityEngine.Input.GetKeyUp("up"))) {
						keyCooldown = false;
			}
			
			// Clamping follows the key handling, so out-of-range steps never reach the style
			// choice or OnGUI.
			if (SelectedIndex<0 ) {
						SelectedIndex = 0;
			}
			
			if (SelectedIndex>2) {
						SelectedIndex =2;
			}
			
			
			if ((SelectedIndex==0 && MouseAtRest))	{
						NewGameStyle = SelectedStyle;
						OptionsStyle = ButtonStyle;
						AboutStyle = ButtonStyle;
						ReturnStyle = ButtonStyle;	
			}
			
			if ((SelectedIndex==1 && MouseAtRest)) {
						NewGameStyle = ButtonStyle;
						OptionsStyle = SelectedStyle;
						AboutStyle = ButtonStyle;
						ReturnStyle = ButtonStyle;	
			}
			
			if ((SelectedIndex==2 && MouseAtRest)) {
						NewGameStyle = ButtonStyle;
						OptionsStyle = ButtonStyle;
						AboutStyle = SelectedStyle;
						ReturnStyle = ButtonStyle;					
			}
			
			if ((SelectedIndex==3 && MouseAtRest)) {
						NewGameStyle = ButtonStyle;
						OptionsStyle = ButtonStyle;
						AboutStyle = ButtonStyle;
						ReturnStyle = SelectedStyle;	
						}			
			
			// A resting pointer over a button other than the selected one gets HoveredStyle: hover
			// options, stop, press up, and new game is selected while options shows as hovered.
			if ((HoveredIndex==0 && IsHoveringButton && MouseAtRest && HoveredIndex!=SelectedIndex))
						NewGameStyle = HoveredStyle;
			if ((HoveredIndex==1 && IsHoveringButton && MouseAtRest && HoveredIndex!=SelectedIndex))
						OptionsStyle = HoveredStyle;
			if ((HoveredIndex==2 && IsHoveringButton && MouseAtRest && HoveredIndex!=SelectedIndex))
						AboutStyle = HoveredStyle;
			if ((HoveredIndex==3 && IsHoveringButton && MouseAtRest && HoveredIndex!=SelectedIndex))
						ReturnStyle = HoveredStyle;					
			
			// While the mouse moves, all buttons fall back to ButtonStyle and its own hover state.
			if (!(MouseAtRest)) {
						NewGameStyle = OptionsStyle = AboutStyle = ReturnStyle = ButtonStyle;
			}			

		}
		
		// When this runs out HostChecked is cleared, so the block below reruns IsAllowedHost and
		// restarts the 2 s timer; HostChecked starts false, so the first frame checks at once.
		MenuDelayTimer -= UnityEngine.Time.deltaTime;
		if (!(MenuDelayTimer>(0F)))
			HostChecked = false;
		
		// Any pointer movement since the last frame shows the cursor and leaves keyboard mode.
		if ((UnityEngine.Input.mousePosition.x!=((float)(LastMouseX)) || UnityEngine.Input.mousePosition.y!=((float)(LastMouseY)))) {
			UnityEngine.Screen.showCursor  = true;
			MouseAtRest = false;			
		}
		LastMouseX  = ((int)(UnityEngine.Input.mousePosition.x));
		LastMouseY = ((int)(UnityEngine.Input.mousePosition.y));	
		
		if (!(HostChecked)) {
			HostChecked = true;
			MenuDelayTimer = 2F;
			IsDomainAllowed = IsAllowedHost();
		}	
		
		// Levels and music must each be reported downloaded and the bundle loaded; until then
		// LoadingRequested stays set and OnGUI keeps drawing progress. The scene switch waits 1.1
		// s, with a fade if the shared loader supplied one.
		if ((Options.levelsDownloaded>0 && Options.musicDownloaded>0 && Options.bundleLoaded && LoadingRequested)) {
			LoadingStarted = true;
			LoadingRequested = false;
			if (RuntimeServices.ToBool(screenFadePrefab))			
				screenFadeInstance = UnityEngine.Object.Instantiate(((UnityEngine.Object)(RuntimeServices.Coerce(screenFadePrefab, typeof(UnityEngine.Object)))));
			IsMenuActive = false;
			Invoke("LoadGame" , 1.1F);
		}
		// With options closed and no load running, the menu returns with a fresh 0.25 s cooldown,
		// so a key still held from that window triggers nothing.
		if ((!(Options.optionsOpen) && !(IsMenuActive) && !(LoadingStarted))) {			
			keyCooldown = true;		
			keyRepeatTimer = 0.25F;							
			IsMenuActive = true;
		}	
	}
	
	/// <summary>
	/// Called through Invoke from Update after the fade delay.
	/// </summary>
	public virtual void LoadGame () {
		UnityEngine.Application.LoadLevel("tetris");
	}	
	
	/// <summary>
	/// Draws in a virtual space 800 units high, then tests the pointer against the button
	/// rectangles to feed hover and selection back to Update.
	/// </summary>
	public virtual void OnGUI () {
		
		ScreenHeight = UnityEngine.Screen.height;
		// Scaling is about the screen centre: at 1200 by 600 the factor is 0.75 and the offset
		// (600 - 450, 300 - 225) = (150, 75), so the centre (600, 300) maps to (150 + 450, 75 +
		// 225) and stays put.
		GuiScaleFactor =  ScreenHeight / 800;
		GuiOffset = new UnityEngine.Vector3(((float)(((UnityEngine.Screen.width/2) - ((checked((UnityEngine.Screen.width/2) * GuiScaleFactor)))))),((float)(((UnityEngine.Screen.height/2) - ((checked((UnityEngine.Screen.height/2) * GuiScaleFactor)))))),((float)(0)));		
			
		GuiRotation = UnityEngine.Quaternion.Euler(((float)0), ((float)0), ((float)0));
		GuiScale = new UnityEngine.Vector3(GuiScaleFactor,GuiScaleFactor,1F);
		UnityEngine.Matrix4x4 a = UnityEngine.Matrix4x4.TRS(GuiOffset, GuiRotation,GuiScale);
		UnityEngine.GUI.matrix = a;
		
		
		if (IsMenuActive && IsDomainAllowed) {
			// Buttons stack down from the vertical centre, 80 units apart and 55 high: r new game,
			// x options, y about, z the fourth slot.
			MenuX = checked(((UnityEngine.Screen.width/2)-175));
        	MenuY = UnityEngine.Screen.height/2;
			ButtonSpacing = 80;
			
			UnityEngine.Rect r = new UnityEngine.Rect(((float)MenuX),((float)(checked(MenuY-0))),((float)190),((float)55));
			UnityEngine.Rect x = new UnityEngine.Rect(((float)MenuX),((float)(checked((MenuY-0)+ButtonSpacing))),((float)210),((float)55));
			UnityEngine.Rect y = new UnityEngine.Rect(((float)MenuX),((float)(checked((MenuY-0)+(checked(ButtonSpacing*2))))),((float)160),((float)55));			
			UnityEngine.Rect z = new UnityEngine.Rect(((float)MenuX),((float)(checked((MenuY-0)+(checked(ButtonSpacing*3))))),((float)120),((float)55));			

			float @as  = default(float);		
	
			
			// The credits page replaces the buttons; its return button only clears IsCreditsShown.
			if (IsCreditsShown) {
			
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-90)),((float)(MenuY-80)),((float)330),((float)800))), LogoTexture);			
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-150-30)),((float)500),((float)500))), "  code, graphics, sound:", CreditHeadingStyle);
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-130-30)),((float)500),((float)500))), "     Dmitri [Anvil] Korolev ", SmallTextStyle);
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-95-30)),((float)500),((float)500))), "  music:", CreditHeadingStyle);
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-75-30)),((float)500),((float)500))), "     Pavel Orlov", SmallTextStyle);
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-48-30)),((float)500),((float)500))), "     Nikita Sokolov", SmallTextStyle);			
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-21-30)),((float)500),((float)500))), "     \"NorthTone\"", SmallTextStyle);									
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-((-10))-30)),((float)500),((float)500))), "  retopology:", CreditHeadingStyle);
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-((-30))-30)),((float)500),((float)500))), "     Boris [Quill] Zaitsev ", SmallTextStyle);
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-((-60))-30)),((float)500),((float)500))), "  more sound:", CreditHeadingStyle);
				UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX-80)),((float)(MenuY-((-80))-30)),((float)500),((float)500))), "     Ilya [Drum] Fedorov", SmallTextStyle);			
				
				if (UnityEngine.GUI.Button(checked(new UnityEngine.Rect(((float)(MenuX+300)),((float)(MenuY+290)),((float)120),((float)55))), "return", ReturnStyle)) {
					IsCreditsShown = false;
				}	
			}
			else {
			
				// New game and about react to a click only while MouseAtRest is false; options
				// reacts regardless.
				if (UnityEngine.GUI.Button(r, "new game", NewGameStyle) && !(MouseAtRest))
					LoadingRequested = true;
				
				if (UnityEngine.GUI.Button(x, "options", OptionsStyle)) {
					LoadingRequested = false;
					IsMenuActive = false;
					OptionsWindowInstance = UnityEngine.Object.Instantiate(((UnityEngine.Object)(RuntimeServices.Coerce(OptionsMenuPrefab, typeof(UnityEngine.Object)))));
					Options.optionsOpen = true;
				}
				
				
				if (UnityEngine.GUI.Button(y, "about", AboutStyle) && !(MouseAtRest)) {
					LoadingRequested = false;
					IsCreditsShown = true;
				}
				
				// Indices follow the pointer only while it moves, so a resting pointer does not
				// take the selection back from the keyboard.
				if ((r.Contains(UnityEngine.Event.current.mousePosition) || x.Contains(UnityEngine.Event.current.mousePosition) || y.Contains(UnityEngine.Event.current.mousePosition))) {		
				
					IsHoveringButton = true;
					if ((r.Contains(UnityEngine.Event.current.mousePosition) && !(MouseAtRest))) {				
						HoveredIndex = 0;		
						SelectedIndex = 0;
					}					
					if ((x.Contains(UnityEngine.Event.current.mousePosition) && !(MouseAtRest))) {
						HoveredIndex = 1;
						SelectedIndex = 1;
					}
					if ((y.Contains(UnityEngine.Event.current.mousePosition) && !(MouseAtRest))) {
						HoveredIndex = 2;
						SelectedIndex = 2;
					}
					if ((z.Contains(UnityEngine.Event.current.mousePosition) && !(MouseAtRest))) {
						HoveredIndex = 3;
						SelectedIndex = 3;
					}				
	
					IsHovering = true;
					hoverTimer = 0.01F;

					// Leaving all three rectangles resets HoverSoundPlayed, so the 25-unit gap
					// between buttons lets the sound play again for the next one.
					if (!(HoverSoundPlayed)) {
						audio.volume = Options.scaledVolume; 
						audio.PlayOneShot(ButtonSound); 
						audio.mute = Options.muted;
					}
					HoverSoundPlayed = true;
				}
				else {
					IsHoveringButton = false;
					HoverSoundPlayed = false;
				}	
			}
	   	 	
			// The bar is 172 by 96, centred and raised 50 units; the fill starts 21 units in and
			// reaches 138 units at full progress, e.g. 0.5 gives 69, and values past 1 clamp to
			// 138.
			if (LoadingRequested) {	
				LoadingBarSize = new UnityEngine.Vector2(((float)(172)),((float)(96)));
				LoadingBarPosition = new  UnityEngine.Vector2(((float)((UnityEngine.Screen.width/2)-LoadingBarSize.x/2)),((float)(((UnityEngine.Screen.height/2)-LoadingBarSize.y/2)-50)));
				if ((UnityEngine.Object)(Options))			
					@as = 138 * UnityEngine.Mathf.Clamp01(Options.downloadProgress);		
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(LoadingBarPosition.x, LoadingBarPosition.y, LoadingBarSize.x, LoadingBarSize.y), LoadingBackTexture);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(LoadingBarPosition.x+21, LoadingBarPosition.y, @as, LoadingBarSize.y), LoadingLineTexture, UnityEngine.ScaleMode.StretchToFill);
			}	
			
			UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX+40)),((float)(MenuY+120)),((float)500),((float)500))), "FixFree 1.02       2010-2011 ValneTro", MicroTextStyle);
			UnityEngine.GUI.Label(checked(new UnityEngine.Rect(((float)(MenuX+115)),((float)(MenuY+348)),((float)43),((float)43))), CopyrightTexture, MicroTextStyle);	
		}
	}
	
	public virtual void Main () {
	}

}
