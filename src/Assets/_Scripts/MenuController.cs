/*
 * Drives an in-game options screen drawn with Unity's immediate-mode GUI. It lets the player cycle
 * anti-aliasing, ambient occlusion, sound volume, music volume and glow, and return, with either
 * the keyboard or the pointer. Start loads fonts, textures and the click sound and builds the
 * shared styles. Update reads keys, changes the settings on the GameOptions component found on the
 * "_options" object, and picks a style for each of the six rows. OnGUI lays out the rows at a
 * scale fixed to an 800-unit-high screen, handles clicks, and writes back which row the pointer is
 * over. Closing the screen clears optionsOpen and destroys this object.
 */
using UnityEngine;

/// <summary>
/// Must sit on a GameObject that also has an AudioSource, because the click sound is played through
/// the component's audio property.
/// </summary>
public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Base row style. Each per-row style field starts as a reference to this same object, since
    /// GUIStyle is a class, so a change to it shows on every row that currently uses it.
    /// </summary>
    public GUIStyle NormalStyle = new GUIStyle();
    /// <summary>
    /// Style for the value text drawn to the right of each caption. OnGUI rewrites its text colour
    /// before every label, so the colour seen on screen depends on the row being drawn.
    /// </summary>
    public GUIStyle ValueStyle = new GUIStyle();
    public Texture2D HoverTexture;
    public Texture2D ButtonTexture;
    /// <summary>
    /// Style for the row at SelectedIndex: the hover texture is its normal background, so the row
    /// looks highlighted without the pointer over it.
    /// </summary>
    public GUIStyle SelectedStyle = new GUIStyle();
    /// <summary>
    /// Style for a row under the pointer that is not the selected row while UsingMouse is set. Its
    /// hover state swaps to the plain button texture.
    /// </summary>
    public GUIStyle HoverStyle = new GUIStyle();
    public AudioClip ClickSound;
    /// <summary>
    /// Settings store shared with the rest of the game, taken in Start from the object named
    /// "_options". Every control here reads and writes it directly.
    /// </summary>
    public GameOptions Options;
    public bool IsCompact;
    public object Context;
    public bool MenuReady;
    /// <summary>
    /// Set by arrow-key presses and by CaptureMousePosition, and cleared in Update whenever the
    /// pointer moves. While it is set, Update paints the row at SelectedIndex with SelectedStyle.
    /// While it is clear, all rows use NormalStyle and OnGUI lets the pointer choose the row.
    /// </summary>
    public bool UsingMouse;
    /// <summary>
    /// Row index: 0 anti-aliasing, 1 ambient occlusion, 2 sound, 3 music, 4 glow, 5 return. Update
    /// clamps it to 0..5 each frame after the key handlers run.
    /// </summary>
    public int SelectedIndex;
    /// <summary>
    /// True while the pointer is inside any row rectangle during the last OnGUI pass. Arrow keys
    /// then move the selection on the first press.
    /// </summary>
    public bool MouseOverMenu;
    /// <summary>
    /// Last row the pointer set in OnGUI. It stays at its old value after the pointer leaves the
    /// rows.
    /// </summary>
    public int HoveredIndex;
    /// <summary>
    /// Integer pointer position from the end of the previous Update. Update compares it with the
    /// current position to detect pointer movement.
    /// </summary>
    public int LastMouseX;
    public int LastMouseY;
    /// <summary>
    /// Seconds left before a held key may act again. Every key action sets it to 0.25 together with
    /// InputLocked.
    /// </summary>
    public float InputCooldown;
    /// <summary>
    /// Blocks every key action while true. It is cleared when InputCooldown runs out or when any
    /// navigation or confirm key is released.
    /// </summary>
    public bool InputLocked;
    public bool HoverActive;
    /// <summary>
    /// Refreshed to 0.01 s by OnGUI while the pointer is over a row. Update lowers it and clears
    /// HoverActive once it reaches zero.
    /// </summary>
    public float HoverTimer;
    /// <summary>
    /// Edge flag so the hover click sound plays only when the pointer enters a row from outside
    /// every row rectangle.
    /// </summary>
    public bool WasHovered;
    public int LeftColumnX;
    public int RightColumnX;
    public int BaseY;
    public int ButtonSpacing;
    public int RowSpacing;
    public GUIStyle ResolutionButtonStyle;
    public GUIStyle OcclusionButtonStyle;
    public GUIStyle SoundButtonStyle;
    public GUIStyle MusicButtonStyle;
    public GUIStyle GlowButtonStyle;
    public GUIStyle ReturnButtonStyle;
    public Texture2D BackgroundTexture;
    public Texture2D SpareTexture;
    /// <summary>
    /// The fields from here down are written by OnGUI on every call to build the GUI scale matrix.
    /// </summary>
    public Vector2 ReferenceSize;
    public Vector2 ReferenceOffset;
    public Vector3 GuiOffset;
    public Quaternion GuiRotation;
    public Vector3 GuiScale;
    public float GuiScaleFactor;
    public float ScreenHeight;

    /// <summary>
    /// Runs once, 0.1 s after Start through Invoke. Unless OnGUI has already recorded a hovered row
    /// above 0, it stores the current pointer position and sets UsingMouse. Update then highlights
    /// row 0 until the pointer moves.
    /// </summary>
    public void CaptureMousePosition()
    {
        // HoveredIndex starts at 0, so this passes unless the pointer reached row 1 or later
        // within the first 0.1 s.
        if (HoveredIndex <= 0)
        {
            LastMouseX = (int)Input.mousePosition.x;
            LastMouseY = (int)Input.mousePosition.y;
            UsingMouse = true;
        }
    }

    /// <summary>
    /// Sets the screen up once before the first Update and OnGUI. Styles built here are shared by
    /// reference across the per-row style fields, so edits later in this method reach all of them.
    /// </summary>
    public void Start()
    {
        MenuReady = true;
        // Throws if no object named "_options" exists or it has no GameOptions, because later code
        // uses Options without checks.
        Options = GameObject.Find("_options").GetComponent<GameOptions>();
        // Invoked by method name as a string, so renaming CaptureMousePosition also needs this
        // string changed.
        Invoke("CaptureMousePosition", 0.1f);
        // Resources.Load paths are relative to a Resources folder. A missing asset leaves a null
        // reference here that only fails when it is used.
        ClickSound = (AudioClip)Resources.Load("menu/menu_btn");
        this.HoverTexture = (Texture2D)Resources.Load("menu/button_hover_bkg");
        this.ButtonTexture = (Texture2D)Resources.Load("menu/button_bkg");
        this.NormalStyle.font = (Font)Resources.Load("prop");
        this.ValueStyle.font = (Font)Resources.Load("dinova_digits");
        this.ValueStyle.alignment = TextAnchor.MiddleLeft;
        this.ValueStyle.padding.left = 25;
        this.NormalStyle.alignment = TextAnchor.MiddleLeft;
        this.NormalStyle.padding.left = 25;
        this.NormalStyle.normal.textColor = Color.white;
        // The orange hover colour and hover texture give the GUI's own pointer highlighting to any
        // row that is drawn with NormalStyle.
        this.NormalStyle.hover.background = this.HoverTexture;
        this.NormalStyle.hover.textColor = new Color(1f, 0.65f, 0f, 1f);
        this.SelectedStyle.font = this.NormalStyle.font;
        this.SelectedStyle.alignment = this.NormalStyle.alignment;
        this.SelectedStyle.padding = this.NormalStyle.padding;
        this.SelectedStyle.normal.textColor = this.NormalStyle.normal.textColor;
        this.SelectedStyle.normal.background = this.HoverTexture;
        // This overwrites the white set two lines above, so selected rows show orange text on the
        // hover texture.
        this.SelectedStyle.normal.textColor = new Color(1f, 0.65f, 0f, 1f);
        this.HoverStyle.font = this.NormalStyle.font;
        this.HoverStyle.alignment = this.NormalStyle.alignment;
        this.HoverStyle.padding = this.NormalStyle.padding;
        this.HoverStyle.normal.textColor = this.NormalStyle.normal.textColor;
        // The hover colour is written twice in a row, with the second assignment winning. The
        // normal text is orange, and the hover state shows white on the plain button texture.
        this.HoverStyle.normal.textColor = new Color(1f, 0.65f, 0f, 1f);
        this.HoverStyle.hover.background = this.ButtonTexture;
        this.HoverStyle.hover.textColor = this.NormalStyle.normal.textColor;
        Screen.showCursor = true;
        // All six rows begin on the one NormalStyle object. Update reassigns them each frame.
        ResolutionButtonStyle = this.NormalStyle;
        OcclusionButtonStyle = this.NormalStyle;
        SoundButtonStyle = this.NormalStyle;
        MusicButtonStyle = this.NormalStyle;
        GlowButtonStyle = this.NormalStyle;
        ReturnButtonStyle = this.NormalStyle;
        this.ValueStyle.normal.background = null;
        // Locks keys for the first 0.25 s. A key still held when the screen opens, such as Escape,
        // does nothing until it is released or the cooldown runs out.
        InputLocked = true;
        InputCooldown = 0.25f;
    }

    /// <summary>
    /// Pushes stored settings to the engine. Anti-aliasing values 0, 2, 4 and 6 map to quality
    /// levels Fast, Simple, Good and Beautiful. Any other value leaves the quality level unchanged.
    /// It also turns the main camera's component named "GlowEffect" on or off to match
    /// Options.glow.
    /// </summary>
    public void ApplyGraphicsSettings()
    {
        if (Options.antiAliasing == 0)
        {
            QualitySettings.currentLevel = QualityLevel.Fast;
        }
        if (Options.antiAliasing == 2)
        {
            QualitySettings.currentLevel = QualityLevel.Simple;
        }
        if (Options.antiAliasing == 4)
        {
            QualitySettings.currentLevel = QualityLevel.Good;
        }
        if (Options.antiAliasing == 6)
        {
            QualitySettings.currentLevel = QualityLevel.Beautiful;
        }
        // GetComponent by string returns null if the camera has no such component, and the cast
        // then fails with an exception.
        if (!Options.glow)
        {
            ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = false;
        }
        else
        {
            ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = true;
        }
    }

    /// <summary>
    /// Runs every frame. It counts down the timers, runs the key handlers, clamps SelectedIndex,
    /// picks row styles, and finally records the pointer position. Each handler below sets
    /// InputLocked, and each later one checks it. That means at most one of Down, Up, Confirm, Left
    /// and Right acts per frame, in that order of priority.
    /// </summary>
    public void Update()
    {
        HoverTimer -= Time.deltaTime;
        // Once OnGUI stops refreshing HoverTimer because the pointer has left every row,
        // HoverActive drops one frame later.
        if (!(HoverTimer > 0)) HoverActive = false;
        InputCooldown -= Time.deltaTime;
        if (!(InputCooldown > 0))
        {
            InputLocked = false;
        }
        // Escape, Pause or P closes the screen. Object.Destroy takes effect at the end of the
        // frame, so the rest of this Update and any OnGUI in the same frame still run.
        if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Pause) || Input.GetKey(KeyCode.P))
        {
            if (!InputLocked)
            {
                Options.optionsOpen = false;
                Object.Destroy(this.gameObject);
            }
        }
        // Down arrow. SelectedIndex moves only if UsingMouse or MouseOverMenu is already set. So
        // after the pointer has moved off the rows, the first press only returns to keyboard
        // highlighting, and the next press, 0.25 s later or after a release, moves the selection.
        if (Input.GetKey(KeyCode.DownArrow) && !InputLocked)
        {
            InputLocked = true;
            InputCooldown = 0.25f;
            Screen.showCursor = false;
            if (UsingMouse || MouseOverMenu) SelectedIndex++;
            UsingMouse = true;
            // The sound plays only for an in-range index. For example, Down at 5 gives 6, which
            // plays nothing and is clamped back to 5 further down.
            if (SelectedIndex >= 0 && SelectedIndex <= 5)
            {
                // Volume is set from the options before each one-shot, so a volume change made in
                // this menu is heard on the next click.
                this.audio.volume = Options.scaledVolume;
                this.audio.PlayOneShot(ClickSound);
                this.audio.mute = Options.muted;
            }
        }
        // Up arrow mirrors Down. For example, Up at 0 gives -1, which plays nothing and is clamped
        // to 0.
        if (Input.GetKey(KeyCode.UpArrow) && !InputLocked)
        {
            InputLocked = true;
            InputCooldown = 0.25f;
            Screen.showCursor = false;
            if (UsingMouse || MouseOverMenu) SelectedIndex--;
            UsingMouse = true;
            if (SelectedIndex >= 0 && SelectedIndex <= 5)
            {
                this.audio.volume = Options.scaledVolume;
                this.audio.PlayOneShot(ClickSound);
                this.audio.mute = Options.muted;
            }
        }
        // Shared by the Confirm, Left and Right chains below. Each chain is a series of
        // if-statements that test the value the previous branch just changed, and this flag stops
        // the chain after its first match. For example, anti-aliasing 0 becomes 2 and stops there,
        // rather than running on through 4 and 6 and back to 0.
        bool handled = false;
        if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Return))
        {
            if (!InputLocked)
            {
                InputLocked = true;
                InputCooldown = 0.25f;
                // Confirm on row 0 steps anti-aliasing forward: 0→2→4→6→0, setting the matching
                // quality level. Any value outside these four is left alone.
                if (SelectedIndex == 0)
                {
                    if (Options.antiAliasing == 0 && !handled)
                    {
                        handled = true;
                        Options.antiAliasing = 2;
                        QualitySettings.currentLevel = QualityLevel.Simple;
                    }
                    if (Options.antiAliasing == 2 && !handled)
                    {
                        handled = true;
                        Options.antiAliasing = 4;
                        QualitySettings.currentLevel = QualityLevel.Good;
                    }
                    if (Options.antiAliasing == 4 && !handled)
                    {
                        handled = true;
                        Options.antiAliasing = 6;
                        QualitySettings.currentLevel = QualityLevel.Beautiful;
                    }
                    if (Options.antiAliasing == 6 && !handled)
                    {
                        handled = true;
                        Options.antiAliasing = 0;
                        QualitySettings.currentLevel = QualityLevel.Fast;
                    }
                }
                if (SelectedIndex == 1)
                {
                    // Confirm on row 1 flips the ambient occlusion flag. Only the flag in Options
                    // changes here.
                    if (Options.ambientOcclusion && !handled)
                    {
                        handled = true;
                        Options.ambientOcclusion = false;
                    }
                    if (!Options.ambientOcclusion && !handled)
                    {
                        handled = true;
                        Options.ambientOcclusion = true;
                    }
                }
                // Confirm on sound: if muted, it unmutes both sound and music and leaves the
                // volume unchanged. Otherwise the volume rises by 10 and wraps to 0 once it is at
                // or above 100. For example, 90→100, then 100→0.
                if (SelectedIndex == 2)
                {
                    if (Options.muted)
                    {
                        Options.muted = false;
                        Options.musicMuted = false;
                    }
                    else if (Options.volumeScale >= 100)
                    {
                        Options.volumeScale = 0;
                    }
                    else
                    {
                        Options.volumeScale = Options.volumeScale + 10;
                    }
                }
                // Music follows the same rule as sound, but it also clears the shared muted flag
                // rather than a music-only one.
                if (SelectedIndex == 3)
                {
                    if (Options.muted)
                    {
                        Options.muted = false;
                        Options.musicMuted = false;
                    }
                    else if (Options.musicVolume >= 100)
                    {
                        Options.musicVolume = 0;
                    }
                    else
                    {
                        Options.musicVolume = Options.musicVolume + 10;
                    }
                }
                // Confirm on glow flips Options.glow and switches the camera's "GlowEffect"
                // component to match.
                if (SelectedIndex == 4)
                {
                    if (Options.glow && !handled)
                    {
                        handled = true;
                        Options.glow = false;
                        ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = false;
                    }
                    if (!Options.glow && !handled)
                    {
                        handled = true;
                        Options.glow = true;
                        ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = true;
                    }
                }
                // Confirm on the return row closes the screen like Escape does.
                if (SelectedIndex == 5)
                {
                    Options.optionsOpen = false;
                    Object.Destroy(this.gameObject);
                }
            }
        }
        // Left arrow steps the current row backwards. Anti-aliasing goes 0→6, 2→0, 4→2 and 6→4.
        // Sound and music drop by 10 and wrap to 100 at or below 0, for example 10→0, then 0→100.
        // Booleans flip. The return row ignores Left.
        if (Input.GetKey(KeyCode.LeftArrow) && !InputLocked)
        {
            InputLocked = true;
            InputCooldown = 0.25f;
            if (SelectedIndex == 0)
            {
                if (Options.antiAliasing == 0 && !handled)
                {
                    handled = true;
                    // handled was set inside the Confirm branch, but Confirm sets InputLocked.
                    // Left can therefore only get here when Confirm did nothing this frame, so
                    // handled is still false.
                    Options.antiAliasing = 6;
                    QualitySettings.currentLevel = QualityLevel.Beautiful;
                }
                if (Options.antiAliasing == 2 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 0;
                    QualitySettings.currentLevel = QualityLevel.Fast;
                }
                if (Options.antiAliasing == 4 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 2;
                    QualitySettings.currentLevel = QualityLevel.Simple;
                }
                if (Options.antiAliasing == 6 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 4;
                    QualitySettings.currentLevel = QualityLevel.Good;
                }
            }
            if (SelectedIndex == 1)
            {
                if (Options.ambientOcclusion && !handled)
                {
                    handled = true;
                    Options.ambientOcclusion = false;
                }
                if (!Options.ambientOcclusion && !handled)
                {
                    handled = true;
                    Options.ambientOcclusion = true;
                }
            }
            if (SelectedIndex == 2)
            {
                if (Options.muted)
                {
                    Options.muted = false;
                    Options.musicMuted = false;
                }
                else if (Options.volumeScale <= 0)
                {
                    Options.volumeScale = 100;
                }
                else
                {
                    Options.volumeScale = Options.volumeScale - 10;
                }
            }
            if (SelectedIndex == 3)
            {
                if (Options.muted)
                {
                    Options.muted = false;
                    Options.musicMuted = false;
                }
                else if (Options.musicVolume <= 0)
                {
                    Options.musicVolume = 100;
                }
                else
                {
                    Options.musicVolume = Options.musicVolume - 10;
                }
            }
            if (SelectedIndex == 4)
            {
                if (Options.glow && !handled)
                {
                    handled = true;
                    Options.glow = false;
                    ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = false;
                }
                if (!Options.glow && !handled)
                {
                    handled = true;
                    Options.glow = true;
                    ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = true;
                }
            }
        }
        // Right arrow does the same as Confirm for rows 0 to 4, stepping forward with the same
        // wrap rules. The return row ignores Right.
        if (Input.GetKey(KeyCode.RightArrow) && !InputLocked)
        {
            InputLocked = true;
            InputCooldown = 0.25f;
            if (SelectedIndex == 0)
            {
                if (Options.antiAliasing == 0 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 2;
                    QualitySettings.currentLevel = QualityLevel.Simple;
                }
                if (Options.antiAliasing == 2 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 4;
                    QualitySettings.currentLevel = QualityLevel.Good;
                }
                if (Options.antiAliasing == 4 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 6;
                    QualitySettings.currentLevel = QualityLevel.Beautiful;
                }
                if (Options.antiAliasing == 6 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 0;
                    QualitySettings.currentLevel = QualityLevel.Fast;
                }
            }
            if (SelectedIndex == 1)
            {
                if (Options.ambientOcclusion && !handled)
                {
                    handled = true;
                    Options.ambientOcclusion = false;
                }
                if (!Options.ambientOcclusion && !handled)
                {
                    handled = true;
                    Options.ambientOcclusion = true;
                }
            }
            if (SelectedIndex == 2)
            {
                if (Options.muted)
                {
                    Options.muted = false;
                    Options.musicMuted = false;
                }
                else if (Options.volumeScale >= 100)
                {
                    Options.volumeScale = 0;
                }
                else
                {
                    Options.volumeScale = Options.volumeScale + 10;
                }
            }
            if (SelectedIndex == 3)
            {
                if (Options.muted)
                {
                    Options.muted = false;
                    Options.musicMuted = false;
                }
                else if (Options.musicVolume >= 100)
                {
                    Options.musicVolume = 0;
                }
                else
                {
                    Options.musicVolume = Options.musicVolume + 10;
                }
            }
            if (SelectedIndex == 4)
            {
                if (Options.glow && !handled)
                {
                    handled = true;
                    Options.glow = false;
                    ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = false;
                }
                if (!Options.glow && !handled)
                {
                    handled = true;
                    Options.glow = true;
                    ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = true;
                }
            }
        }
        // Releasing any navigation or confirm key unlocks input at once. Quick taps can therefore
        // repeat faster than 0.25 s, while a held key repeats once per cooldown.
        if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return)) InputLocked = false;
        // Clamping runs after all handlers, so an out-of-range value only lasts within this frame.
        // A handler that produces one skips its click sound.
        if (SelectedIndex < 0) SelectedIndex = 0;
        if (SelectedIndex > 5) SelectedIndex = 5;
        // With UsingMouse set, exactly one row gets SelectedStyle and the other five get
        // NormalStyle. The six blocks differ only in which row is selected.
        if (SelectedIndex == 0 && UsingMouse)
        {
            ResolutionButtonStyle = SelectedStyle;
            OcclusionButtonStyle = NormalStyle;
            SoundButtonStyle = NormalStyle;
            MusicButtonStyle = NormalStyle;
            GlowButtonStyle = NormalStyle;
            ReturnButtonStyle = NormalStyle;
        }
        if (SelectedIndex == 1 && UsingMouse)
        {
            ResolutionButtonStyle = NormalStyle;
            OcclusionButtonStyle = SelectedStyle;
            SoundButtonStyle = NormalStyle;
            MusicButtonStyle = NormalStyle;
            GlowButtonStyle = NormalStyle;
            ReturnButtonStyle = NormalStyle;
        }
        if (SelectedIndex == 2 && UsingMouse)
        {
            ResolutionButtonStyle = NormalStyle;
            OcclusionButtonStyle = NormalStyle;
            SoundButtonStyle = SelectedStyle;
            MusicButtonStyle = NormalStyle;
            GlowButtonStyle = NormalStyle;
            ReturnButtonStyle = NormalStyle;
        }
        if (SelectedIndex == 3 && UsingMouse)
        {
            ResolutionButtonStyle = NormalStyle;
            OcclusionButtonStyle = NormalStyle;
            SoundButtonStyle = NormalStyle;
            MusicButtonStyle = SelectedStyle;
            GlowButtonStyle = NormalStyle;
            ReturnButtonStyle = NormalStyle;
        }
        if (SelectedIndex == 4 && UsingMouse)
        {
            ResolutionButtonStyle = NormalStyle;
            OcclusionButtonStyle = NormalStyle;
            SoundButtonStyle = NormalStyle;
            MusicButtonStyle = NormalStyle;
            GlowButtonStyle = SelectedStyle;
            ReturnButtonStyle = NormalStyle;
        }
        if (SelectedIndex == 5 && UsingMouse)
        {
            ResolutionButtonStyle = NormalStyle;
            OcclusionButtonStyle = NormalStyle;
            SoundButtonStyle = NormalStyle;
            MusicButtonStyle = NormalStyle;
            GlowButtonStyle = NormalStyle;
            ReturnButtonStyle = SelectedStyle;
        }
        // While UsingMouse is set and the pointer is over a row other than the selected one, that
        // row gets HoverStyle. The selected row keeps SelectedStyle.
        if (HoveredIndex == 0 && MouseOverMenu && UsingMouse && HoveredIndex != SelectedIndex) ResolutionButtonStyle = HoverStyle;
        if (HoveredIndex == 1 && MouseOverMenu && UsingMouse && HoveredIndex != SelectedIndex) OcclusionButtonStyle = HoverStyle;
        if (HoveredIndex == 2 && MouseOverMenu && UsingMouse && HoveredIndex != SelectedIndex) SoundButtonStyle = HoverStyle;
        if (HoveredIndex == 3 && MouseOverMenu && UsingMouse && HoveredIndex != SelectedIndex) MusicButtonStyle = HoverStyle;
        if (HoveredIndex == 4 && MouseOverMenu && UsingMouse && HoveredIndex != SelectedIndex) GlowButtonStyle = HoverStyle;
        if (HoveredIndex == 5 && MouseOverMenu && UsingMouse && HoveredIndex != SelectedIndex) ReturnButtonStyle = HoverStyle;
        // With UsingMouse clear, every row falls back to NormalStyle. The only highlight left is
        // the GUI's own hover state under the pointer.
        if (!UsingMouse) ResolutionButtonStyle = OcclusionButtonStyle = SoundButtonStyle = MusicButtonStyle = GlowButtonStyle = ReturnButtonStyle = NormalStyle;
        // Any pointer movement since the last frame shows the cursor and clears UsingMouse. This
        // hands row choice to OnGUI's hover test.
        if (Input.mousePosition.x != LastMouseX || Input.mousePosition.y != LastMouseY)
        {
            Screen.showCursor = true;
            UsingMouse = false;
        }
        // Stored at the end of the frame, after the movement check, so the next frame compares
        // against this frame's position.
        LastMouseX = (int)Input.mousePosition.x;
        LastMouseY = (int)Input.mousePosition.y;
    }

    /// <summary>
    /// Unity calls this once or more per frame for GUI events. Each call rebuilds the scale matrix
    /// and layout, draws each row's caption button and value label, applies the setting change when
    /// a button is clicked, then tests the pointer against the row rectangles to update hover
    /// state.
    /// </summary>
    public void OnGUI()
    {
        Rect antiAliasingRect;
        Rect occlusionRect;
        Rect soundRect;
        Rect musicRect;
        Rect glowRect;
        bool handled = false;
        // The GUI is designed for an 800-unit-high screen and scaled so the screen centre stays
        // fixed. For example, at 1600×1200 the factor is 1.5 and the offset is (800-1200, 600-900)
        // = (-400, -300). The centre point (800, 600) then maps to 800×1.5-400 = 800 and
        // 600×1.5-300 = 600.
        ScreenHeight = Screen.height;
        GuiScaleFactor = ScreenHeight / 800;
        GuiOffset = new Vector3(Screen.width / 2 - Screen.width / 2 * GuiScaleFactor, Screen.height / 2 - Screen.height / 2 * GuiScaleFactor, 0);
        GuiRotation = Quaternion.Euler(0, 0, 0);
        GuiScale = new Vector3(GuiScaleFactor, GuiScaleFactor, 1);
        Matrix4x4 guiMatrix = Matrix4x4.TRS(GuiOffset, GuiRotation, GuiScale);
        GUI.matrix = guiMatrix;
        // MenuReady is set in Start, so nothing is drawn before Start has run.
        if (MenuReady)
        {
            // Rows sit 56 units apart, starting 50 above the vertical centre, and each is 48 tall.
            // That leaves an 8-unit gap between neighbouring rows.
            LeftColumnX = Screen.width / 2 - 175;
            if (IsCompact) RightColumnX = Screen.width / 2 - 130; else RightColumnX = Screen.width / 2 - 200;
            BaseY = Screen.height / 2;
            ButtonSpacing = 80;
            RowSpacing = 56;
            antiAliasingRect = new Rect(RightColumnX, BaseY - 50, 270, 48);
            occlusionRect = new Rect(RightColumnX, BaseY + RowSpacing - 50, 300, 48);
            soundRect = new Rect(RightColumnX, BaseY + RowSpacing * 2 - 50, 235, 48);
            musicRect = new Rect(RightColumnX, BaseY + RowSpacing * 3 - 50, 235, 48);
            glowRect = new Rect(RightColumnX, BaseY + RowSpacing * 4 - 50, 180, 48);
            Rect returnRect;
            // The return row is placed 4×80-50 = 270 below centre, or in compact mode 100 to the
            // right and 20 higher, at 250 below centre. The glow row sits 4×56-50 = 174 below
            // centre.
            if (IsCompact) returnRect = new Rect(RightColumnX + 100, BaseY - 20 + ButtonSpacing * 4 - 50, 170, 48); else returnRect = new Rect(RightColumnX, BaseY + ButtonSpacing * 4 - 50, 170, 48);
            // A click applies the same forward step as Confirm and Right. GUI.Button returns true
            // only for the button that received the click.
            if (GUI.Button(antiAliasingRect, "anti-aliasing: ", ResolutionButtonStyle))
            {
                if (Options.antiAliasing == 0 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 2;
                    QualitySettings.currentLevel = QualityLevel.Simple;
                }
                if (Options.antiAliasing == 2 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 4;
                    QualitySettings.currentLevel = QualityLevel.Good;
                }
                if (Options.antiAliasing == 4 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 6;
                    QualitySettings.currentLevel = QualityLevel.Beautiful;
                }
                if (Options.antiAliasing == 6 && !handled)
                {
                    handled = true;
                    Options.antiAliasing = 0;
                    QualitySettings.currentLevel = QualityLevel.Fast;
                }
            }
            // The value text turns dark on the highlighted row, to stand out on the hover texture,
            // and is orange elsewhere. The orange is a slightly different shade in compact mode.
            // Because ValueStyle is one shared object, this colour must be set just before each
            // label is drawn.
            if (SelectedIndex == 0 && (UsingMouse || HoveredIndex == 0 && MouseOverMenu))
            {
                ValueStyle.normal.textColor = new Color(0.176f, 0.254f, 0.325f, 1f);
            }
            else
            {
                if (IsCompact) ValueStyle.normal.textColor = new Color(1f, 0.65f, 0f, 1f); else ValueStyle.normal.textColor = new Color(1f, 0.725f, 0f, 1f);
            }
            // Anti-aliasing shows "none" for 0, otherwise the sample count with an "x" suffix, for
            // example "4x".
            if (Options.antiAliasing == 0) GUI.Label(new Rect(RightColumnX + 160, BaseY - 50, 190, 48), "none", ValueStyle); else GUI.Label(new Rect(RightColumnX + 160, BaseY - 50, 190, 48), Options.antiAliasing + "x", ValueStyle);
            if (GUI.Button(occlusionRect, "screen space  ao:", OcclusionButtonStyle))
            {
                if (Options.ambientOcclusion && !handled)
                {
                    handled = true;
                    Options.ambientOcclusion = false;
                }
                if (!Options.ambientOcclusion && !handled)
                {
                    handled = true;
                    Options.ambientOcclusion = true;
                }
            }
            if (SelectedIndex == 1 && (UsingMouse || HoveredIndex == 1 && MouseOverMenu))
            {
                ValueStyle.normal.textColor = new Color(0.176f, 0.254f, 0.325f, 1f);
            }
            else
            {
                if (IsCompact) ValueStyle.normal.textColor = new Color(1f, 0.65f, 0f, 1f); else ValueStyle.normal.textColor = new Color(1f, 0.725f, 0f, 1f);
            }
            if (Options.ambientOcclusion) GUI.Label(new Rect(RightColumnX + 200, BaseY + RowSpacing - 50, 210, 48), "On", ValueStyle); else GUI.Label(new Rect(RightColumnX + 200, BaseY + RowSpacing - 50, 210, 48), "Off", ValueStyle);
            if (GUI.Button(soundRect, "sound:", SoundButtonStyle))
            {
                if (Options.muted)
                {
                    Options.muted = false;
                    Options.musicMuted = false;
                }
                else if (Options.volumeScale >= 100)
                {
                    Options.volumeScale = 0;
                }
                else
                {
                    Options.volumeScale = Options.volumeScale + 10;
                }
            }
            if (SelectedIndex == 2 && (UsingMouse || HoveredIndex == 2 && MouseOverMenu))
            {
                ValueStyle.normal.textColor = new Color(0.176f, 0.254f, 0.325f, 1f);
            }
            else
            {
                if (IsCompact) ValueStyle.normal.textColor = new Color(1f, 0.65f, 0f, 1f); else ValueStyle.normal.textColor = new Color(1f, 0.725f, 0f, 1f);
            }
            // While muted, both the sound and music labels show "mute" in place of the percentage.
            if (Options.muted) GUI.Label(new Rect(RightColumnX + 95, BaseY + RowSpacing * 2 - 50, 210, 48), "mute", ValueStyle); else GUI.Label(new Rect(RightColumnX + 95, BaseY + RowSpacing * 2 - 50, 210, 48), Options.volumeScale + "%", ValueStyle);
            if (GUI.Button(musicRect, "music:", MusicButtonStyle))
            {
                if (Options.muted)
                {
                    Options.muted = false;
                    Options.musicMuted = false;
                }
                else if (Options.musicVolume >= 100)
                {
                    Options.musicVolume = 0;
                }
                else
                {
                    Options.musicVolume = Options.musicVolume + 10;
                }
            }
            if (SelectedIndex == 3 && (UsingMouse || HoveredIndex == 3 && MouseOverMenu))
            {
                ValueStyle.normal.textColor = new Color(0.176f, 0.254f, 0.325f, 1f);
            }
            else
            {
                if (IsCompact) ValueStyle.normal.textColor = new Color(1f, 0.65f, 0f, 1f); else ValueStyle.normal.textColor = new Color(1f, 0.725f, 0f, 1f);
            }
            if (Options.muted) GUI.Label(new Rect(RightColumnX + 90, BaseY + RowSpacing * 3 - 50, 210, 48), "mute", ValueStyle); else GUI.Label(new Rect(RightColumnX + 90, BaseY + RowSpacing * 3 - 50, 210, 48), Options.musicVolume + "%", ValueStyle);
            if (GUI.Button(glowRect, "glow:", GlowButtonStyle))
            {
                if (Options.glow && !handled)
                {
                    handled = true;
                    Options.glow = false;
                    ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = false;
                }
                if (!Options.glow && !handled)
                {
                    handled = true;
                    Options.glow = true;
                    ((Behaviour)Camera.main.gameObject.GetComponent("GlowEffect")).enabled = true;
                }
            }
            if (SelectedIndex == 4 && (UsingMouse || HoveredIndex == 4 && MouseOverMenu))
            {
                ValueStyle.normal.textColor = new Color(0.176f, 0.254f, 0.325f, 1f);
            }
            else
            {
                if (IsCompact) ValueStyle.normal.textColor = new Color(1f, 0.65f, 0f, 1f); else ValueStyle.normal.textColor = new Color(1f, 0.725f, 0f, 1f);
            }
            if (Options.glow) GUI.Label(new Rect(RightColumnX + 90, BaseY + RowSpacing * 4 - 50, 210, 48), "On", ValueStyle); else GUI.Label(new Rect(RightColumnX + 90, BaseY + RowSpacing * 4 - 50, 210, 48), "Off", ValueStyle);
            // Clicking return closes the screen exactly as Escape or Confirm on row 5 does.
            if (GUI.Button(returnRect, "return", ReturnButtonStyle))
            {
                Options.optionsOpen = false;
                Object.Destroy(this.gameObject);
            }
            // Hit-tests the pointer against the same rectangles used to draw the buttons. Keeping
            // these in sync with the layout above is what makes hover and keyboard selection
            // agree.
            if (antiAliasingRect.Contains(Event.current.mousePosition) || occlusionRect.Contains(Event.current.mousePosition) || soundRect.Contains(Event.current.mousePosition) || musicRect.Contains(Event.current.mousePosition) || glowRect.Contains(Event.current.mousePosition) || returnRect.Contains(Event.current.mousePosition))
            {
                MouseOverMenu = true;
                // Only while UsingMouse is clear does the pointer's row become both HoveredIndex
                // and SelectedIndex. Arrow keys pressed afterwards then continue from that row.
                if (antiAliasingRect.Contains(Event.current.mousePosition) && !UsingMouse)
                {
                    HoveredIndex = 0;
                    SelectedIndex = 0;
                }
                if (occlusionRect.Contains(Event.current.mousePosition) && !UsingMouse)
                {
                    HoveredIndex = 1;
                    SelectedIndex = 1;
                }
                if (soundRect.Contains(Event.current.mousePosition) && !UsingMouse)
                {
                    HoveredIndex = 2;
                    SelectedIndex = 2;
                }
                if (musicRect.Contains(Event.current.mousePosition) && !UsingMouse)
                {
                    HoveredIndex = 3;
                    SelectedIndex = 3;
                }
                if (glowRect.Contains(Event.current.mousePosition) && !UsingMouse)
                {
                    HoveredIndex = 4;
                    SelectedIndex = 4;
                }
                if (returnRect.Contains(Event.current.mousePosition) && !UsingMouse)
                {
                    HoveredIndex = 5;
                    SelectedIndex = 5;
                }
                // HoverTimer is kept just above zero while the pointer stays on a row. Update
                // clears HoverActive soon after the pointer leaves.
                HoverActive = true;
                HoverTimer = 0.01f;
                // The click plays only on entry from outside every row. Because rows have 8-unit
                // gaps, moving from one row to the next passes through a gap, resets WasHovered,
                // and plays the sound again.
                if (!WasHovered)
                {
                    this.audio.volume = Options.scaledVolume;
                    this.audio.PlayOneShot(ClickSound);
                    this.audio.mute = Options.muted;
                }
                WasHovered = true;
            }
            else
            {
                // Leaving every row clears MouseOverMenu and WasHovered but leaves HoveredIndex
                // and SelectedIndex unchanged.
                MouseOverMenu = false;
                WasHovered = false;
            }
        }
    }
}
