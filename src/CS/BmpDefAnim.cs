/*
 * Gives a brick cluster one decorative model. At start it reads prefab and material slots from a
 * level-specific LevelLoader. It then tries up to four shape variants in turn, placing each at a
 * brick child and turning it in quarter turns until every brick child lies near one of the model's
 * point children. A shadow and a scaled aura piece are spawned alongside and take the same
 * rotations. The variant that fits decides the material, a possible 180-degree flip about Y, and
 * the shape index written to BrickBehaviour; the model is then tinted with the brick colour.
 * Lookups depend on the tag mdl, the child names brick, point, light and Plane, and on scene
 * objects named _main, RLD_SH and RLD plus the level index.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class BrickModelController : UnityEngine.MonoBehaviour
{
    private GameController gameController;

    private BrickBehaviour brickBehaviour;

    /// <summary>
    /// Ordered candidate prefabs: entry n, counting from 1, is variant n, and 7 + variant is the
    /// piece type passed to SpawnPrefabPiece and SpawnScaledPiece and stored as shapeIndex.
    /// BuildVariantList fills it once.
    /// </summary>
    private UnityScript.Lang.Array variantPrefabs;

    /// <summary>
    /// Prefab references copied from the level's LevelLoader by LoadPrefabSlots and held as object,
    /// so they are coerced to UnityEngine.Object when instantiated. Only item1, item2, item3 and
    /// line3 reach variantPrefabs.
    /// </summary>
    private object cubePrefab;

    private object item1Prefab;

    private object item2Prefab;

    private object item3Prefab;

    private object item4Prefab;

    private object line3Prefab;

    private object line4Prefab;

    private object tilePrefab;

    private object zPrefab;

    /// <summary>
    /// Materials copied by LoadMaterials. SpawnBrickModels assigns item1, item2, item3, line3 and
    /// line3Flip, using line3Flip in place of line3 when the line3 model's orientation calls for a
    /// flip.
    /// </summary>
    private UnityEngine.Material cubeMaterial;

    private UnityEngine.Material item1Material;

    private UnityEngine.Material item2Material;

    private UnityEngine.Material item3Material;

    private UnityEngine.Material item4Material;

    private UnityEngine.Material line3Material;

    private UnityEngine.Material line3FlipMaterial;

    private UnityEngine.Material line4Material;

    private UnityEngine.Material tileMaterial;

    private UnityEngine.Material zMaterial;

    private UnityEngine.Material line4MirrorMaterial;

    private UnityEngine.Material zMirrorMaterial;

    /// <summary>
    /// When true, the flip tests in SpawnBrickModels are inverted, and variant 1 is always turned
    /// 180 degrees about Y.
    /// </summary>
    public bool mirrorSides;

    /// <summary>
    /// Set to the last child named light found in Start, which then gets a TimedLightFade
    /// component.
    /// </summary>
    private UnityEngine.GameObject lightObject;

    public AssetBundleLoader prefabLibrary;

    public LevelLoader materialLibrary;

    /// <summary>
    /// When false, SpawnScaledPiece destroys the Plane children of each aura piece. Start can only
    /// turn it on, so it must run before SpawnBrickModels.
    /// </summary>
    public bool keepPlanes;

    public bool previewEnabled;

    public BrickModelController()
    {
        this.variantPrefabs = new UnityScript.Lang.Array();
    }

    public virtual void Start()
    {
        // Any of these bonus components keeps the aura planes. Each test only sets the flag and
        // never clears a value set in the Inspector.
        if (this.gameObject.GetComponent("GoldBonusBlock"))
        {
            this.keepPlanes = true;
        }
        if (this.gameObject.GetComponent("AntimatterBrick"))
        {
            this.keepPlanes = true;
        }
        if (this.gameObject.GetComponent("BrickBonusBlock"))
        {
            this.keepPlanes = true;
        }
        if (this.gameObject.GetComponent("CursedBonus"))
        {
            this.keepPlanes = true;
        }
        if (this.gameObject.GetComponent("TimewarpBonusBlock"))
        {
            this.keepPlanes = true;
        }
        if (this.gameObject.GetComponent("MultidimensionalBonus"))
        {
            this.keepPlanes = true;
        }
        // Order matters here. GameController comes first because the LevelLoader's object name is
        // built from LevelIndex. Prefab slots and materials must be loaded before BuildVariantList
        // copies the prefab references and before SpawnBrickModels uses them.
        this.gameController = (GameController)UnityEngine.GameObject.Find("_main").GetComponent(typeof(GameController));
        this.prefabLibrary = (AssetBundleLoader)UnityEngine.GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader));
        // For example, LevelIndex 3 looks up the object named RLD3.
        this.materialLibrary = (LevelLoader)UnityEngine.GameObject.Find("RLD" + this.gameController.LevelIndex.ToString()).GetComponent(typeof(LevelLoader));
        this.brickBehaviour = (BrickBehaviour)this.GetComponent(typeof(BrickBehaviour));
        // The theme entry is read by property name through duck typing and unboxed to int.
        this.LoadPrefabSlots(RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this
            .gameController.LevelIndex], "modelSet")));
        this.LoadMaterials(RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this
            .gameController.LevelIndex], "modelSet")), RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this
            .gameController.LevelIndex], "materialSet")));
        this.BuildVariantList();
        // childIndex limits spawning to the first brick child. SpawnBrickModels itself walks every
        // brick, so one call covers them all.
        int childIndex = 0;
        foreach (UnityEngine.Transform child in this.transform)
        {
            if (child.name == "brick" && childIndex == 0)
            {
                this.SpawnBrickModels();
                this.CopyBrickColor();
                childIndex++;
            }
        }
        // If several children are named light, the last one wins.
        foreach (UnityEngine.Transform child in this.transform)
        {
            if (child.name == "light")
            {
                this.lightObject = child.gameObject;
            }
        }
        if (this.lightObject)
        {
            this.lightObject.AddComponent("TimedLightFade");
        }
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Scans every scene object tagged mdl and returns the last one whose direct parent is this
    /// transform, or null when there is none.
    /// </summary>
    public virtual UnityEngine.Transform FindModelChild(string modelName)
    {
        UnityEngine.Transform result = null;
        UnityEngine.GameObject[] models = UnityEngine.GameObject.FindGameObjectsWithTag("mdl");
        for (int i = 0; i < models.Length; i++)
        {
            if (models[i].transform.parent == this.transform)
            {
                result = models[i].transform;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns true when each child named brick has at least one point child of the current model
    /// within 0.2 units on both x and y; z is ignored. Example: a brick at (1.0, 2.0) and a point
    /// at (1.15, 1.9) differ by 0.15 and 0.1, so that brick matches. With bricks but no points, the
    /// result is false.
    /// </summary>
    public virtual bool CheckBricksAtPoints()
    {
        UnityEngine.Transform model = this.FindModelChild("mdl");
        UnityScript.Lang.Array bricks = new UnityScript.Lang.Array();
        UnityScript.Lang.Array points = new UnityScript.Lang.Array();
        foreach (UnityEngine.Transform child in this.transform)
        {
            if (child.name == "brick")
            {
                bricks.push(child);
            }
        }
        System.Collections.IEnumerator modelChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(model);
        while (modelChildren.MoveNext())
        {
            object modelChild = modelChildren.Current;
            if (RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(modelChild, "name"), "point"))
            {
                points.push(modelChild);
            }
        }
        bool allMatched = false;
        // The result starts true only when a first brick exists, and any unmatched brick clears
        // it.
        if (RuntimeServices.ToBool(bricks[0]))
        {
            allMatched = true;
        }
        foreach (UnityEngine.Transform brick in bricks)
        {
            bool matched = false;
            foreach (UnityEngine.Transform point in points)
            {
                if (this.IsWithinTolerance(brick.position.x, point.position.x, 0.2f)
                    && this.IsWithinTolerance(brick.position.y, point.position.y, 0.2f))
                {
                    matched = true;
                }
            }
            if (!matched)
            {
                allMatched = false;
            }
        }
        return allMatched;
    }

    /// <summary>
    /// Inclusive test: a difference equal to the tolerance counts. For example, 3 and 3.5 with
    /// tolerance 0.5 gives true, while 3 and 3.6 gives false. Because it negates a greater-than, a
    /// NaN difference also gives true.
    /// </summary>
    public virtual bool IsWithinTolerance(float value, float target, float tolerance)
    {
        bool within = false;
        if (!(UnityEngine.Mathf.Abs(value - target) > tolerance))
        {
            within = true;
        }
        return within;
    }

    /// <summary>
    /// Tries variants in list order. For each one it places a model at one brick child after
    /// another until a placement fits, and keeps the first variant that does. The flags carry
    /// across iterations: once fits is true no further bricks are tried, and once placed stays true
    /// no further variants are tried, though variant still counts up.
    /// </summary>
    public virtual void SpawnBrickModels()
    {
        bool placed = false;
        bool fits = false;
        int variant = 0;
        foreach (object prefab in this.variantPrefabs)
        {
            variant++;
            if (placed)
            {
                continue;
            }
            foreach (UnityEngine.Transform brick in this.transform)
            {
                if (brick.name != "brick" || fits)
                {
                    continue;
                }
                // The model sits at the brick's x and y, with z forced to 0.
                UnityEngine.Vector3 position = new UnityEngine.Vector3(brick.transform.position.x, brick.transform.position.y, 0f);

                object model = UnityEngine.Object.Instantiate((UnityEngine.Object)RuntimeServices.Coerce(prefab, typeof(UnityEngine.Object)), position, UnityEngine.Quaternion.identity);
                UnityEngine.Transform modelTransform = TransformOf(model);
                modelTransform.rotation = brick.rotation;
                modelTransform.parent = this.transform;
                modelTransform.name = "model";
                modelTransform.tag = "mdl";

                // Shadow and aura use piece type 7 + variant, so variant 1 gives type 8 and
                // variant 4 gives type 11. Their spawn-time rotation is replaced by the brick's
                // rotation on the next lines.
                object shadow = this.SpawnPrefabPiece(7 + variant, position);
                UnityEngine.Transform shadowTransform = TransformOf(shadow);
                shadowTransform.rotation = brick.rotation;
                shadowTransform.parent = this.transform;

                object plane = this.SpawnScaledPiece(7 + variant, position);
                UnityEngine.Transform planeTransform = TransformOf(plane);
                planeTransform.rotation = brick.rotation;
                planeTransform.parent = this.transform;

                placed = true;
                this.brickBehaviour.shapeIndex = 7 + variant;
                // Each pass adds turn × 90 degrees to the current rotation, so the cumulative
                // tries are 0, 90, 270 and 540 (that is, 180) degrees: all four quarter turns, in
                // that order. Shadow and plane turn with the model to stay aligned, and turning
                // stops once a test fits.
                for (int turn = 0; turn < 4; turn++)
                {
                    if (!fits)
                    {
                        modelTransform.Rotate(UnityEngine.Vector3.forward * (float)(turn * 90));
                        fits = this.CheckBricksAtPoints();
                        placed = fits;
                        shadowTransform.Rotate(UnityEngine.Vector3.forward * (float)(turn * 90));
                        planeTransform.Rotate(UnityEngine.Vector3.forward * (float)(turn * 90));
                    }
                }
                // Destroyed objects stay in the scene until the end of the frame, so the model is
                // untagged first. Otherwise FindModelChild could still return it while the next
                // brick or variant is tested.
                if (!fits)
                {
                    modelTransform.tag = "Untagged";
                    UnityEngine.Object.Destroy(modelTransform.gameObject);
                    UnityEngine.Object.Destroy(shadowTransform.gameObject);
                    UnityEngine.Object.Destroy(planeTransform.gameObject);
                }
                else
                {
                    // The parent's rotation snapped to a quarter turn. Angles outside the ±10
                    // degree bands give 0 and so count as upright.
                    int snap = this.GetSnappedRotation();
                    bool snapUpright = snap == 0 || snap == 180;
                    bool snapSideways = snap == 90 || snap == 270;
                    // Variant 1 clears the rotation of model, shadow and plane relative to this
                    // transform (see ResetLocalRotation), so their orientation comes from the
                    // parent plus the optional mirror flip.
                    if (variant == 1)
                    {
                        modelTransform.renderer.material = this.item1Material;
                        ResetLocalRotation(modelTransform);
                        ResetLocalRotation(shadowTransform);
                        ResetLocalRotation(planeTransform);
                        if (this.mirrorSides)
                        {
                            modelTransform.Rotate(UnityEngine.Vector3.up * 180f);
                            shadowTransform.Rotate(UnityEngine.Vector3.up * 180f);
                            planeTransform.Rotate(UnityEngine.Vector3.up * 180f);
                        }
                    }
                    if (variant == 2 || variant == 3)
                    {
                        if (variant == 2)
                        {
                            modelTransform.renderer.material = this.item2Material;
                        }
                        if (variant == 3)
                        {
                            modelTransform.renderer.material = this.item3Material;
                        }
                        // Flips about Y when the model's own orientation class differs from the
                        // parent's snapped class, or matches it when mirrorSides is set. Example
                        // without mirroring: a model z of 90 (sideways) under a parent at 0
                        // (upright) flips, while a model z of 45 is in neither class and never
                        // flips.
                        if (IsUprightAngle(modelTransform.eulerAngles.z))
                        {
                            if (this.mirrorSides ? snapUpright : snapSideways)
                            {
                                modelTransform.Rotate(UnityEngine.Vector3.up * 180f);
                                shadowTransform.Rotate(UnityEngine.Vector3.up * 180f);
                                planeTransform.Rotate(UnityEngine.Vector3.up * 180f);
                            }
                        }
                        if (IsSidewaysAngle(modelTransform.eulerAngles.z))
                        {
                            if (this.mirrorSides ? snapSideways : snapUpright)
                            {
                                modelTransform.Rotate(UnityEngine.Vector3.up * 180f);
                                shadowTransform.Rotate(UnityEngine.Vector3.up * 180f);
                                planeTransform.Rotate(UnityEngine.Vector3.up * 180f);
                            }
                        }
                    }
                    // Variant 4 uses the same orientation tests but swaps in line3FlipMaterial
                    // instead of rotating, so its shadow and plane are not flipped.
                    if (variant == 4)
                    {
                        modelTransform.renderer.material = this.line3Material;
                        if (IsUprightAngle(modelTransform.eulerAngles.z))
                        {
                            if (this.mirrorSides ? snapUpright : snapSideways)
                            {
                                modelTransform.renderer.material = this.line3FlipMaterial;
                            }
                        }
                        if (IsSidewaysAngle(modelTransform.eulerAngles.z))
                        {
                            if (this.mirrorSides ? snapSideways : snapUpright)
                            {
                                modelTransform.renderer.material = this.line3FlipMaterial;
                            }
                        }
                    }
                    // A shadow or plane not turned roughly 180 degrees about Y (world y outside
                    // 160 to 200) gets z scale -1. Example: y of 0 is mirrored, while y of 180
                    // keeps its scale.
                    if (shadowTransform.eulerAngles.y > 200 || shadowTransform.eulerAngles.y < 160)
                    {
                        UnityEngine.Vector3 shadowScale = shadowTransform.localScale;
                        shadowScale.z = -1;
                        shadowTransform.localScale = shadowScale;
                    }
                    if (planeTransform.eulerAngles.y > 200 || planeTransform.eulerAngles.y < 160)
                    {
                        UnityEngine.Vector3 planeScale = planeTransform.localScale;
                        planeScale.z = -1;
                        planeTransform.localScale = planeScale;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Snaps this transform's z angle to the quarter turn within 10 degrees inclusive: 95 gives 90
    /// and 355 gives 0. Angles outside all four bands, such as 45, also give 0. The bands don't
    /// overlap, so at most one assignment applies.
    /// </summary>
    public virtual int GetSnappedRotation()
    {
        int result = 0;
        float angle = this.transform.eulerAngles.z;
        if (angle <= 10 || angle >= 350)
        {
            result = 0;
        }
        if (angle >= 80 && angle <= 100)
        {
            result = 90;
        }
        if (angle >= 170 && angle <= 190)
        {
            result = 180;
        }
        if (angle >= 260 && angle <= 280)
        {
            result = 270;
        }
        return result;
    }

    /// <summary>
    /// Copies the nine prefab references from the level's LevelLoader, so materialLibrary must
    /// already be set.
    /// </summary>
    public virtual void LoadPrefabSlots(int themeIndex)
    {
        this.cubePrefab = this.materialLibrary.cubePrefab;
        this.item1Prefab = this.materialLibrary.item1Prefab;
        this.item2Prefab = this.materialLibrary.item2Prefab;
        this.item3Prefab = this.materialLibrary.item3Prefab;
        this.item4Prefab = this.materialLibrary.item4Prefab;
        this.line3Prefab = this.materialLibrary.line3Prefab;
        this.line4Prefab = this.materialLibrary.line4Prefab;
        this.tilePrefab = this.materialLibrary.tilePrefab;
        this.zPrefab = this.materialLibrary.zPrefab;
    }

    /// <summary>
    /// Copies twelve materials from the same LevelLoader, coercing each value to Material through
    /// the Boo runtime.
    /// </summary>
    public virtual void LoadMaterials(int themeIndex, int variantIndex)
    {
        this.cubeMaterial = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.cubeMaterial, typeof(
        UnityEngine.Material));
        this.item1Material = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.item1Material, typeof(
        UnityEngine.Material));
        this.item2Material = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.item2Material, typeof(
        UnityEngine.Material));
        this.item3Material = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.item3Material, typeof(
        UnityEngine.Material));
        this.item4Material = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.item4Material, typeof(
        UnityEngine.Material));
        this.line3Material = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.line3Material, typeof(
        UnityEngine.Material));
        this.line3FlipMaterial = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.line3FlipMaterial, typeof(
        UnityEngine.Material));
        this.line4Material = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.line4Material, typeof(
        UnityEngine.Material));
        this.tileMaterial = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.tileMaterial, typeof(
        UnityEngine.Material));
        this.zMaterial = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.zMaterial, typeof(
        UnityEngine.Material));
        this.line4MirrorMaterial = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.line4MirrorMaterial, typeof(
        UnityEngine.Material));
        this.zMirrorMaterial = (UnityEngine.Material) RuntimeServices.Coerce(this.materialLibrary.zMirrorMaterial, typeof(
        UnityEngine.Material));
    }

    /// <summary>
    /// This order fixes variant numbers 1 to 4, and so piece types 8 to 11: item1, item2, item3,
    /// line3. It must run after LoadPrefabSlots because it stores the references held at call time;
    /// calling it again would append duplicates.
    /// </summary>
    public virtual void BuildVariantList()
    {
        this.variantPrefabs.push(this.item1Prefab);
        this.variantPrefabs.push(this.item2Prefab);
        this.variantPrefabs.push(this.item3Prefab);
        this.variantPrefabs.push(this.line3Prefab);
    }

    /// <summary>
    /// Tints the placed model with the colour of the Cube child under the first brick child. The
    /// shader name picks the slot: the main colour for Lightmaped BmpDefSpec, or the _PathCol
    /// property for BmpDefSpecPath. Reading renderer.material gives this renderer its own material
    /// instance, so other objects sharing the asset keep their colour. With any other shader,
    /// nothing changes.
    /// </summary>
    public virtual void CopyBrickColor()
    {
        UnityEngine.Transform model = this.FindModelChild("mdl");
        bool colored = false;
        foreach (UnityEngine.Transform child in this.transform)
        {
            if (child.name == "brick" && !colored)
            {
                if (model.renderer.material.shader.name == "Lightmaped BmpDefSpec")
                {
                    model.renderer.material.color = child.transform.Find("Cube").renderer.material.color;
                    colored = true;
                }
                if (model.renderer.material.shader.name == "BmpDefSpecPath")
                {
                    model.renderer.material.SetColor("_PathCol", child.transform.Find("Cube").renderer.material.color);
                    colored = true;
                }
            }
        }
    }

    /// <summary>
    /// Builds the aura piece for types 8 to 11 from the game controller's ZAuraPrefab, turned 180
    /// degrees about Y; other types create no piece. Each child named Plane is resized and moved by
    /// type. Unless keepPlanes is set, every Plane child is then hidden and destroyed.
    /// </summary>
    [Boo.Lang.DuckTypedAttribute()]
    public virtual object SpawnScaledPiece(int pieceType, UnityEngine.Vector3 position)
    {
        object piece = null;
        if (pieceType == 8 || pieceType == 9 || pieceType == 10 || pieceType == 11)
        {
            piece = UnityEngine.Object.Instantiate((UnityEngine.Object)RuntimeServices.Coerce(this.gameController.ZAuraPrefab, typeof(UnityEngine.Object)), position, UnityEngine.Quaternion.identity);
            UnityEngine.Transform pieceTransform = TransformOf(piece);
            pieceTransform.Rotate(UnityEngine.Vector3.up * 180f);
            foreach (UnityEngine.Transform child in pieceTransform)
            {
                if (child.name != "Plane")
                {
                    continue;
                }
                UnityEngine.Vector3 scale = child.localScale;
                // Plane scale by type, x by z: 8 gives 0.3 by 0.3, 9 gives 0.3 by 0.4, 10 gives
                // 0.3 by 0.5, and 11 reaches the default branch for 0.4 by 0.4. Local y scale is
                // left alone.
                switch (pieceType)
                {
                    case 8:
                        scale.x = 0.3f;
                        scale.z = 0.3f;
                        break;
                    case 9:
                        scale.x = 0.3f;
                        scale.z = 0.4f;
                        break;
                    case 10:
                        scale.x = 0.3f;
                        scale.z = 0.5f;
                        break;
                    default:
                        scale.x = 0.4f;
                        scale.z = 0.4f;
                        break;
                }
                child.localScale = scale;
                // Type 8 keeps its prefab position. Types 9 and 10 move to (0, 0.5) and (0, 1).
                // Type 11 turns 90 degrees about Y and moves to (-0.5, 0.5).
                if (pieceType == 9)
                {
                    child.localPosition = new UnityEngine.Vector3(0f, 0.5f, 0f);
                }
                else if (pieceType == 10)
                {
                    child.localPosition = new UnityEngine.Vector3(0f, 1f, 0f);
                }
                else if (pieceType == 11)
                {
                    child.Rotate(UnityEngine.Vector3.up * 90f);
                    child.localPosition = new UnityEngine.Vector3(-0.5f, 0.5f, 0f);
                }
                // Every resized Plane ends with local z of 0.5, replacing the z set just above.
                UnityEngine.Vector3 localPosition = child.localPosition;
                localPosition.z = 0.5f;
                child.localPosition = localPosition;
            }
        }
        foreach (UnityEngine.Transform child in TransformOf(piece))
        {
            // The renderer is disabled at once because Destroy only removes the object at the end
            // of the frame.
            if (child.name == "Plane" && !this.keepPlanes)
            {
                child.renderer.enabled = false;
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
        return piece;
    }

    /// <summary>
    /// Picks the shadow prefab from the AssetBundleLoader by piece type (8 i1, 9 i2, 10 i3, 11 l3),
    /// matching the variant order in BuildVariantList. The shadow is returned with its renderer
    /// disabled, so it starts hidden.
    /// </summary>
    [Boo.Lang.DuckTypedAttribute()]
    public virtual object SpawnPrefabPiece(int pieceType, UnityEngine.Vector3 position)
    {
        object shadow = null;
        if (pieceType == 8)
        {
            shadow = this.InstantiateShadow(this.prefabLibrary.i1ShadowPrefab, position);
        }
        if (pieceType == 9)
        {
            shadow = this.InstantiateShadow(this.prefabLibrary.i2ShadowPrefab, position);
        }
        if (pieceType == 10)
        {
            shadow = this.InstantiateShadow(this.prefabLibrary.i3ShadowPrefab, position);
        }
        if (pieceType == 11)
        {
            shadow = this.InstantiateShadow(this.prefabLibrary.l3ShadowPrefab, position);
        }
        TransformOf(shadow).renderer.enabled = false;
        return shadow;
    }

    /// <summary>
    /// Clones the prefab at the given position, turns it 180 degrees about Y, then sets its world z
    /// to -0.5, offset from the model placed at z 0.
    /// </summary>
    private object InstantiateShadow(object prefab, UnityEngine.Vector3 position)
    {
        object shadow = UnityEngine.Object.Instantiate((UnityEngine.Object)RuntimeServices.Coerce(prefab, typeof(UnityEngine.Object)), position, UnityEngine.Quaternion.identity);
        UnityEngine.Transform shadowTransform = TransformOf(shadow);
        shadowTransform.Rotate(UnityEngine.Vector3.up * 180f);
        UnityEngine.Vector3 shadowPosition = shadowTransform.position;
        shadowPosition.z = -0.5f;
        shadowTransform.position = shadowPosition;
        return shadow;
    }

    /// <summary>
    /// Instantiate returns a clone of the same type as its source, so a prefab held either as a
    /// GameObject or as a component yields a Transform here. Any other object type fails the cast.
    /// </summary>
    private static UnityEngine.Transform TransformOf(object target)
    {
        if (target is UnityEngine.GameObject)
        {
            return ((UnityEngine.GameObject)target).transform;
        }
        return ((UnityEngine.Component)target).transform;
    }

    /// <summary>
    /// Zeroes the x, y and z parts of the local rotation quaternion, writing back after each part.
    /// This leaves only w, which means no rotation relative to the parent whenever w is nonzero.
    /// </summary>
    private static void ResetLocalRotation(UnityEngine.Transform target)
    {
        UnityEngine.Quaternion rotation = target.localRotation;
        rotation.x = 0;
        target.localRotation = rotation;
        rotation = target.localRotation;
        rotation.y = 0;
        target.localRotation = rotation;
        rotation = target.localRotation;
        rotation.z = 0;
        target.localRotation = rotation;
    }

    /// <summary>
    /// True within 10 degrees, inclusive, of 0 or 180, for angles in the 0 to 360 range that
    /// eulerAngles reports. For example, 175 and 355 qualify but 45 does not.
    /// </summary>
    private static bool IsUprightAngle(float angle)
    {
        return angle <= 10 || angle >= 350 || (angle >= 170 && angle <= 190);
    }

    /// <summary>
    /// The same test around 90 and 270. An angle can satisfy at most one of this test and
    /// IsUprightAngle.
    /// </summary>
    private static bool IsSidewaysAngle(float angle)
    {
        return (angle >= 80 && angle <= 100) || (angle >= 260 && angle <= 280);
    }
}
