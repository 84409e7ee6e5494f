/*
 * Runs the core loop of a falling-brick puzzle game in Unity: it loads per-level assets, spawns
 * pieces with optional bonus behaviours, finds completed rows, scores them and moves through ten
 * levels that repeat in loops. Start loads resources and calls StartLevel, and Update then drives
 * everything from per-frame timers. Every 0.3 s, Update rescans the shared 20×10 BlockGrid in
 * ClearCompletedRows. Cleared rows feed NewBlockCount, which is scored once the settle timer runs
 * out and which can unlock bonus kinds for later pieces. When RemainingBlocks reaches zero and
 * enough content is downloaded, AdvanceLevel tears down the level's blocks and calls StartLevel
 * again.
 */
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Start and StartLevel do nothing unless both the player's source address and the page
    /// address, each with its query string removed, equal this value.
    /// </summary>
    private const string HostedBuildUrl = "http://chat.kongregate.com/gamez/0010/4957/live/fixfree.unity3d";

    public bool IsPlaying;
    private object fadePrefab;
    private object queuePrefab;
    private ScoreManager scoreManager;
    private object piecePrefab;
    private object triggerPrefab;
    public object PausePrefab;
    public bool CanSpawn;
    /// <summary>
    /// Piece numbers from 1 to 7, stored as rounded floats; Start seeds three and each spawn
    /// appends one more.
    /// </summary>
    public Array NextPieces;
    public Array SpawnQueue;
    /// <summary>
    /// 20 rows of 10 cells, created by CreateBlockGrid. ClearCompletedRows reads a cell as filled
    /// when it holds an object, and it resets every cell to 0 at the end of each pass.
    /// </summary>
    public Array[] BlockGrid;
    public Array[] ColorGrid;
    /// <summary>
    /// When set, the next playing frame of Update schedules AllowSpawn once, with a delay that
    /// depends on the level, and then clears this flag.
    /// </summary>
    public bool RespawnScheduled;
    /// <summary>
    /// Rows still to clear in the current level. Each cleared row takes one off, without going
    /// below 0, and reaching 0 requests the end of the level.
    /// </summary>
    public int RemainingBlocks;
    public bool TrackPositions;
    private object scoresBarPrefab;
    private object lineClearPrefab;
    public object TeleportObject;
    public object ZAuraPrefab;
    /// <summary>
    /// Number of passes through levels 1 to 10, starting at 1. Values above 1 add wild blocks,
    /// shorten the respawn delay and allow the cursed unlock before level 4. Values above 2 add the
    /// second kind of wild block.
    /// </summary>
    public int LoopCount;
    public int LevelIndex;
    public Array ThemeList;
    public bool IsShaking;
    public float ShakeTimer;
    public GameOptions Options;
    /// <summary>
    /// Themes at indexes above this value get the default look; it must be set before BuildThemes
    /// runs.
    /// </summary>
    private int lastLevel;
    public Texture2D WildMatrix;
    public object WildBlockPrefab;
    public object WildBlockInstance;
    public object WildBlock2Instance;
    public object CurrentLevelPrefab;
    public object CurrentLevelObject;
    public object ScoresPanel;
    public object BonusOrbInstance;
    public object BonusOrbInstance2;
    public object BonusOrbInstance3;
    public LevelLoader CurrentLevelRoot;
    public object NextLevelBlock;
    public Material GoldAuraMaterial;
    public Material AntimatterAuraMaterial;
    public Material PlutoniumAuraMaterial;
    public Material SpareAuraMaterial;
    public Material CursedAuraMaterial;
    public Material TimewarpAuraMaterial;
    public Material MultidimensionalAuraMaterial;
    public object WarpZonePrefab;
    public int ClearedCount;
    public AssetBundleLoader Prefabs;
    public object GoldMessagePrefab;
    public Texture2D GoldMessageTexture;
    public object AntimatterMessagePrefab;
    public Texture2D AntimatterMessageTexture;
    public object TimewarpMessagePrefab;
    public Texture2D TimewarpMessageTexture;
    public object CursedMessagePrefab;
    public Texture2D CursedMessageTexture;
    public object PlutoniumMessagePrefab;
    public Texture2D PlutoniumMessageTexture;
    public object MultidimensionalMessagePrefab;
    public Texture2D MultidimensionalMessageTexture;
    public AudioClip GoldSound;
    public AudioClip AntimatterSound;
    public object AntimatterSoundPrefab;
    public AudioClip TimewarpSound;
    public object CurseSoundPrefab;
    public AudioClip CurseSound;
    public AudioClip PlutoniumSound;
    public AudioClip PlutoniumAlarm;
    public AudioClip PlutoniumNuclearSound;
    public object PlutoniumBrightPrefab;
    public AudioClip MultidimensionalSound;
    public object MultidimensionalSoundPrefab;
    public object MultidimensionalBombPrefab;
    public AnimationClip AntimatterAuraAnimation;
    public AnimationClip AntimatterMaterialAnimation;
    public object AntimatterSplashPrefab;
    public bool SpawnReady;
    public GameObject CurrentBlock;
    /// <summary>
    /// Every spawned piece plus the level's wild blocks. It is emptied by AdvanceLevel and rebuilt
    /// from the "wild" tagged objects after a plutonium blast.
    /// </summary>
    public Array Blocks;
    public bool IsLevelEnded;
    public bool ShouldEndLevel;
    public object HighestBlock;
    private GameObject fadeInstance;
    /// <summary>
    /// Period in seconds between grid scans in Update (position tracking, row clearing and finding
    /// the highest brick).
    /// </summary>
    private float checkInterval;
    private float nextCheckTime;
    public float PauseCooldown;
    public bool IsPaused;
    public float FlashTimer;
    public bool IsFlashing;
    public float ExplodeTimer;
    public bool IsExploding;
    private int lastMouseX;
    private int lastMouseY;
    private float cursorTimer;
    private bool cursorVisible;
    private bool timeRestored;
    /// <summary>
    /// Seconds of slow motion left, counted in scaled time and capped at 5 by TriggerSlowMotion.
    /// </summary>
    public float SlowMotionTime;
    public float WarningTimer;
    public bool IsWarning;
    private bool slowMotionActive;
    private float brightTimer;
    private bool isBright;
    private bool plutoniumTriggered;
    public int PlutoniumCount;
    public bool PauseKeyReleased;
    public bool IsPauseOverlayShown;
    public object OverlayInstance;
    private float rowHeight;
    private int rowCounter;
    private bool rowSoundPlayed;
    /// <summary>
    /// Counts down after each cleared row; scoring and level-end checks wait until it reaches zero.
    /// </summary>
    private float settleTimer;
    /// <summary>
    /// Rows cleared since the last scoring. Rows cleared within each other's settle windows add up
    /// here and are scored in one AddHitScore call.
    /// </summary>
    public int NewBlockCount;
    private bool scorePending;
    public Texture2D LoadingBackground;
    public Texture2D LoadingBar;
    public Vector2 ProgressSize;
    public Vector2 ProgressPosition;
    public Texture2D VolumeIcon;
    public Texture2D MusicIcon;
    public GUIStyle ButtonStyle;
    public Vector3 GuiOffset;
    public Quaternion GuiRotation;
    public Vector3 GuiScale;
    public float GuiScaleFactor;
    public float ScreenHeight;
    public object ScorePopup;
    public KongregateAPI_script k_connect;
    /// <summary>
    /// An unlocked bonus kind may be attached at random to later pieces. Nothing in this class
    /// clears these flags, so unlocks carry over to later levels and loops.
    /// </summary>
    private bool goldUnlocked;
    private bool antimatterUnlocked;
    private bool timewarpUnlocked;
    private bool plutoniumUnlocked;
    private bool cursedUnlocked;
    private bool multidimensionalUnlocked;
    /// <summary>
    /// A queued bonus is forced onto the next spawned piece once, then the flag is cleared.
    /// </summary>
    private bool goldQueued;
    private bool antimatterQueued;
    private bool timewarpQueued;
    private bool plutoniumQueued;
    private bool cursedQueued;
    private bool multidimensionalQueued;
    /// <summary>
    /// Limits UnlockBonuses to one new bonus kind per level; StartLevel resets it.
    /// </summary>
    private bool bonusUnlockedThisLevel;

    /// <summary>
    /// Sets up the empty lists and the two 20-row grid arrays. Their rows stay null until
    /// CreateBlockGrid and CreateColorGrid run from Start.
    /// </summary>
    public GameController()
    {
        NextPieces = new Array();
        SpawnQueue = new Array();
        ThemeList = new Array();
        Blocks = new Array();
        checkInterval = 0.3f;
        ButtonStyle = new GUIStyle();
        BlockGrid = new Array[20];
        ColorGrid = new Array[20];
    }

    private static bool IsOnHostedSite()
    {
        // Splitting on '?' and taking part 0 strips any query string, so "X?a=1" compares as "X".
        return Application.srcValue.Split('?')[0] == HostedBuildUrl && Application.absoluteURL.Split('?')[0] == HostedBuildUrl;
    }

    /// <summary>
    /// Physics.gravity is a struct property, so it is copied, changed and written back; only the
    /// vertical part changes.
    /// </summary>
    private static void SetGravity(float y)
    {
        Vector3 gravity = Physics.gravity;
        gravity.y = y;
        Physics.gravity = gravity;
    }

    /// <summary>
    /// Looks up "transform" by late binding, so any GameObject or Component held in an object-typed
    /// field resolves to its Transform.
    /// </summary>
    private static Transform TransformOf(object target)
    {
        return (Transform)UnityRuntimeServices.GetProperty(target, "transform");
    }

    /// <summary>
    /// Null or already destroyed targets are skipped. Otherwise the whole GameObject is destroyed,
    /// not just the stored component.
    /// </summary>
    private static void DestroyGameObject(object target)
    {
        if (RuntimeServices.ToBool(target))
        {
            Destroy(TransformOf(target).gameObject);
        }
    }

    /// <summary>
    /// Every object tagged "music_pref" must carry a MusicPlayer, since the result is used without
    /// a null check. Players already fading out are left alone.
    /// </summary>
    private static void RequestMusicFade()
    {
        foreach (GameObject music in GameObject.FindGameObjectsWithTag("music_pref"))
        {
            MusicPlayer player = (MusicPlayer)music.GetComponent(typeof(MusicPlayer));
            if (!player.isFadingOut)
            {
                player.fadeRequested = true;
            }
        }
    }

    /// <summary>
    /// Returns the bgMusic field of the LevelLoader on the named object. The object must exist,
    /// because Find's result is used directly.
    /// </summary>
    private static Object LoaderBlock(string loaderName)
    {
        LevelLoader loader = (LevelLoader)GameObject.Find(loaderName).GetComponent(typeof(LevelLoader));
        return (Object)loader.bgMusic;
    }

    /// <summary>
    /// Finds the effect component on the main camera by type name. A name with no matching
    /// component there throws when it is cast and enabled.
    /// </summary>
    private static void SetCameraEffect(string effectName, bool enabled)
    {
        ((Behaviour)Camera.main.gameObject.GetComponent(effectName)).enabled = enabled;
    }

    private static bool IsTilted(float angle)
    {
        // True when the angle is more than 10° away from every multiple of 90°. For example, 45
        // and 135 are tilted, while 5, 85, 95 and 355 count as aligned. The caller passes
        // eulerAngles.z, which lies in 0–360.
        return (angle >= 10 && angle <= 80) || (angle >= 100 && angle <= 170) || (angle >= 190 && angle <= 260) || (angle >= 280 && angle <= 350);
    }

    private static bool IsScoreAddPart(string partName)
    {
        // Child names inside the floating score display whose renderers SetHudVisible switches.
        return partName == "combo(Clone)" || partName == "combo_digit(Clone)" || partName == "excl(Clone)" || partName == "x(Clone)" || partName == "scr_add_digit(Clone)";
    }

    /// <summary>
    /// Pushes 100 themes so that ThemeList[i] belongs to level i. Levels 1 to 10 are set by hand,
    /// level 0 sets only its model and material sets, and levels above lastLevel get the default.
    /// Calling this a second time would append another 100 entries, and lookups by level would
    /// still hit the first set.
    /// </summary>
    public virtual void BuildThemes()
    {
        for (int level = 0; level < 100; level++)
        {
            ThemeSettings theme = new ThemeSettings();
            // Level 0 leaves every colour and flag at the ThemeSettings defaults.
            if (level == 0)
            {
                theme.modelSet = 1;
                theme.materialSet = 1;
            }
            if (level == 1)
            {
                theme.modelSet = 1;
                theme.materialSet = 1;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(0.603f, 0.823f, 1f, 1f);
                theme.pointsHue = new Color(0.211f, 0.65f, 1f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0.411f, 0.619f, 0.752f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = true;
            }
            if (level == 2)
            {
                theme.modelSet = 1;
                theme.materialSet = 2;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.pointsHue = new Color(1f, 0.368f, 0f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.894f, 0.811f, 1f);
                theme.comboDigitHue = new Color(1f, 0.709f, 0.486f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0.627f, 0.596f, 0.498f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = true;
            }
            if (level == 3)
            {
                theme.modelSet = 1;
                theme.materialSet = 3;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(0.603f, 0.725f, 1f, 1f);
                theme.pointsHue = new Color(0.211f, 0.454f, 1f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.comboDigitHue = new Color(1f, 0.701f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0.415f, 0.541f, 0.623f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = true;
            }
            if (level == 4)
            {
                theme.modelSet = 1;
                theme.materialSet = 4;
                theme.scoreColor = new Color(1f, 0.603f, 0.376f, 1f);
                theme.scoreHue = new Color(1f, 0.368f, 0f, 1f);
                theme.pointsColor = new Color(1f, 0.603f, 0.376f, 1f);
                theme.pointsHue = new Color(1f, 0.368f, 0f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.317f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.317f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.603f, 0.376f, 1f);
                theme.gameOverHue = new Color(1f, 0.368f, 0f, 1f);
                theme.shadowColor = new Color(0.627f, 0.596f, 0.498f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = false;
                theme.spinLanternsAboutZ = true;
            }
            if (level == 5)
            {
                theme.modelSet = 2;
                theme.materialSet = 5;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(0.603f, 0.823f, 1f, 1f);
                theme.pointsHue = new Color(0.211f, 0.65f, 1f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0.627f, 0.596f, 0.498f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = true;
            }
            if (level == 6)
            {
                theme.modelSet = 2;
                theme.materialSet = 6;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.pointsHue = new Color(1f, 0.701f, 0f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0.627f, 0.596f, 0.498f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = true;
            }
            if (level == 7)
            {
                theme.modelSet = 2;
                theme.materialSet = 7;
                theme.scoreColor = new Color(0f, 0.992f, 1f, 1f);
                theme.scoreHue = new Color(0f, 0.992f, 1f, 1f);
                theme.pointsColor = new Color(0f, 0.992f, 1f, 1f);
                theme.pointsHue = new Color(0f, 0.992f, 1f, 1f);
                theme.lightColor = new Color(1f, 1f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0f, 1f, 0.843f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = true;
            }
            if (level == 8)
            {
                theme.modelSet = 2;
                theme.materialSet = 8;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(0.603f, 0.823f, 1f, 1f);
                theme.pointsHue = new Color(0.211f, 0.65f, 1f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0.411f, 0.619f, 0.752f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = false;
                theme.spinLanternsAboutZ = true;
            }
            if (level == 9)
            {
                theme.modelSet = 1;
                theme.materialSet = 9;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(0.603f, 0.823f, 1f, 1f);
                theme.pointsHue = new Color(0.211f, 0.65f, 1f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0.411f, 0.619f, 0.752f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = false;
            }
            if (level == 10)
            {
                theme.modelSet = 3;
                theme.materialSet = 10;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(0.603f, 0.823f, 1f, 1f);
                theme.pointsHue = new Color(0.211f, 0.65f, 1f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(0.584f, 1f, 0.741f, 1f);
                theme.gameOverHue = new Color(0f, 0.356f, 1f, 1f);
                theme.shadowColor = new Color(0.411f, 0.619f, 0.752f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = true;
            }
            // With lastLevel at 10 (set in Start), this covers levels 11 to 99. If lastLevel were
            // still 0, it would overwrite every hand-made theme from level 1 up.
            if (level > lastLevel)
            {
                theme.modelSet = 1;
                theme.materialSet = 1;
                theme.scoreColor = new Color(1f, 0.862f, 0.545f, 1f);
                theme.scoreHue = new Color(1f, 0.701f, 0f, 1f);
                theme.pointsColor = new Color(0.603f, 0.823f, 1f, 1f);
                theme.pointsHue = new Color(0.211f, 0.65f, 1f, 1f);
                theme.lightColor = new Color(0.47f, 0.721f, 1f, 1f);
                theme.comboDigitColor = new Color(1f, 0.874f, 0.733f, 1f);
                theme.comboDigitHue = new Color(1f, 0.6f, 0f, 1f);
                theme.comboColor = new Color(1f, 0.533f, 0f, 1f);
                theme.comboHue = new Color(1f, 0.533f, 0f, 1f);
                theme.gameOverColor = new Color(1f, 0.764f, 0.584f, 1f);
                theme.gameOverHue = new Color(1f, 0.584f, 0f, 1f);
                theme.shadowColor = new Color(0.627f, 0.596f, 0.498f, 1f);
                theme.impactSparks = true;
                theme.spinLanternsAboutY = true;
                theme.spinLanternsAboutZ = true;
            }
            ThemeList.Push(theme);
        }
    }

    public virtual void SpawnLevelLoader()
    {
        // Builds the next level's loader name; for example, LevelIndex 3 gives "RLD4". At level 10
        // nothing is spawned, because play wraps back to level 1.
        string loaderName = "RLD" + (LevelIndex + 1);
        if (!GameObject.Find(loaderName) && LevelIndex != 10)
        {
            Object loader = Instantiate(Resources.Load("rloader"));
            loader.name = loaderName;
        }
    }

    /// <summary>
    /// Builds wild blocks from the level's mask texture, where pixel (col,row) maps to one grid
    /// cell. If the texture for this LevelIndex fails to load, nothing is spawned.
    /// </summary>
    public virtual void SpawnWildBlocks()
    {
        WildBlockPrefab = Resources.Load("WildBlocks/wild_block_pref");
        Object wildBlock2Prefab = Resources.Load("WildBlocks/wild_block2_pref");
        WildMatrix = (Texture2D)Resources.Load("WildBlocks/wb_matrix_" + LevelIndex);
        if (WildMatrix)
        {
            for (int row = 0; row < 20; row++)
            {
                for (int col = 0; col < 10; col++)
                {
                    // Column and row become world x = col−5 and y = row−10; for example, pixel
                    // (0,0) lands at (−5,−10).
                    Vector3 position = new Vector3(col - 5, row - 10, 0);
                    // Colours must match exactly: opaque black makes a first-kind wild block.
                    if (WildMatrix.GetPixel(col, row) == new Color(0f, 0f, 0f, 1f))
                    {
                        WildBlockInstance = Instantiate((Object)WildBlockPrefab, position, Quaternion.identity);
                        Blocks.Push(WildBlockInstance);
                    }
                    // Opaque red pixels make second-kind blocks, but only from the third loop on.
                    if (LoopCount > 2 && WildMatrix.GetPixel(col, row) == new Color(1f, 0f, 0f, 1f))
                    {
                        WildBlock2Instance = Instantiate(wildBlock2Prefab, position, Quaternion.identity);
                        Blocks.Push(WildBlock2Instance);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces the previous level's scene objects with those of loader "RLD"+level and restarts
    /// the per-level state. It needs the HostedSite check to pass, and it needs the loader to exist
    /// already, since Find's result is used directly.
    /// </summary>
    public virtual void StartLevel(int level)
    {
        if (IsOnHostedSite())
        {
            Options.bonusMessageShown = false;
            // Forces normal speed and marks time as restored, so a slow motion left over from the
            // last level does not start another ramp from 0.5.
            Time.timeScale = 1f;
            timeRestored = true;
            CurrentLevelRoot = (LevelLoader)GameObject.Find("RLD" + level).GetComponent(typeof(LevelLoader));
            bonusUnlockedThisLevel = false;
            DestroyGameObject(CurrentLevelObject);
            DestroyGameObject(ScoresPanel);
            DestroyGameObject(BonusOrbInstance);
            DestroyGameObject(BonusOrbInstance2);
            DestroyGameObject(BonusOrbInstance3);
            RequestMusicFade();
            // Pre-creates the loader for LevelIndex+1 using the field, not the parameter. The two
            // are equal in the shown callers.
            SpawnLevelLoader();
            // Lines and teleports come from the current loader, and these prefab fields must be
            // set before any row is cleared.
            CurrentLevelPrefab = CurrentLevelRoot.levelPrefab;
            CurrentLevelObject = Instantiate((Object)CurrentLevelPrefab);
            lineClearPrefab = CurrentLevelRoot.lineObject;
            TeleportObject = CurrentLevelRoot.teleportObject;
            ZAuraPrefab = Resources.Load("BonusBlocks/zaura_pref");
            ScoresPanel = Instantiate((Object)scoresBarPrefab);
            BonusOrbInstance = Instantiate((Object)Prefabs.shadowMask);
            BonusOrbInstance3 = Instantiate((Object)Prefabs.progressShowPrefab);
            // Wild blocks appear only from the second loop on.
            if (LoopCount > 1)
            {
                SpawnWildBlocks();
            }
            ClearedCount = 0;
            // Fades out the fade overlay from the level change, if one exists.
            if (fadeInstance)
            {
                ((TintFader)fadeInstance.GetComponent(typeof(TintFader))).isFadingOut = true;
            }
            SpawnNextLevelBlock();
            // Clears IsLevelEnded after 2 s. Until then, Update spawns no pieces and cannot
            // request another level end.
            Invoke("ClearLevelEnded", 2f);
        }
    }

    /// <summary>
    /// Sets NextLevelBlock from a level loader's bgMusic. Levels below 8 use the current loader.
    /// Levels 8, 9 and 10 reuse the bgMusic of RLD3, RLD2 and RLD6, but only if those loaders
    /// exist.
    /// </summary>
    public virtual void SpawnNextLevelBlock()
    {
        if (LevelIndex < 8 && RuntimeServices.ToBool(CurrentLevelRoot.bgMusic))
        {
            NextLevelBlock = Instantiate((Object)CurrentLevelRoot.bgMusic);
        }
        if (LevelIndex == 8 && GameObject.Find("RLD3"))
        {
            NextLevelBlock = Instantiate(LoaderBlock("RLD3"));
        }
        if (LevelIndex == 9 && GameObject.Find("RLD2"))
        {
            NextLevelBlock = Instantiate(LoaderBlock("RLD2"));
        }
        if (LevelIndex == 10 && GameObject.Find("RLD6"))
        {
            NextLevelBlock = Instantiate(LoaderBlock("RLD6"));
        }
    }

    /// <summary>
    /// Loads every resource, then starts level 1 of loop 1 and enables play. The order matters:
    /// Options must be found before ApplyGraphicsOptions, Prefabs before the prefab fields are
    /// read, and lastLevel before BuildThemes. "_scores" is created first so the later Find calls
    /// can reach it.
    /// </summary>
    public virtual void Start()
    {
        if (IsOnHostedSite())
        {
            // The clone is renamed so that GameOver and the ScoreManager lookup can find it by the
            // name "_scores".
            Object scoresObject = Instantiate(Resources.Load("scores_pref"));
            scoresObject.name = "_scores";
            LoadingBackground = (Texture2D)Resources.Load("loading_back");
            LoadingBar = (Texture2D)Resources.Load("loading_line");
            VolumeIcon = (Texture2D)Resources.Load("menu/volume_Icon_active");
            MusicIcon = (Texture2D)Resources.Load("menu/music_Icon_active");
            GoldMessagePrefab = Resources.Load("BonusBlocks/messages/message_gold_pref");
            GoldMessageTexture = (Texture2D)Resources.Load("BonusBlocks/messages/message_gold");
            AntimatterMessagePrefab = Resources.Load("BonusBlocks/messages/message_antimatter_pref");
            AntimatterMessageTexture = (Texture2D)Resources.Load("BonusBlocks/messages/message_antimatter");
            TimewarpMessagePrefab = Resources.Load("BonusBlocks/messages/message_timewarp_pref");
            TimewarpMessageTexture = (Texture2D)Resources.Load("BonusBlocks/messages/message_timewarp");
            CursedMessagePrefab = Resources.Load("BonusBlocks/messages/message_cursed_pref");
            CursedMessageTexture = (Texture2D)Resources.Load("BonusBlocks/messages/message_cursed");
            PlutoniumMessagePrefab = Resources.Load("BonusBlocks/messages/message_plutonium_pref");
            PlutoniumMessageTexture = (Texture2D)Resources.Load("BonusBlocks/messages/message_plutonium");
            MultidimensionalMessagePrefab = Resources.Load("BonusBlocks/messages/message_multidimensional_pref");
            MultidimensionalMessageTexture = (Texture2D)Resources.Load("BonusBlocks/messages/message_multidimensional");
            Options = (GameOptions)GameObject.Find("_options").GetComponent(typeof(GameOptions));
            ApplyGraphicsOptions();
            Prefabs = (AssetBundleLoader)GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader));
            GoldAuraMaterial = (Material)Resources.Load("BonusBlocks/aura_mat_gold");
            AntimatterAuraMaterial = (Material)Resources.Load("BonusBlocks/aura_mat_antimatter");
            PlutoniumAuraMaterial = (Material)Resources.Load("BonusBlocks/aura_mat_plutonium");
            CursedAuraMaterial = (Material)Resources.Load("BonusBlocks/aura_mat_cursed");
            TimewarpAuraMaterial = (Material)Resources.Load("BonusBlocks/aura_mat_timewarp");
            MultidimensionalAuraMaterial = (Material)Resources.Load("BonusBlocks/aura_mat_multidimensional");
            WarpZonePrefab = Resources.Load("BonusBlocks/warpzone_pref");
            GoldSound = (AudioClip)Resources.Load("BonusBlocks/sounds/bonus_gold");
            AntimatterSound = (AudioClip)Resources.Load("BonusBlocks/sounds/bonus_antimatter");
            AntimatterSoundPrefab = Resources.Load("BonusBlocks/sounds/antimatter_snd_pref");
            TimewarpSound = (AudioClip)Resources.Load("BonusBlocks/sounds/bonus_timewarp");
            CurseSoundPrefab = Resources.Load("BonusBlocks/sounds/curse_snd_pref");
            CurseSound = (AudioClip)Resources.Load("BonusBlocks/sounds/bonus_curse");
            PlutoniumSound = (AudioClip)Resources.Load("BonusBlocks/sounds/bonus_plutonium");
            PlutoniumAlarm = (AudioClip)Resources.Load("BonusBlocks/sounds/plutonium_alarm");
            PlutoniumNuclearSound = (AudioClip)Resources.Load("BonusBlocks/sounds/plutonium_nucliar");
            PlutoniumBrightPrefab = Resources.Load("BonusBlocks/sounds/plutonium_bright_pref");
            MultidimensionalSound = (AudioClip)Resources.Load("BonusBlocks/sounds/bonus_multidimensional");
            MultidimensionalSoundPrefab = Resources.Load("BonusBlocks/sounds/multidimensional_snd_pref");
            MultidimensionalBombPrefab = Resources.Load("BonusBlocks/multidimensional_bomb_pref");
            AntimatterAuraAnimation = (AnimationClip)Resources.Load("BonusBlocks/antimatter_aura_anim");
            AntimatterMaterialAnimation = (AnimationClip)Resources.Load("BonusBlocks/bonus_antimatter_mat_anim");
            AntimatterSplashPrefab = Resources.Load("BonusBlocks/antimatter_splash_pref");
            PausePrefab = Prefabs.pauseMenu;
            scoresBarPrefab = Prefabs.scoresBarPrefab;
            TrackPositions = true;
            Screen.showCursor = false;
            fadePrefab = Prefabs.screenFade;
            fadeInstance = (GameObject)Instantiate((Object)fadePrefab);
            // Sets the new fade's elapsed time to 1 and starts its fade out.
            if (fadeInstance)
            {
                ((TintFader)fadeInstance.GetComponent(typeof(TintFader))).elapsed = 1f;
            }
            if (fadeInstance)
            {
                ((TintFader)fadeInstance.GetComponent(typeof(TintFader))).isFadingOut = true;
            }
            // Baseline gravity of −10 for level 1; later levels get stronger gravity when the
            // previous level ends.
            SetGravity(-10);
            lastLevel = 10;
            // Matches AdvanceLevel's formula 16 + 2 × level for level 1: 18 rows.
            RemainingBlocks = 18;
            BuildThemes();
            LevelIndex = 1;
            LoopCount = 1;
            StartLevel(LevelIndex);
            IsPlaying = true;
            scoreManager = (ScoreManager)GameObject.Find("_scores").GetComponent(typeof(ScoreManager));
            piecePrefab = Prefabs.detailPrefab;
            for (int i = 0; i < 3; i++)
            {
                // Random.Range with int arguments excludes the maximum, so each seed is 1–7.
                NextPieces.Push(Mathf.Round(Random.Range(1, 8)));
            }
            queuePrefab = Prefabs.showQueue;
            Instantiate((Object)queuePrefab);
            // The grids are created after StartLevel but before play can scan them, because Update
            // only reaches ClearCompletedRows after Start finishes.
            CreateBlockGrid();
            CreateColorGrid();
            SpawnReady = true;
            CanSpawn = true;
            k_connect = (KongregateAPI_script)GameObject.Find("_scores").GetComponent(typeof(KongregateAPI_script));
        }
    }

    /// <summary>
    /// Fills each of the 20 rows with 10 null cells, then places one trigger instance per cell, 200
    /// in all.
    /// </summary>
    public virtual void CreateBlockGrid()
    {
        for (int row = 0; row < 20; row++)
        {
            BlockGrid[row] = new Array(new object[10]);
        }
        triggerPrefab = Prefabs.triggerPrefab;
        for (int row = 0; row < 20; row++)
        {
            for (int col = 0; col < 10; col++)
            {
                // Cell centres: row 0 sits at y 9.5 and row 19 at y −9.5; column 0 sits at x −4.5
                // and column 9 at x 4.5.
                Instantiate((Object)triggerPrefab, new Vector3(col - 4.5f, 9.5f - row, 0f), Quaternion.identity);
            }
        }
    }

    public virtual void CreateColorGrid()
    {
        for (int row = 0; row < 20; row++)
        {
            ColorGrid[row] = new Array(new object[10]);
        }
    }

    /// <summary>
    /// Resets all 200 colour cells to 0 before each row scan in Update.
    /// </summary>
    public virtual void ClearColorGrid()
    {
        for (int row = 0; row < 20; row++)
        {
            for (int col = 0; col < 10; col++)
            {
                ColorGrid[row][col] = 0;
            }
        }
    }

    /// <summary>
    /// Every bonus kind is paired with a PlaneSpawner on the same piece.
    /// </summary>
    private void AttachBonus<T>() where T : Component
    {
        CurrentBlock.AddComponent<T>();
        CurrentBlock.AddComponent<PlaneSpawner>();
    }

    /// <summary>
    /// Spawns the next piece, then gives it at most one bonus: a queued bonus first, otherwise a
    /// 30% chance of a random unlocked kind. Update starts it only after setting CanSpawn to false,
    /// so one spawn runs at a time.
    /// </summary>
    public virtual IEnumerator SpawnBlockCoroutine()
    {
        // Sets "steered" to false on each existing block's "control" component, found by name
        // through late binding; blocks without one are skipped.
        foreach (object block in Blocks)
        {
            object piece = RuntimeServices.Invoke(block, "GetComponent", new object[] { "control" });
            if (RuntimeServices.ToBool(piece))
            {
                RuntimeServices.SetProperty(piece, "steered", false);
            }
        }
        // New pieces appear at (0, 16), above the top trigger row at y 9.5.
        CurrentBlock = (GameObject)Instantiate((Object)piecePrefab, new Vector3(0f, 16f, 0f), Quaternion.identity);
        NextPieces.Push(Mathf.Round(Random.Range(1, 8)));
        CurrentBlock.AddComponent<LevelBuilder>();
        ((BrickBehaviour)CurrentBlock.GetComponent(typeof(BrickBehaviour))).pendingRelease = true;
        Blocks.Push(CurrentBlock);
        // Waits one short tick before marking the spawner ready and adding a bonus.
        yield return new WaitForSeconds(0.01f);
        SpawnReady = true;
        // Each check below runs only while no bonus has been added yet, so the queue priority is
        // gold, antimatter, timewarp, cursed, plutonium, multidimensional.
        bool bonusAdded = false;
        if (goldQueued && !bonusAdded)
        {
            AttachBonus<GoldBonusBlock>();
            bonusAdded = true;
            goldQueued = false;
        }
        if (antimatterQueued && !bonusAdded)
        {
            AttachBonus<AntimatterBrick>();
            bonusAdded = true;
            antimatterQueued = false;
        }
        if (timewarpQueued && !bonusAdded)
        {
            AttachBonus<TimewarpBonusBlock>();
            bonusAdded = true;
            timewarpQueued = false;
        }
        if (cursedQueued && !bonusAdded)
        {
            AttachBonus<CursedBonus>();
            bonusAdded = true;
            cursedQueued = false;
        }
        if (plutoniumQueued && !bonusAdded)
        {
            AttachBonus<BrickBonusBlock>();
            bonusAdded = true;
            plutoniumQueued = false;
        }
        if (multidimensionalQueued && !bonusAdded)
        {
            AttachBonus<MultidimensionalBonus>();
            bonusAdded = true;
            multidimensionalQueued = false;
        }
        if (!bonusAdded)
        {
            // Integer range 0–9, so only 7, 8 or 9 pass: a 3 in 10 chance.
            int roll = (int)Mathf.Round(Random.Range(0, 10));
            if (roll > 6)
            {
                // 0–59 split into six bands of ten. A band whose kind is still locked gives no
                // bonus; there is no reroll.
                int kind = (int)Mathf.Round(Random.Range(0, 60));
                if (kind < 10 && goldUnlocked)
                {
                    AttachBonus<GoldBonusBlock>();
                }
                if (kind >= 10 && kind < 20 && antimatterUnlocked)
                {
                    AttachBonus<AntimatterBrick>();
                }
                if (kind >= 20 && kind < 30 && plutoniumUnlocked)
                {
                    AttachBonus<BrickBonusBlock>();
                }
                if (kind >= 30 && kind < 40 && cursedUnlocked)
                {
                    AttachBonus<CursedBonus>();
                }
                if (kind >= 40 && kind < 50 && timewarpUnlocked)
                {
                    AttachBonus<TimewarpBonusBlock>();
                }
                if (kind >= 50 && multidimensionalUnlocked)
                {
                    AttachBonus<MultidimensionalBonus>();
                }
            }
        }
    }

    /// <summary>
    /// After level 10, play wraps to level 1 of the next loop and gravity resets to −10. Every
    /// block is destroyed before StartLevel rebuilds the scene.
    /// </summary>
    public virtual void AdvanceLevel()
    {
        if (LevelIndex == 10)
        {
            LevelIndex = 1;
            LoopCount++;
            SetGravity(-10);
        }
        else
        {
            LevelIndex++;
        }
        // The level quota grows by 2 per level; for example, level 1 needs 18 rows and level 10
        // needs 36.
        RemainingBlocks = 16 + LevelIndex * 2;
        // This loop also destroys the wild blocks, since they are in Blocks too.
        foreach (object block in Blocks)
        {
            Destroy(TransformOf(block).gameObject);
        }
        Blocks.Clear();
        SpawnReady = true;
        StartLevel(LevelIndex);
    }

    /// <summary>
    /// Invoked from StartLevel so that spawning and level ending stay blocked for the first 2 s of
    /// a level.
    /// </summary>
    public virtual void ClearLevelEnded()
    {
        IsLevelEnded = false;
    }

    /// <summary>
    /// Leaves HighestBlock as the released block with the largest y, or null when no block has been
    /// released.
    /// </summary>
    public virtual void FindHighestBrick()
    {
        HighestBlock = null;
        foreach (object block in Blocks)
        {
            BrickBehaviour brick = (BrickBehaviour)TransformOf(block).GetComponent(typeof(BrickBehaviour));
            if (!brick.pendingRelease)
            {
                if (!RuntimeServices.ToBool(HighestBlock))
                {
                    HighestBlock = block;
                }
                if (TransformOf(block).position.y > TransformOf(HighestBlock).position.y)
                {
                    HighestBlock = block;
                }
            }
        }
    }

    /// <summary>
    /// Finds the lowest top among moving pieces and wakes any other piece hanging more than 0.8
    /// above it. Each piece is measured by its "brick" children.
    /// </summary>
    public virtual void TrackBrickPositions()
    {
        Transform lowestTop = null;
        foreach (object block in Blocks)
        {
            Rigidbody body = TransformOf(block).rigidbody;
            if (body && !body.isKinematic)
            {
                Transform topBrick = null;
                foreach (Transform child in TransformOf(block))
                {
                    if (child.name == "brick")
                    {
                        if (!topBrick)
                        {
                            topBrick = child;
                        }
                        if (child.position.y > topBrick.position.y)
                        {
                            topBrick = child;
                        }
                    }
                }
                // The first moving block sets the baseline even when it has no brick children. A
                // null baseline is replaced by the next moving block.
                if (!lowestTop)
                {
                    lowestTop = topBrick;
                }
                if (topBrick && topBrick.position.y < lowestTop.position.y)
                {
                    lowestTop = topBrick;
                }
            }
        }
        // Example: with the lowest top at y −3, a piece whose lowest brick is at −2.1 is above
        // −2.2 and is woken. A piece at −2.3 stays as it is.
        foreach (object block in Blocks)
        {
            if (lowestTop && TransformOf(block).gameObject != lowestTop.parent.gameObject)
            {
                Transform bottomBrick = null;
                foreach (Transform child in TransformOf(block))
                {
                    if (child.name == "brick")
                    {
                        if (!bottomBrick)
                        {
                            bottomBrick = child;
                        }
                        if (child.position.y < bottomBrick.position.y)
                        {
                            bottomBrick = child;
                        }
                    }
                }
                if (bottomBrick && bottomBrick.position.y > lowestTop.position.y + 0.8f)
                {
                    BrickBehaviour brick = (BrickBehaviour)TransformOf(block).GetComponent(typeof(BrickBehaviour));
                    // Restarts the piece's settling: a 1 s timer, unsettled, with physics driving
                    // it again.
                    brick.settleTimer = 1;
                    brick.isSettled = false;
                    if (TransformOf(block).rigidbody)
                    {
                        TransformOf(block).rigidbody.isKinematic = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds to any slow motion still running, up to 5 s. For example, 3 s remaining plus 4 gives 7,
    /// capped to 5.
    /// </summary>
    public virtual void TriggerSlowMotion(float duration)
    {
        timeRestored = false;
        slowMotionActive = true;
        if (SlowMotionTime > 0)
        {
            SlowMotionTime += duration;
        }
        else
        {
            SlowMotionTime = duration;
        }
        if (SlowMotionTime > 5)
        {
            SlowMotionTime = 5;
        }
        // Sets the warning for 10 s of scaled time. While it lasts, Update skips scoring and
        // level-end checks.
        WarningTimer = 10f;
        IsWarning = true;
        // Time passes at half speed. Because Update counts SlowMotionTime with scaled deltaTime, 5
        // s of slow motion take about 10 real seconds.
        Time.timeScale = 0.5f;
    }

    /// <summary>
    /// Ramps timeScale from 0.5 back to 1. It stops early if a new slow motion clears timeRestored.
    /// </summary>
    public virtual IEnumerator RestoreTimeScale()
    {
        float progress = 0;
        // At this rate progress reaches 1 after 1.2 s of game time.
        float speed = 0.8333333f;
        while (progress < 1f && timeRestored)
        {
            progress += Time.deltaTime * speed;
            // Skipped while the pause overlay holds time at 0, so the ramp does not undo a pause.
            // At time 0 deltaTime is also 0, so progress waits.
            if (Time.timeScale > 0)
            {
                Time.timeScale = Mathf.Lerp(0.5f, 1f, progress);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Runs all per-frame timers and the scoring and level-end step, then spawning, scanning, pause
    /// and menu input, cursor hiding and the plutonium blast. All timers use scaled time, so they
    /// freeze while the pause overlay sets timeScale to 0.
    /// </summary>
    public virtual void Update()
    {
        SlowMotionTime -= Time.deltaTime;
        if (SlowMotionTime <= 0)
        {
            slowMotionActive = false;
        }
        // Starts at most one restore ramp after slow motion ends; timeRestored stays set until the
        // next TriggerSlowMotion.
        if (!slowMotionActive && !timeRestored)
        {
            timeRestored = true;
            StartCoroutine(RestoreTimeScale());
        }
        brightTimer -= Time.deltaTime;
        if (brightTimer <= 0)
        {
            isBright = false;
        }
        WarningTimer -= Time.deltaTime;
        if (WarningTimer <= 0)
        {
            IsWarning = false;
        }
        ExplodeTimer -= Time.deltaTime;
        if (ExplodeTimer <= 0)
        {
            IsExploding = false;
        }
        FlashTimer -= Time.deltaTime;
        if (FlashTimer <= 0)
        {
            IsFlashing = false;
        }
        PauseCooldown -= Time.deltaTime;
        if (PauseCooldown <= 0)
        {
            IsPaused = false;
        }
        ShakeTimer -= Time.deltaTime;
        if (ShakeTimer <= 0)
        {
            IsShaking = false;
        }
        // IsLevelEnded stops this from firing again during the 2 s after a level starts.
        if (RemainingBlocks <= 0 && !IsLevelEnded)
        {
            ShouldEndLevel = true;
        }
        // The settle step runs every frame once the timer is at or below zero, unless a
        // slow-motion warning is active.
        settleTimer -= Time.deltaTime;
        if (settleTimer <= 0 && !IsWarning)
        {
            if (scorePending)
            {
                scoreManager.AddHitScore(NewBlockCount);
                UnlockBonuses(NewBlockCount);
                scorePending = false;
            }
            NewBlockCount = 0;
            // A level that cannot advance yet keeps ShouldEndLevel set and IsLevelEnded true. It
            // is retried every frame, and OnGUI shows the download bar meanwhile.
            if (ShouldEndLevel)
            {
                IsLevelEnded = true;
                // Both the next level and its music must be downloaded, or all 10 of each.
                if ((Options.levelsDownloaded >= LevelIndex + 1 && Options.musicDownloaded >= LevelIndex + 1) || (Options.levelsDownloaded >= 10 && Options.musicDownloaded >= 10))
                {
                    ShouldEndLevel = false;
                    fadeInstance = (GameObject)Instantiate((Object)fadePrefab);
                    // Gravity for the next level grows by 3 per level; for example, ending level 3
                    // gives −19. It is reset to −10 only when play wraps to level 1.
                    SetGravity(-10 - 3 * LevelIndex);
                    Invoke("AdvanceLevel", 1.1f);
                }
            }
        }
        if (IsPlaying)
        {
            // CanSpawn is cleared here and set again by AllowSpawn, so one spawn is in flight at a
            // time.
            if (CanSpawn && RemainingBlocks > 0 && !IsLevelEnded)
            {
                CanSpawn = false;
                StartCoroutine(SpawnBlockCoroutine());
            }
            if (Time.time > nextCheckTime)
            {
                nextCheckTime = Time.time + checkInterval;
                if (TrackPositions)
                {
                    TrackBrickPositions();
                }
                ClearColorGrid();
                ClearCompletedRows();
                FindHighestBrick();
            }
            if (RespawnScheduled)
            {
                // Delay = 1 + (11 − level) × 0.25 − (loop − 1) × 0.5. For example, level 1 of loop
                // 1 waits 3.5 s, and level 10 of loop 3 waits 0.25 s.
                Invoke("AllowSpawn", 1 + (11 - LevelIndex) * 0.25f - (LoopCount - 1) * 0.5f);
                RespawnScheduled = false;
            }
        }
        if (IsPlaying)
        {
            // Holding a pause key opens the overlay. IsPaused then blocks repeats until
            // PauseCooldown runs out.
            bool pauseHeld = Input.GetKey("escape") || Input.GetKey("pause") || Input.GetKey("p");
            if (pauseHeld && !IsPaused && !IsPauseOverlayShown)
            {
                PauseKeyReleased = false;
                IsPaused = true;
                PauseCooldown = 0.25f;
                ShowPauseOverlay();
            }
            // A pause key must be released after opening the overlay before another press can
            // close it.
            if (Input.GetKeyUp("escape") || Input.GetKeyUp("pause") || Input.GetKeyUp("p"))
            {
                PauseKeyReleased = true;
            }
            // Closing does not check IsPaused, since PauseCooldown cannot run down while time is
            // stopped.
            if ((Input.GetKey("escape") || Input.GetKey("pause") || Input.GetKey("p")) && IsPauseOverlayShown && PauseKeyReleased)
            {
                IsPaused = true;
                PauseCooldown = 0.25f;
                HidePauseOverlay();
            }
        }
        if (!IsPlaying)
        {
            // After GameOver, any of these keys or the left mouse button loads the "menu" scene,
            // debounced by IsPaused.
            if ((Input.GetKey("space") || Input.GetKey("enter") || Input.GetKey("escape") || Input.GetKey("return") || Input.GetMouseButton(0)) && !IsPaused)
            {
                IsPaused = true;
                PauseCooldown = 0.25f;
                Application.LoadLevel("menu");
            }
        }
        // The cursor shows while the mouse moves and hides 2.5 s of scaled time after it stops.
        cursorTimer -= Time.deltaTime;
        if (cursorTimer <= 0)
        {
            cursorVisible = false;
        }
        if (Input.mousePosition.x != lastMouseX || Input.mousePosition.y != lastMouseY)
        {
            Screen.showCursor = true;
            cursorTimer = 2.5f;
            cursorVisible = true;
        }
        if (!cursorVisible)
        {
            Screen.showCursor = false;
        }
        lastMouseX = (int)Input.mousePosition.x;
        lastMouseY = (int)Input.mousePosition.y;
        // At two plutonium hits, the nuclear sound and the bright effect start once, and the blast
        // follows when the 1 s bright timer ends.
        if (PlutoniumCount >= 2 && !plutoniumTriggered)
        {
            audio.PlayOneShot(PlutoniumNuclearSound);
            audio.volume = Options.scaledVolume;
            audio.mute = Options.muted;
            Instantiate((Object)PlutoniumBrightPrefab);
            brightTimer = 1f;
            isBright = true;
            plutoniumTriggered = true;
        }
        // Removes every block not tagged "wild" and rebuilds Blocks from the wild ones. It also
        // resets the plutonium and cleared counters.
        if (plutoniumTriggered && !isBright)
        {
            foreach (object block in Blocks)
            {
                GameObject blockObject = TransformOf(block).gameObject;
                if (blockObject.tag != "wild")
                {
                    Destroy(blockObject);
                }
            }
            Blocks.Clear();
            Blocks = new Array(GameObject.FindGameObjectsWithTag("wild"));
            plutoniumTriggered = false;
            PlutoniumCount = 0;
            ClearedCount = 0;
            audio.PlayOneShot(PlutoniumSound);
            audio.volume = Options.scaledVolume;
            audio.mute = Options.muted;
        }
    }

    /// <summary>
    /// Maps the antiAliasing option to a quality level. Only 0, 2, 4 and 6 are mapped, and any
    /// other value leaves the current level unchanged. It then syncs the camera effects and the two
    /// sound icons with Options.
    /// </summary>
    public virtual void ApplyGraphicsOptions()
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
        SetCameraEffect("SSAOEffect", Options.ambientOcclusion);
        SetCameraEffect("GlowEffect", Options.glow);
        GameObject volumeIcon = GameObject.Find("ico_Volume");
        GameObject musicIcon = GameObject.Find("ico_Music");
        if (volumeIcon)
        {
            ((SoundToggle)volumeIcon.GetComponent(typeof(SoundToggle))).soundOn = !Options.muted;
        }
        if (musicIcon)
        {
            ((SoundToggle)musicIcon.GetComponent(typeof(SoundToggle))).soundOn = !Options.musicMuted;
        }
    }

    /// <summary>
    /// Shows or hides the HUD renderers: the score panel's top row, the parts of the floating score
    /// display, the progress display and every "aura" tagged object. Each of these is expected to
    /// have a renderer.
    /// </summary>
    private void SetHudVisible(bool visible)
    {
        if (RuntimeServices.ToBool(ScoresPanel))
        {
            foreach (Transform child in TransformOf(ScoresPanel))
            {
                if (child.name == "scores_show_ontop")
                {
                    foreach (Transform item in child)
                    {
                        item.renderer.enabled = visible;
                    }
                }
            }
        }
        GameObject scoresAdd = GameObject.Find("scores_add(Clone)");
        if (scoresAdd)
        {
            foreach (Transform item in scoresAdd.transform)
            {
                if (IsScoreAddPart(item.name))
                {
                    item.renderer.enabled = visible;
                }
            }
        }
        GameObject progress = GameObject.Find("progress_show_pref(Clone)");
        if (progress)
        {
            foreach (Transform item in progress.transform)
            {
                item.renderer.enabled = visible;
            }
        }
        foreach (GameObject aura in GameObject.FindGameObjectsWithTag("aura"))
        {
            aura.renderer.enabled = visible;
        }
    }

    /// <summary>
    /// Hides the HUD, stops time, blurs the camera and shows the pause menu. HidePauseOverlay
    /// reverses each step.
    /// </summary>
    public virtual void ShowPauseOverlay()
    {
        SetHudVisible(false);
        Time.timeScale = 0f;
        IsPauseOverlayShown = true;
        SetCameraEffect("BlurEffect", true);
        OverlayInstance = Instantiate((Object)PausePrefab);
    }

    public virtual void HidePauseOverlay()
    {
        // Reads Options again before resuming, so quality, effects and icons match the current
        // option values.
        ApplyGraphicsOptions();
        SetHudVisible(true);
        Time.timeScale = 1f;
        IsPauseOverlayShown = false;
        SetCameraEffect("BlurEffect", false);
        Destroy(TransformOf(OverlayInstance).gameObject);
        Screen.showCursor = false;
    }

    /// <summary>
    /// Called through Invoke from Update's respawn scheduling.
    /// </summary>
    public virtual void AllowSpawn()
    {
        CanSpawn = true;
    }

    /// <summary>
    /// Checks all 20 grid rows: a row clears when all 10 cells hold distinct, axis-aligned objects
    /// at nearly the same height. A cursed piece anywhere blocks clearing and instead removes one
    /// cursed brick. The grid is zeroed at the end.
    /// </summary>
    public virtual void ClearCompletedRows()
    {
        // Only the first row cleared in a pass plays its sound at full volume.
        rowSoundPlayed = false;
        for (int row = 0; row < 20; row++)
        {
            bool complete = true;
            for (int col = 0; col < 10; col++)
            {
                object cell = BlockGrid[row][col];
                if (!RuntimeServices.ToBool(cell))
                {
                    complete = false;
                }
                else if (IsTilted(TransformOf(cell).eulerAngles.z))
                {
                    // Pieces rotated away from a right angle cannot complete a row.
                    complete = false;
                }
            }
            if (complete)
            {
                rowCounter = 0;
                for (int col = 0; col < 10; col++)
                {
                    if (complete)
                    {
                        // Every cell must lie within 0.2 of the first cell's height; for example,
                        // 2.0 and 2.15 pass, 2.0 and 2.3 fail.
                        float cellHeight = TransformOf(BlockGrid[row][col]).position.y;
                        if (rowCounter == 0)
                        {
                            rowHeight = cellHeight;
                        }
                        else if (Mathf.Abs(cellHeight - rowHeight) > 0.2f)
                        {
                            complete = false;
                        }
                        rowCounter++;
                    }
                }
            }
            if (complete)
            {
                // Counts equal pairs across all 10×10 pairs. Ten distinct objects give exactly 10
                // (each with itself), and one object filling two cells gives 12, which fails.
                int matches = 0;
                for (int col = 0; col < 10; col++)
                {
                    for (int other = 0; other < 10; other++)
                    {
                        if (RuntimeServices.EqualityOperator(BlockGrid[row][col], BlockGrid[row][other]))
                        {
                            matches++;
                        }
                    }
                }
                if (matches > 10)
                {
                    complete = false;
                }
            }
            // Checked only for complete rows; a single cursed block anywhere in Blocks prevents
            // any row from clearing.
            bool cursedPresent = false;
            if (complete)
            {
                foreach (object block in Blocks)
                {
                    if (TransformOf(block).GetComponent(typeof(CursedBonus)))
                    {
                        cursedPresent = true;
                    }
                }
            }
            if (!cursedPresent)
            {
                if (complete)
                {
                    for (int col = 0; col < 10; col++)
                    {
                        // Sets "IsLocked" to 1 through late binding on each cell's FallingPiece
                        // component.
                        RuntimeServices.SetProperty(TransformOf(BlockGrid[row][col]).GetComponent(typeof(FallingPiece)), "IsLocked", 1);
                    }
                    // The effect's y is row − 9.5; for example, row 0 puts it at −9.5.
                    Object effect = Instantiate((Object)lineClearPrefab, new Vector3(0f, row - 9.5f, 0f), Quaternion.identity);
                    AudioSource effectAudio = TransformOf(effect).audio;
                    effectAudio.volume = Options.scaledVolume;
                    if (rowSoundPlayed)
                    {
                        effectAudio.volume = 0;
                    }
                    rowSoundPlayed = true;
                }
                if (complete)
                {
                    // Each clear restarts the 2 s settle window, so quick clears add up in
                    // NewBlockCount before scoring.
                    settleTimer = 2;
                    NewBlockCount++;
                    scorePending = true;
                    if (RemainingBlocks > 0)
                    {
                        RemainingBlocks--;
                    }
                }
            }
            else if (complete)
            {
                // While IsExploding lasts (5 s), further complete rows do nothing. Otherwise the
                // first block found with CursedBonus loses one brick.
                if (cursedPresent && !IsExploding)
                {
                    bool removed = false;
                    foreach (object block in Blocks)
                    {
                        CursedBonus cursed = (CursedBonus)TransformOf(block).GetComponent(typeof(CursedBonus));
                        if (!removed && cursed)
                        {
                            removed = true;
                            cursed.RemoveFirstBrick();
                            ExplodeTimer = 5f;
                            IsExploding = true;
                        }
                    }
                }
            }
        }
        // Empties every cell so the next scan sees only entries written after this pass.
        for (int row = 0; row < 20; row++)
        {
            for (int col = 0; col < 10; col++)
            {
                BlockGrid[row][col] = 0;
            }
        }
    }

    /// <summary>
    /// Scales the GUI from an 800 px design height around the screen centre, then draws the
    /// download bar while a level end waits for content.
    /// </summary>
    public virtual void OnGUI()
    {
        ScreenHeight = Screen.height;
        // For example, a 600 px high screen gives a factor of 0.75.
        GuiScaleFactor = ScreenHeight / 800;
        // This offset keeps the screen centre fixed under scaling; for example, 1024×600 at 0.75
        // gives (128, 75).
        GuiOffset = new Vector3(Screen.width / 2 - Screen.width / 2 * GuiScaleFactor, Screen.height / 2 - Screen.height / 2 * GuiScaleFactor, 0f);
        GuiRotation = Quaternion.Euler(0f, 0f, 0f);
        GuiScale = new Vector3(GuiScaleFactor, GuiScaleFactor, 1f);
        GUI.matrix = Matrix4x4.TRS(GuiOffset, GuiRotation, GuiScale);
        float barWidth = 0;
        // Shown only while the current level cannot advance for lack of a downloaded next level,
        // and not under the pause menu.
        if (ShouldEndLevel && !IsPauseOverlayShown && Options.levelsDownloaded <= LevelIndex)
        {
            ProgressSize = new Vector2(172f, 96f);
            ProgressPosition = new Vector2(Screen.width / 2 - ProgressSize.x / 2, Screen.height / 2 - ProgressSize.y / 2 - 50);
            if (Options)
            {
                // The bar fills up to 138 units; for example, progress 0.5 gives 69.
                barWidth = 138 * Mathf.Clamp01(Options.downloadProgress);
            }
            GUI.DrawTexture(new Rect(ProgressPosition.x, ProgressPosition.y, ProgressSize.x, ProgressSize.y), LoadingBackground);
            GUI.DrawTexture(new Rect(ProgressPosition.x + 21, ProgressPosition.y, barWidth, ProgressSize.y), LoadingBar, ScaleMode.StretchToFill);
        }
        ButtonStyle.hover.background = null;
        ButtonStyle.normal.background = null;
    }

    /// <summary>
    /// Ends play and fades the music. The first call also places the game-over popup tinted with
    /// the level's theme, rounds the total score up and reports scores of 5000 or more to the page.
    /// </summary>
    public virtual void GameOver()
    {
        RequestMusicFade();
        IsPlaying = false;
        // ScorePopup doubles as a guard, so repeated calls do not create another popup or
        // resubmit.
        if (!RuntimeServices.ToBool(ScorePopup))
        {
            ScorePopup = Instantiate((Object)Prefabs.oneMoreTime);
            Transform popup = TransformOf(ScorePopup);
            Vector3 position = popup.position;
            position.y = 1;
            popup.position = position;
            position = popup.position;
            position.x = 0.25f;
            popup.position = position;
            // Indexes the theme by LevelIndex (1–10), which relies on BuildThemes having filled
            // ThemeList.
            ThemeSettings theme = (ThemeSettings)ThemeList[LevelIndex];
            popup.renderer.material.SetColor("_Color", theme.gameOverColor);
            popup.renderer.material.SetColor("_LightMap_Hue", theme.gameOverHue);
            Component scores = GameObject.Find("_scores").GetComponent(typeof(ScoreManager));
            int score = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(scores, "totalScore"));
            // Rounds up to the next hundred; for example, 1234 becomes 1300.
            if (score >= 1000)
            {
                score = (int)(Mathf.Ceil(score * 0.01f) * 100);
            }
            // Large scores are then rounded up to the next thousand; for example, 1,234,567
            // becomes 1,234,600 and then 1,235,000.
            if (score >= 1000000)
            {
                score = (int)(Mathf.Ceil(score * 0.001f) * 1000);
            }
            RuntimeServices.SetProperty(scores, "totalScore", score);
            // Calls the page's JavaScript score function through ExternalCall with the rounded
            // score.
            if (score >= 5000)
            {
                Application.ExternalCall("kongregate.stats.submit", "HighScore", score);
            }
        }
    }

    /// <summary>
    /// Unlocks at most one new bonus kind per level, checking from the highest row threshold down.
    /// For example, a first scoring of 5 rows unlocks and queues timewarp, and gold and antimatter
    /// must wait for a later level.
    /// </summary>
    public virtual void UnlockBonuses(int clearedRows)
    {
        if (clearedRows >= 8 && !multidimensionalUnlocked && !bonusUnlockedThisLevel)
        {
            bonusUnlockedThisLevel = true;
            multidimensionalUnlocked = true;
            multidimensionalQueued = true;
            Instantiate((Object)MultidimensionalMessagePrefab);
        }
        if (clearedRows >= 7 && !plutoniumUnlocked && !bonusUnlockedThisLevel)
        {
            bonusUnlockedThisLevel = true;
            plutoniumUnlocked = true;
            plutoniumQueued = true;
            Instantiate((Object)PlutoniumMessagePrefab);
        }
        // Cursed also needs level 4 or later, or any level after the first loop.
        if (clearedRows >= 6 && !cursedUnlocked && !bonusUnlockedThisLevel && (LevelIndex >= 4 || LoopCount > 1))
        {
            bonusUnlockedThisLevel = true;
            cursedUnlocked = true;
            cursedQueued = true;
            Instantiate((Object)CursedMessagePrefab);
        }
        if (clearedRows >= 5 && !timewarpUnlocked && !bonusUnlockedThisLevel)
        {
            bonusUnlockedThisLevel = true;
            timewarpUnlocked = true;
            timewarpQueued = true;
            Instantiate((Object)TimewarpMessagePrefab);
        }
        if (clearedRows >= 4 && !antimatterUnlocked && !bonusUnlockedThisLevel)
        {
            bonusUnlockedThisLevel = true;
            antimatterUnlocked = true;
            antimatterQueued = true;
            Instantiate((Object)AntimatterMessagePrefab);
        }
        if (clearedRows >= 3 && !goldUnlocked && !bonusUnlockedThisLevel)
        {
            bonusUnlockedThisLevel = true;
            goldUnlocked = true;
            goldQueued = true;
            Instantiate((Object)GoldMessagePrefab);
        }
    }
}
