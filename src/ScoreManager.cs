/*
 * Keeps a running score that survives scene loads. AddHitScore turns a hit count into rounded
 * points, applies any pending gold bonus and starts two timers. Update counts those timers down
 * each frame: it spawns the score popup prefab once while its timer is positive and hides the
 * bonus label when its timer ends. OnGUI draws the "+N% gold bonus" label in a scaled GUI space.
 * Start must run first, because it finds the scene objects that the other methods read.
 */
using UnityEngine;

[System.Serializable]
public class ScoreManager : MonoBehaviour
{
    private GameController gameController;

    public GameOptions options;

    public int totalScore;

    public int comboCount;

    public int lastPoints;

    private object scoresAddPrefab;

    private GUIStyle labelStyle = new GUIStyle();

    private GUIStyle titleStyle = new GUIStyle();

    private GUIStyle smallStyle = new GUIStyle();

    public AssetBundleLoader spawner;

    private float scoresAddTimer;

    private bool spawnScoresAdd;

    private object scoresAddInstance;

    private float bonusTimer;

    private bool showBonus;

    /// <summary>
    /// Bonus steps set from outside, each worth 25 percent; AddHitScore uses them and then clears
    /// them to zero.
    /// </summary>
    public int pendingBonus;

    public bool isEnabled;

    public Vector3 guiOffset;

    public Quaternion guiRotation;

    public Vector3 guiScale;

    public float guiScaleFactor;

    public float screenHeight;

    public GUIStyle bonusStyle = new GUIStyle();

    private int shownBonus;

    /// <summary>
    /// Either 0 or 1; a 1 moves the bonus label 48 units down.
    /// </summary>
    private int bonusRow;

    public virtual void  Start()
    {
        // Each lookup below expects an object with that exact name to exist in the loaded scene.
        this.gameObject.tag = "scor_pref";
        spawner = (AssetBundleLoader)UnityEngine.GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader));
        gameController = (GameController)UnityEngine.GameObject.Find("_main").GetComponent(typeof(GameController));
        options = (GameOptions)UnityEngine.GameObject.Find("_options").GetComponent(typeof(GameOptions));
        isEnabled = true;
        comboCount = 1;
        spawnScoresAdd = true;
        scoresAddPrefab = spawner.scoresAdd;
        bonusStyle.font = (Font)Resources.Load("dinova_digits");
        bonusStyle.alignment = TextAnchor.MiddleLeft;
        bonusStyle.padding.left = 25;
        bonusStyle.normal.textColor = new Color(1, 1, 1, 1);
    }

    public virtual void  Awake()
    {
        // Keeps totalScore alive across level loads.
        DontDestroyOnLoad(this as UnityEngine.Object);
    }

    public virtual void  Update()
    {
        bonusTimer -= Time.deltaTime;
        // When the bonus timer runs out, the label is hidden and its amount and row are reset.
        if (!(bonusTimer > 0)) {
            showBonus = false;
            shownBonus = 0;
            bonusRow = 0;
        }
        scoresAddTimer -= Time.deltaTime;
        // The popup spawns only while the timer is still positive, and the flag limits it to one
        // instance per AddHitScore call.
        if (!(scoresAddTimer <= 0)) {
            if (spawnScoresAdd) {
                spawnScoresAdd = false;
                scoresAddInstance = Object.Instantiate((Object)scoresAddPrefab, new Vector3(0, 1, -2), Quaternion.identity);
            }
        }
    }

    public virtual void  OnGUI()
    {
        screenHeight = Screen.height;
        // Scales the GUI to an 800-unit reference height, so a 400-pixel screen gives 0.5; the
        // offset keeps the scaling centred on the screen.
        guiScaleFactor = screenHeight / 800;
        guiOffset = new Vector3(Screen.width / 2 - Screen.width / 2 * guiScaleFactor, Screen.height / 2 - Screen.height / 2 * guiScaleFactor, 0);
        guiRotation = Quaternion.Euler(0, 0, 0);
        guiScale = new Vector3(guiScaleFactor, guiScaleFactor, 1.0F);
        Matrix4x4 guiMatrix = Matrix4x4.TRS(guiOffset, guiRotation, guiScale);
        GUI.matrix = guiMatrix;
        int labelX = Screen.width / 2 - 180;
        int labelY = Screen.height / 2;
        if ((shownBonus != 0) && showBonus) {
            if (!(options.bonusMessageShown)) {
                // A pendingBonus of 2 shows "+50% gold bonus".
                GUI.Label(new Rect(labelX + 60, labelY - 300 + 48 * bonusRow, 500, 500), checked("+" + 25 * shownBonus) + "% gold bonus", bonusStyle);
            }
        }
    }

    public virtual void  AddHitScore(int hitCount)
    {
        comboCount = hitCount;
        // Worked example: level 1, 3 hits, loop 1 gives 75*9 = 675. One bonus step adds 25%,
        // making 843.75, which the cast truncates to 843. Rounding to tens then gives 840.
        lastPoints = checked((int)((75 + 25 * (gameController.LevelIndex - 1)) * Mathf.Pow(hitCount, 2) * gameController.LoopCount));
        lastPoints = checked((int)(lastPoints + lastPoints * 0.01F * pendingBonus * 25));
        lastPoints = checked((int)(Mathf.Round(lastPoints * 0.1F) * 10));
        // Large scores are rounded more coarsely: values from 1000 go to hundreds and values from
        // 10000 to thousands.
        if (lastPoints >= 1000) {
            lastPoints = checked((int)(Mathf.Round(lastPoints * 0.01F) * 100));
        }
        if (lastPoints >= 10000) {
            lastPoints = checked((int)(Mathf.Round(lastPoints * 0.001F) * 1000));
        }
        totalScore += lastPoints;
        // A bonus plays the gold sound using the current option volume and mute setting, then
        // shows the label for 2 seconds.
        if (pendingBonus != 0) {
            GetComponent<AudioSource>().PlayOneShot(gameController.GoldSound);
            GetComponent<AudioSource>().volume = options.scaledVolume;
            GetComponent<AudioSource>().mute = options.muted;
            shownBonus = pendingBonus;
            if (hitCount > 1) {
                bonusRow = 1;
            }
            bonusTimer = 2;
            showBonus = true;
        }
        scoresAddTimer = 3.5F;
        spawnScoresAdd = true;
        pendingBonus = 0;
    }

    public virtual void  Main()
    {
        // Loads fonts for the three white label styles.
        labelStyle.font = (Font)Resources.Load("arial");
        labelStyle.normal.textColor = Color.white;
        titleStyle.font = (Font)Resources.Load("arial");
        titleStyle.normal.textColor = Color.white;
        smallStyle.font = (Font)Resources.Load("arial_small");
        smallStyle.normal.textColor = Color.white;
    }
}
