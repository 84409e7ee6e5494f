/// <summary>
/// Builds a short-lived 3D readout of the last score, plus the combo count when it is above one,
/// out of prefab pieces whose textures come from a shared loader and whose colours come from the
/// current level's theme. Start finds the loader, score manager and game controller by scene object
/// name. It then calls SpawnPointDigits and, for a combo above one, SpawnCounterObjects, and
/// schedules the spawner's own destruction four seconds later. Both spawn methods split their
/// number into decimal digits, least significant first, and ask CreateDigitObject or
/// CreateOffsetObject for one textured piece per digit. Every piece is created at the spawner's
/// pose, turned -90 degrees about local X and 180 about local Y, and parented to the spawner, so it
/// disappears with it. Positions are edited through UnityScript runtime helpers that copy the
/// position struct, change one axis and write the copy back.
/// </summary>
[System.Serializable]
public class DecorSpawner : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set in Start from the object named _scores; only Start reads it, taking lastPoints and
    /// comboCount once.
    /// </summary>
    private ScoreManager scoreManager;
    /// <summary>
    /// Set in Start from the object named _main; each piece reads ThemeList[LevelIndex] from it at
    /// creation, so colours follow whichever level index is current when that piece is made.
    /// </summary>
    private GameController gameController;
    /// <summary>
    /// Copy of the score taken in Start; SpawnPointDigits renders this stored value, not the live
    /// score.
    /// </summary>
    private int points;
    /// <summary>
    /// Public, but Start overwrites it with the loader found on RLD_SH, so any value assigned
    /// beforehand is replaced. It supplies the prefabs and the per-digit texture arrays, which are
    /// indexed by digit value.
    /// </summary>
    public AssetBundleLoader prefabs;
    /// <summary>
    /// Score digit pieces in creation order, ones digit first. SpawnPointDigits appends to it and
    /// never clears it, so its centring pass would shift pieces left over from any earlier call a
    /// second time.
    /// </summary>
    public UnityScript.Lang.Array rowObjects;
    /// <summary>
    /// Horizontal offset used by SpawnCounterObjects for the combo piece and the exclamation
    /// pieces; with the default -0.39 the first exclamation piece starts at world x 0.86 before its
    /// further shifts.
    /// </summary>
    public float startOffsetX;
    /// <summary>
    /// Added to the fixed world x of the xPrefab piece (-1.95) and of the combo digits (-1.6); the
    /// default 1.5 gives -0.45 and -0.1 before their later shifts.
    /// </summary>
    public float spacingX;
    /// <summary>
    /// Added to the fixed world y of the xPrefab piece (-0.16) and of the combo digits (-0.13); the
    /// default -0.47 gives -0.63 and -0.60.
    /// </summary>
    public float offsetY;
    /// <summary>
    /// Combo digit pieces in creation order, ones digit first; SpawnCounterObjects appends to it.
    /// </summary>
    public UnityScript.Lang.Array counterObjects;

    /// <summary>
    /// Sets field defaults. For serialised public fields, values stored with the component in the
    /// scene or prefab take their place after construction, so these defaults apply only where
    /// nothing was stored.
    /// </summary>
    public DecorSpawner()
    {
        this.rowObjects = new UnityScript.Lang.Array();
        this.startOffsetX = -0.39f;
        this.spacingX = 1.5f;
        this.offsetY = -0.47f;
        this.counterObjects = new UnityScript.Lang.Array();
    }

    /// <summary>
    /// Runs once before the first frame. The order matters: prefabs and gameController must be set
    /// before any piece is created, and points must be copied before SpawnPointDigits reads it.
    /// </summary>
    public virtual void Start()
    {
        // GameObject.Find returns null when no active object has the given name. These lookups
        // therefore need active objects named RLD_SH, _scores and _main, or the chained
        // GetComponent call throws.
        this.prefabs = (AssetBundleLoader) UnityEngine.GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader));
        this.scoreManager = (ScoreManager) UnityEngine.GameObject.Find("_scores").GetComponent(typeof(ScoreManager));
        this.gameController = (GameController) UnityEngine.GameObject.Find("_main").GetComponent(typeof(GameController));
        // lastPoints is copied once here, so score changes after Start do not alter this readout.
        this.points = this.scoreManager.lastPoints;
        this.SpawnPointDigits();
        // A combo of 0 or 1 shows only the score, so from here SpawnCounterObjects always receives
        // a count of at least 2.
        if (this.scoreManager.comboCount > 1)
            this.SpawnCounterObjects(this.scoreManager.comboCount);
        // Destroys the spawner four seconds from now; every spawned piece is parented to it and
        // goes with it.
        UnityEngine.Object.Destroy(this.gameObject, 4);
    }

    /// <summary>
    /// Lays the score out as a row of digit pieces centred on the spawner's world x, with an extra
    /// gap before each group of three digits.
    /// </summary>
    public virtual void SpawnPointDigits()
    {
        int value = this.points;
        UnityScript.Lang.Array digits = new UnityScript.Lang.Array();
        int digit = 0;
        int remaining = value;
        // Runs once per character of the decimal text, so 305 gives three passes and 0 gives one
        // pass that produces a single 0 digit.
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(value.ToString()); ++i)
        {
            // This is remaining mod 10 written as a subtraction. Digits are pushed least
            // significant first, so 305 yields 5, 0, 3.
            digit = remaining - remaining / 10 * 10;
            remaining = remaining / 10;
            digits.Push((object) digit);
        }
        int index = 0;
        // Enumerates the digits in push order, so index 0 is the ones place, index 1 the tens, and
        // so on.
        System.Collections.IEnumerator digitEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object) digits);
        while (digitEnumerator.MoveNext())
        {
            object current = digitEnumerator.Current;
            // Each digit sits 0.65 further left than the one before it, so the ones digit stays at
            // the spawner's x and the higher digits extend leftwards.
            float shift = index * 0.65f;
            // UnboxInt32 turns the boxed digit back into an int, which CreateDigitObject uses as
            // the texture array index.
            object digitObject = this.CreateDigitObject(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(current));
            UnityScript.Lang.UnityRuntimeServices.Update(digitEnumerator, current);
            // The four range tests add a grouping gap: indices 0 to 2 get none, 3 to 5 get an
            // extra 0.2, 6 to 8 get 0.4, and 9 gets 0.6. For 12345 the x offsets come out as 0,
            // -0.65, -1.3, -2.15 and -2.8.
            if (index < 3)
            {
                // New x is the current x minus shift. The piece was just created at the spawner's
                // position, so this equals spawner x - index * 0.65.
                object newX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), "position"), "x"), (object) shift);
                object digitTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
                object digitPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitTransform, "position");
                // position is a struct, so setting x changes only the fetched copy.
                // PropagateValueTypeChanges writes that copy back into transform.position; without
                // it the move would be lost.
                Boo.Lang.Runtime.RuntimeServices.SetProperty(digitPosition, "x", newX);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
                {
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitTransform, "position", digitPosition),
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransform)
                });
            }
            if (index >= 3 && index < 6)
            {
                // Same move as above plus 0.2, which opens a gap between the hundreds and
                // thousands digits.
                object newX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), "position"), "x"), (object) shift), (object) 0.2f);
                object digitTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
                object digitPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitTransform, "position");
                Boo.Lang.Runtime.RuntimeServices.SetProperty(digitPosition, "x", newX);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
                {
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitTransform, "position", digitPosition),
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransform)
                });
            }
            if (index >= 6 && index < 9)
            {
                // The extra 0.4 adds a second gap, between the hundred-thousands and millions
                // digits.
                object newX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), "position"), "x"), (object) shift), (object) 0.4f);
                object digitTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
                object digitPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitTransform, "position");
                Boo.Lang.Runtime.RuntimeServices.SetProperty(digitPosition, "x", newX);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
                {
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitTransform, "position", digitPosition),
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransform)
                });
            }
            if (index >= 9)
            {
                // The billions digit takes 0.6. A non-negative int has at most ten digits, so
                // index 9 is the last index this branch meets.
                object newX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), "position"), "x"), (object) shift), (object) 0.6f);
                object digitTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
                object digitPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitTransform, "position");
                Boo.Lang.Runtime.RuntimeServices.SetProperty(digitPosition, "x", newX);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
                {
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitTransform, "position", digitPosition),
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransform)
                });
            }
            index = index + 1;
            // Pushed only after positioning, so rowObjects holds each piece with its grouping
            // offset already applied.
            this.rowObjects.Push(digitObject);
        }
        // The second pass shifts every piece right by half the ungrouped row width minus half a
        // digit, (n * 0.65 / 2) - 0.325. For five digits that is 1.3, which moves the offsets
        // above to 1.3, 0.65, 0, -0.85 and -1.5.
        System.Collections.IEnumerator rowEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object) this.rowObjects);
        while (rowEnumerator.MoveNext())
        {
            object rowObject = rowEnumerator.Current;
            // The shift counts only digit spacing, not the grouping gaps. Rows of four or more
            // digits therefore end up left of the spawner's x by the added gaps.
            object centeredX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(rowObject, "transform"), "position"), "x"), (object) (digits.length * 0.65f * 0.5f)), (object) 0.325f);
            object rowTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(rowObject, "transform");
            object rowPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(rowTransform, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(rowPosition, "x", centeredX);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
                new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(rowTransform, "position", rowPosition),
                new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(rowObject, "transform", rowTransform)
            });
            UnityScript.Lang.UnityRuntimeServices.Update(rowEnumerator, rowObject);
        }
    }

    /// <summary>
    /// Creates one score digit piece at the spawner's pose, textured for the given digit and
    /// coloured from the current theme, and returns it untyped. digit indexes every texture array,
    /// so it must lie within their bounds.
    /// </summary>
    [Boo.Lang.DuckTyped]
    public virtual object CreateDigitObject(int digit)
    {
        // Instantiate places the clone at the spawner's world position and rotation; the
        // reparenting at the end keeps that world pose.
        object digitObject = UnityEngine.Object.Instantiate((UnityEngine.Object) Boo.Lang.Runtime.RuntimeServices.Coerce(this.prefabs.addDigitPrefab, typeof (UnityEngine.Object)), this.transform.position, this.transform.rotation);
        // One digit index selects the diffuse, bump, specular, lightmap and alpha textures, so all
        // five loader arrays are indexed by digit value.
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_MainTex", this.prefabs.frameDiffuse[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_BumpMap", this.prefabs.frameBumpMaps[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_SpecMap", this.prefabs.frameSpecular[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_LightMap", this.prefabs.frameLightmaps[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_Alpha", this.prefabs.frameMasks[digit] }, typeof (UnityEngine.MonoBehaviour));
        // Theme entry for the current level index; its pointsColor and pointsHue go to the
        // material's _Color and _LightMap_Hue.
        UnityEngine.Color color1 = (UnityEngine.Color) UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "pointsColor");
        UnityEngine.Color color2 = (UnityEngine.Color) UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "pointsHue");
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetColor", new object[] { "_Color", (object) color1 }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetColor", new object[] { "_LightMap_Hue", (object) color2 }, typeof (UnityEngine.MonoBehaviour));
        // Walks the spawner's own direct children, not those of the new piece, and gives any child
        // named Point light the theme's lightColor. This runs again for every digit created.
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object) this.transform);
        while (enumerator.MoveNext())
        {
            UnityEngine.Transform transform = (UnityEngine.Transform) Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof (UnityEngine.Transform));
            if (transform.name == "Point light")
            {
                object lightColor = UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "lightColor");
                // The child's GameObject must carry a Light component for this assignment to take
                // effect.
                transform.gameObject.light.color = (UnityEngine.Color) lightColor;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object) transform);
            }
        }
        // Vector3.left * 90 is (-90, 0, 0). Rotate turns the piece -90 degrees about its local X
        // and then 180 about its local Y, starting from the spawner's rotation it was created
        // with.
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.left * (float) 90) }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.up * (float) 180) }, typeof (UnityEngine.MonoBehaviour));
        UnityEngine.Transform transform2 = this.transform;
        object digitTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
        // Setting parent keeps the piece's world pose and ties its lifetime to the spawner's
        // delayed destruction.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(digitTransform, "parent", (object) transform2);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[1]
        {
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransform)
        });
        // Returned as object, so callers reach transform and renderer through late-bound runtime
        // calls.
        return digitObject;
    }

    /// <summary>
    /// Builds one combo digit piece the same way CreateDigitObject does, but from comboDigitPrefab,
    /// with comboDigitColor and comboDigitHue, and without changing the point light.
    /// </summary>
    [Boo.Lang.DuckTyped]
    public virtual object CreateOffsetObject(int digit)
    {
        // Combo digits use their own prefab but reuse the score digits' texture arrays, indexed by
        // digit value.
        object digitObject = UnityEngine.Object.Instantiate((UnityEngine.Object) Boo.Lang.Runtime.RuntimeServices.Coerce(this.prefabs.comboDigitPrefab, typeof (UnityEngine.Object)), this.transform.position, this.transform.rotation);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_MainTex", this.prefabs.frameDiffuse[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_BumpMap", this.prefabs.frameBumpMaps[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_SpecMap", this.prefabs.frameSpecular[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_LightMap", this.prefabs.frameLightmaps[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetTexture", new object[] { "_Alpha", this.prefabs.frameMasks[digit] }, typeof (UnityEngine.MonoBehaviour));
        UnityEngine.Color color1 = (UnityEngine.Color) UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "comboDigitColor");
        UnityEngine.Color color2 = (UnityEngine.Color) UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "comboDigitHue");
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetColor", new object[] { "_Color", (object) color1 }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "renderer"), "material"), "SetColor", new object[] { "_LightMap_Hue", (object) color2 }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.left * (float) 90) }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.up * (float) 180) }, typeof (UnityEngine.MonoBehaviour));
        UnityEngine.Transform transform = this.transform;
        object digitTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
        // Parented to the spawner like the score digits, so it is destroyed with it;
        // SpawnCounterObjects then overrides its x and y.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(digitTransform, "parent", (object) transform);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[1]
        {
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransform)
        });
        return digitObject;
    }

    /// <summary>
    /// Builds the combo readout: a comboPrefab piece, one to three exclamation pieces, an xPrefab
    /// piece and the count's digits. Apart from the comboPrefab piece's x, every position set here
    /// is a fixed world coordinate plus an offset field, not an offset from the spawner.
    /// </summary>
    public virtual void SpawnCounterObjects(int count)
    {
        // Created at the spawner's pose, then given the same two rotations and the same parent as
        // every other piece.
        object comboObject = UnityEngine.Object.Instantiate(
            (UnityEngine.Object) Boo.Lang.Runtime.RuntimeServices.Coerce(
                this.prefabs.comboPrefab, 
                typeof (UnityEngine.Object)), 
            this.transform.position, 
            this.transform.rotation);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(comboObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.left * (float) 90) }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(comboObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.up * (float) 180) }, typeof (UnityEngine.MonoBehaviour));
        UnityEngine.Transform transform1 = this.transform;
        object comboTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(comboObject, "transform");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(comboTransform, "parent", (object) transform1);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[1]
        {
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(comboObject, "transform", comboTransform)
        });
        // World y is set outright to 0.05, whatever the spawner's height.
        float comboY = 0.05f;
        object comboTransformY = UnityScript.Lang.UnityRuntimeServices.GetProperty(comboObject, "transform");
        object comboPositionY = UnityScript.Lang.UnityRuntimeServices.GetProperty(comboTransformY, "position");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(comboPositionY, "y", (object) comboY);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
        {
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(comboTransformY, "position", comboPositionY),
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(comboObject, "transform", comboTransformY)
        });
        // This x stays relative to the spawner: its x plus 0.26 plus startOffsetX. With the
        // default -0.39, the piece sits 0.13 left of the spawner.
        object comboX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", 
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", 
            UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(
            UnityScript.Lang.UnityRuntimeServices.GetProperty(comboObject, "transform"), 
            "position"), "x"), 
            (object) 0.26f), 
            (object) this.startOffsetX);
        object comboTransformX = UnityScript.Lang.UnityRuntimeServices.GetProperty(comboObject, "transform");
        object comboPositionX = UnityScript.Lang.UnityRuntimeServices.GetProperty(comboTransformX, "position");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(comboPositionX, "x", comboX);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(
            new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
        {
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(comboTransformX, "position", comboPositionX),
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(comboObject, "transform", comboTransformX)
        });
        // comboColor and comboHue colour both the comboPrefab piece and each exclamation piece
        // below.
        UnityEngine.Color color1 = (UnityEngine.Color) UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "comboColor");
        UnityEngine.Color color2 = (UnityEngine.Color) UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "comboHue");
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(comboObject, "renderer"), "material"), "SetColor", new object[] { "_Color", (object) color1 }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(comboObject, "renderer"), "material"), "SetColor", new object[] { "_LightMap_Hue", (object) color2 }, typeof (UnityEngine.MonoBehaviour));
        // Thresholds: a count of 2 to 4 gives one mark, 5 to 9 gives two, and 10 or more gives
        // three.
        int markCount = 1;
        if (count >= 5)
            markCount = 2;
        if (count >= 10)
            markCount = 3;
        int markIndex = 0;
        for (; markIndex < markCount; ++markIndex)
        {
            // A new exclamation piece on each pass, all from the same prefab and all starting at
            // the spawner's pose.
            object markObject = UnityEngine.Object.Instantiate((UnityEngine.Object) Boo.Lang.Runtime.RuntimeServices.Coerce(this.prefabs.exclamationPrefab, typeof (UnityEngine.Object)), this.transform.position, this.transform.rotation);
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.left * (float) 90) }, typeof (UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.up * (float) 180) }, typeof (UnityEngine.MonoBehaviour));
            UnityEngine.Transform transform2 = this.transform;
            object markTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(markTransform, "parent", (object) transform2);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[1]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markObject, "transform", markTransform)
            });
            // Each mark gets world y 0.09, a little above the comboPrefab piece's 0.05.
            float markY = 0.09f;
            object markTransformY = UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform");
            object markPositionY = UnityScript.Lang.UnityRuntimeServices.GetProperty(markTransformY, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(markPositionY, "y", (object) markY);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markTransformY, "position", markPositionY),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markObject, "transform", markTransformY)
            });
            // Absolute world x of 1.25 + startOffsetX (0.86 by default), then 0.3 per mark index,
            // then a further 0.28. Three marks therefore land at 1.14, 1.44 and 1.74.
            float markX = 1.25f + this.startOffsetX;
            object markTransformX = UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform");
            object markPositionX = UnityScript.Lang.UnityRuntimeServices.GetProperty(markTransformX, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(markPositionX, "x", (object) markX);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markTransformX, "position", markPositionX),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markObject, "transform", markTransformX)
            });
            object spacedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", 
                UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(
                UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform"), 
                "position"), "x"), 
                (object) (0.3f * markIndex));
            object markTransformSpaced = UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform");
            object markPositionSpaced = UnityScript.Lang.UnityRuntimeServices.GetProperty(markTransformSpaced, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(markPositionSpaced, "x", spacedX);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markTransformSpaced, "position", markPositionSpaced),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markObject, "transform", markTransformSpaced)
            });
            object shiftedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", 
                UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(
                UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform"), 
                "position"), "x"), 
                (object) 0.28f);
            object markTransformShifted = UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "transform");
            object markPositionShifted = UnityScript.Lang.UnityRuntimeServices.GetProperty(markTransformShifted, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(markPositionShifted, "x", shiftedX);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markTransformShifted, "position", markPositionShifted),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(markObject, "transform", markTransformShifted)
            });
            // Reuses color1 and color2 from the comboPrefab piece, so the marks and that piece
            // share the combo theme colours.
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "renderer"), "material"), "SetColor", new object[] { "_Color", (object) color1 }, typeof (UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(markObject, "renderer"), "material"), "SetColor", new object[] { "_LightMap_Hue", (object) color2 }, typeof (UnityEngine.MonoBehaviour));
        }
        // The xPrefab piece is placed before the digits because the digit loop below moves it left
        // on each pass.
        object xObject = UnityEngine.Object.Instantiate((UnityEngine.Object) Boo.Lang.Runtime.RuntimeServices.Coerce(this.prefabs.xPrefab, typeof (UnityEngine.Object)), this.transform.position, this.transform.rotation);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.left * (float) 90) }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform"), "Rotate", new object[] { (object) (UnityEngine.Vector3.up * (float) 180) }, typeof (UnityEngine.MonoBehaviour));
        UnityEngine.Transform transform3 = this.transform;
        object xTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(xTransform, "parent", (object) transform3);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[1]
        {
          new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xObject, "transform", xTransform)
        });
        // World y is -0.16 + offsetY, -0.63 by default, which is 0.03 below the combo digits.
        float xY = -0.16f + this.offsetY;
        object xTransformY = UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform");
        object xPositionY = UnityScript.Lang.UnityRuntimeServices.GetProperty(xTransformY, "position");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(xPositionY, "y", (object) xY);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
        {
          new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xTransformY, "position", xPositionY),
          new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xObject, "transform", xTransformY)
        });
        // World x is -1.95 + spacingX, then 0.28 more just below: -0.17 by default before the
        // digit loop shifts it.
        float xX = -1.95f + this.spacingX;
        object xTransformX = UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform");
        object xPositionX = UnityScript.Lang.UnityRuntimeServices.GetProperty(xTransformX, "position");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(xPositionX, "x", (object) xX);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
        {
          new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xTransformX, "position", xPositionX),
          new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xObject, "transform", xTransformX)
        });
        object xShiftedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", 
            UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(
            UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform"), 
            "position"), "x"), 
            (object) 0.28f);
        object xTransformShifted = UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform");
        object xPositionShifted = UnityScript.Lang.UnityRuntimeServices.GetProperty(xTransformShifted, "position");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(xPositionShifted, "x", xShiftedX);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(
            new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
        {
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xTransformShifted, "position", xPositionShifted),
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xObject, "transform", xTransformShifted)
        });
        // Coloured with the combo digit colours, matching CreateOffsetObject, rather than with the
        // comboPrefab piece's colours.
        UnityEngine.Color color3 = (UnityEngine.Color) UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "comboDigitColor");
        UnityEngine.Color color4 = (UnityEngine.Color) UnityScript.Lang.UnityRuntimeServices.GetProperty((object) this.gameController.ThemeList[this.gameController.LevelIndex], "comboDigitHue");
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "renderer"), "material"), "SetColor", new object[] { "_Color", (object) color3 }, typeof (UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "renderer"), "material"), "SetColor", new object[] { "_LightMap_Hue", (object) color4 }, typeof (UnityEngine.MonoBehaviour));
        // Same least-significant-first split as SpawnPointDigits, so a count of 12 yields 2 then
        // 1.
        int value = count;
        UnityScript.Lang.Array digits = new UnityScript.Lang.Array();
        int digit = 0;
        int remaining = value;
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(value.ToString()); ++i)
        {
            digit = remaining - remaining / 10 * 10;
            remaining = remaining / 10;
            digits.Push((object) digit);
        }
        // index counts the digits placed so far and drives both the digit offset and the running
        // shift of the xPrefab piece.
        int index = 0;
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object) digits);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            object digitObject = this.CreateOffsetObject(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(current));
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, current);
            // -0.13 + offsetY, which is -0.60 by default.
            float digitY = -0.13f + this.offsetY;
            object digitTransformY = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
            object digitPositionY = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitTransformY, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(digitPositionY, "y", (object) digitY);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitTransformY, "position", digitPositionY),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransformY)
            });
            // Every combo digit restarts at world x -1.6 + spacingX (-0.1 by default) before its
            // index shift.
            float digitX = -1.6f + this.spacingX;
            object digitTransformX = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
            object digitPositionX = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitTransformX, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(digitPositionX, "x", (object) digitX);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitTransformX, "position", digitPositionX),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransformX)
            });
            // The digit at index i moves 0.4 * i left, so higher digits extend leftwards from the
            // ones digit.
            object digitSpacedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", 
                UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(
                UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), 
                "position"), "x"), 
                (object) (index * 0.4f));
            object digitTransformSpaced = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
            object digitPositionSpaced = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitTransformSpaced, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(digitPositionSpaced, "x", digitSpacedX);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitTransformSpaced, "position", digitPositionSpaced),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransformSpaced)
            });
            // The xPrefab piece moves left by the same 0.4 * i on every pass, so its shifts add
            // up. For count 12 it goes from -0.17 to -0.57 while the digits land at 0.18 and
            // -0.22, a gap of 0.35. For a three-digit count it moves 1.2 in total, leaving 0.75
            // before the leftmost digit at -0.62.
            object xSpacedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", 
                UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(
                UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform"), 
                "position"), "x"), 
                (object) (index * 0.4f));
            object xTransformSpaced = UnityScript.Lang.UnityRuntimeServices.GetProperty(xObject, "transform");
            object xPositionSpaced = UnityScript.Lang.UnityRuntimeServices.GetProperty(xTransformSpaced, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(xPositionSpaced, "x", xSpacedX);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xTransformSpaced, "position", xPositionSpaced),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xObject, "transform", xTransformSpaced)
            });
            // The final 0.28 nudge matches the one applied to the xPrefab piece and to the
            // exclamation pieces.
            object digitShiftedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", 
                UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(
                UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform"), 
                "position"), "x"), 
                (object) 0.28f);
            object digitTransformShifted = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitObject, "transform");
            object digitPositionShifted = UnityScript.Lang.UnityRuntimeServices.GetProperty(digitTransformShifted, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(digitPositionShifted, "x", digitShiftedX);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[2]
            {
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitTransformShifted, "position", digitPositionShifted),
              new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(digitObject, "transform", digitTransformShifted)
            });
            index = index + 1;
            // Appended after all moves, in ones-first order.
            this.counterObjects.Push(digitObject);
        }
    }

    /// <summary>
    /// Empty per-frame callback; all layout happens once, from Start.
    /// </summary>
    public virtual void Update()
    {
    }
}
