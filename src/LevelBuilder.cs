/*
 * Builds one falling piece when the object starts. It locates the game controller, a shared asset
 * library and the current level's loader, then copies that level's prefabs and materials into
 * fields. It takes the next piece type from the controller's queue and builds it. BuildLevel lays
 * out four brick cells for types 1 to 7 around this object's position and registers each brick
 * with the controller's spawn queue. It also adds a model, a light and, through PlaceModels, a
 * shadow, all parented to this object. Start's call order matters: LevelData must be found before
 * the loaders read it, and SyncBrickColors needs the model that BuildLevel creates.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Start reads control and BrickBehaviour from the same GameObject as this component, so all three
/// must sit on the piece's root object.
/// </summary>
[Serializable]
public class LevelBuilder : MonoBehaviour
{
    /// <summary>
    /// Found on the object named _main. It supplies LevelIndex, ThemeList, the NextPieces queue
    /// read in Start and the SpawnQueue each brick is pushed onto.
    /// </summary>
    private global::GameController gameController;

    /// <summary>
    /// Template for one brick cell, taken from the library's genericAsset rather than from the
    /// level. BuildLevel instantiates it four times for every piece type it handles.
    /// </summary>
    private object brickPrefab;

    /// <summary>
    /// The control component on this object. Start sets its steered flag only after the piece has
    /// been fully built.
    /// </summary>
    private global::control pieceControl;

    /// <summary>
    /// Receives the piece type as shapeIndex at the start of BuildLevel, before any case runs.
    /// </summary>
    private global::BrickBehaviour brickBehaviour;

    /// <summary>
    /// The prefab fields below are filled by LoadPrefabs from LevelData. They stay typed as object
    /// and are coerced to UnityEngine.Object only when BuildLevel instantiates one.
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
    /// The material fields below are filled by LoadMaterials from LevelData. Each value is coerced
    /// to Material once at load time, unlike the prefabs, which are converted at instantiation.
    /// </summary>
    private global::UnityEngine.Material cubeMaterial;

    private global::UnityEngine.Material item1Material;

    private global::UnityEngine.Material item2Material;

    private global::UnityEngine.Material item3Material;

    private global::UnityEngine.Material item4Material;

    private global::UnityEngine.Material line3Material;

    private global::UnityEngine.Material line3FlipMaterial;

    private global::UnityEngine.Material line4Material;

    private global::UnityEngine.Material tileMaterial;

    private global::UnityEngine.Material zMaterial;

    /// <summary>
    /// Types 3 and 5 use line4MirrorMaterial and zMirrorMaterial on their models, while types 2 and
    /// 6 use the plain line4Material and zMaterial.
    /// </summary>
    private global::UnityEngine.Material line4MirrorMaterial;

    private global::UnityEngine.Material zMirrorMaterial;

    /// <summary>
    /// Although public, this field is overwritten in Start with the AssetBundleLoader on the object
    /// named RLD_SH, so any Inspector value is replaced.
    /// </summary>
    public global::AssetBundleLoader ModelLibrary;

    /// <summary>
    /// The loader on the object named RLD plus the level index, for example RLD3 when LevelIndex is
    /// 3. It is the only source of prefabs and materials here.
    /// </summary>
    public global::LevelLoader LevelData;

    /// <summary>
    /// BuildLevel sets this to true for piece types 2, 5 and 7. Nothing in this class clears it, so
    /// for other types it keeps whatever value it already had.
    /// </summary>
    public bool HasLightModel;

    /// <summary>
    /// Runs once when the piece becomes active. Each lookup depends on the one before it, so the
    /// order of these steps can't be changed freely.
    /// </summary>
    public virtual void Start()
    {
        // GameObject.Find returns null when no active object has the name. _main must therefore
        // exist and be active, or the GetComponent call on the result throws.
        this.gameController = (global::GameController)global::UnityEngine.GameObject.Find("_main").GetComponent(typeof(global::GameController));
        this.ModelLibrary = (global::AssetBundleLoader)global::UnityEngine.GameObject.Find("RLD_SH").GetComponent(typeof(global::AssetBundleLoader));
        // Uses the gameController found above to form the name. For LevelIndex 3, the object
        // looked up is RLD3.
        this.LevelData = (global::LevelLoader)global::UnityEngine.GameObject.Find("RLD" + this.gameController.LevelIndex.ToString()).GetComponent(typeof(global::LevelLoader));
        // Both components are read from this GameObject itself, not from its children.
        this.pieceControl = (global::control)((global::UnityEngine.Component)this).GetComponent(typeof(global::control));
        this.brickBehaviour = (global::BrickBehaviour)((global::UnityEngine.Component)this).GetComponent(typeof(global::BrickBehaviour));
        // The brick template comes from the shared library, so every level builds its cells from
        // the same asset.
        this.brickPrefab = this.ModelLibrary.genericAsset;
        // ThemeList entries are read late-bound. The modelSet property is looked up by name at
        // runtime and unboxed to int, so a missing property only shows up when this line runs.
        this.LoadPrefabs(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this.gameController.LevelIndex], "modelSet")));
        // Both loaders read from LevelData, so they must come after LevelData is assigned above.
        // The same theme entry supplies both modelSet and materialSet.
        this.LoadMaterials(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this.gameController.LevelIndex], "modelSet")), Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this.gameController.LevelIndex], "materialSet")));
        // Shift removes the first entry of NextPieces, so each piece that starts consumes one
        // queued type. The unboxed value picks the case in BuildLevel.
        this.BuildLevel(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.gameController.NextPieces.Shift()));
        // Set only after the bricks, model, light and shadow have all been created by BuildLevel.
        this.pieceControl.steered = true;
        // Must follow BuildLevel because it needs the child model BuildLevel creates. When the
        // model's shader matches, it overrides the per-type brick colors BuildLevel assigned.
        this.SyncBrickColors();
        ((global::UnityEngine.Component)this).tag = "just_dropped";
    }

    /// <summary>
    /// Scans every object in the scene tagged mdl and returns the last one, in
    /// FindGameObjectsWithTag order, whose direct parent is this transform. It returns null when
    /// none matches. Grandchildren never qualify, because only transform.parent is compared.
    /// </summary>
    public virtual global::UnityEngine.Transform FindChildModel(string modelTag)
    {
        global::UnityEngine.Transform model = null;
        global::UnityEngine.GameObject[] models = global::UnityEngine.GameObject.FindGameObjectsWithTag("mdl");
        // The cost grows with the number of mdl-tagged objects in the whole scene, not with the
        // number of this piece's children.
        for (int i = 0, count = ((global::System.Array)models).Length; i < count; i = checked(i + 1))
        {
            // Compares references, so only objects parented directly to this exact transform
            // match.
            if (((object)(models[i]).transform.parent) == ((object)((global::UnityEngine.Component)this).transform))
            {
                model = models[i].transform;
            }
        }
        return model;    
    }
    
    /// <summary>
    /// Copies a color from the child model's material onto the Cube child of each brick directly
    /// under this object. The shader's name decides which color property is the source.
    /// </summary>
    public virtual void SyncBrickColors()
    {
        global::UnityEngine.Transform model = null;
        // BuildLevel creates one mdl-tagged model only for types 1 to 7. For any other type model
        // stays null and the shader check below throws, so this requires a piece type in that
        // range.
        model = this.FindChildModel("mdl");
        // BuildLevel sets each brick's name to brick but not its tag. Bricks are found here only
        // if the brick prefab itself carries the brick tag.
        global::UnityEngine.GameObject[] bricks = global::UnityEngine.GameObject.FindGameObjectsWithTag("brick");
        for (int i = 0, count = ((global::System.Array)bricks).Length; i < count; i = checked(i + 1))
        {
            // Bricks from other pieces are skipped, because only bricks whose direct parent is
            // this transform are recolored.
            if (((object)(bricks[i]).transform.parent) == ((object)((global::UnityEngine.Component)this).transform))
            {
                // With the Lightmaped BmpDefSpec shader, each brick takes the model material's
                // main color.
                if (((global::UnityEngine.Object)(((global::UnityEngine.Component)model).renderer.material.shader)).name == "Lightmaped BmpDefSpec")
                {
                    ((global::UnityEngine.Component)(((global::UnityEngine.Component)(bricks[i]).transform).transform.Find("Cube"))).renderer.material.color = ((global::UnityEngine.Component)model).renderer.material.color;
                }
                // With BmpDefSpecPath, each brick takes the material's _PathCol color instead. A
                // shader has one name, so at most one branch applies; any other shader leaves
                // BuildLevel's colors.
                if (((global::UnityEngine.Object)(((global::UnityEngine.Component)model).renderer.material.shader)).name == "BmpDefSpecPath")
                {
                    ((global::UnityEngine.Component)(((global::UnityEngine.Component)(bricks[i]).transform).transform.Find("Cube"))).renderer.material.color = ((global::UnityEngine.Component)model).renderer.material.GetColor("_PathCol");
                }
            }
        }
    }

    /// <summary>
    /// Copies nine prefab references from LevelData into fields with plain assignment. No
    /// conversion happens here, so each value keeps the loader's type until BuildLevel coerces it.
    /// </summary>
    public virtual void LoadPrefabs(int themeIndex)
    {
        this.cubePrefab = this.LevelData.cubePrefab;
        this.item1Prefab = this.LevelData.item1Prefab;
        this.item2Prefab = this.LevelData.item2Prefab;
        this.item3Prefab = this.LevelData.item3Prefab;
        this.item4Prefab = this.LevelData.item4Prefab;
        this.line3Prefab = this.LevelData.line3Prefab;
        this.line4Prefab = this.LevelData.line4Prefab;
        this.tilePrefab = this.LevelData.tilePrefab;
        this.zPrefab = this.LevelData.zPrefab;
    }

    /// <summary>
    /// Copies twelve materials from LevelData, coercing each one to Material as it is stored.
    /// </summary>
    public virtual void LoadMaterials(int themeIndex, int variantIndex)
    {
        this.cubeMaterial = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.cubeMaterial, typeof(global::UnityEngine.Material));
        this.item1Material = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.item1Material, typeof(global::UnityEngine.Material));
        this.item2Material = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.item2Material, typeof(global::UnityEngine.Material));
        this.item3Material = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.item3Material, typeof(global::UnityEngine.Material));
        this.item4Material = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.item4Material, typeof(global::UnityEngine.Material));
        this.line3Material = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.line3Material, typeof(global::UnityEngine.Material));
        this.line3FlipMaterial = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.line3FlipMaterial, typeof(global::UnityEngine.Material));
        this.line4Material = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.line4Material, typeof(global::UnityEngine.Material));
        this.tileMaterial = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.tileMaterial, typeof(global::UnityEngine.Material));
        this.zMaterial = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.zMaterial, typeof(global::UnityEngine.Material));
        this.line4MirrorMaterial = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.line4MirrorMaterial, typeof(global::UnityEngine.Material));
        this.zMirrorMaterial = (global::UnityEngine.Material)Boo.Lang.Runtime.RuntimeServices.Coerce(this.LevelData.zMirrorMaterial, typeof(global::UnityEngine.Material));
    }

    /// <summary>
    /// Creates a child GameObject named light with a Light component. Its x and y come from the
    /// given position, but its depth is always fixed.
    /// </summary>
    public virtual void SpawnLight(global::UnityEngine.Vector3 position)
    {
        global::UnityEngine.GameObject lightObject = new global::UnityEngine.GameObject("light");
        lightObject.AddComponent(typeof(global::UnityEngine.Light));
        // Range 30 and intensity 0.23 are the same for every piece type.
        lightObject.light.range = 30f;
        lightObject.light.intensity = 0.23f;
        lightObject.transform.position = position;
        // Depth is forced to -2 whatever z the caller passed. For example, BuildLevel's -0.25
        // offset from a piece at z 0 ends up at world z -2, not -0.25.
        float lightDepth = -2f;
        // Vector3 is a struct, so z is changed on a local copy and then assigned back. Changing
        // the copy alone would not move the light.
        global::UnityEngine.Vector3 lightPosition = lightObject.transform.position;
        lightPosition.z = lightDepth;
        lightObject.transform.position = lightPosition;
        // Parenting happens after positioning, and Transform.parent keeps the world position. The
        // light therefore stays at world z -2 even if this object sits at another depth.
        lightObject.transform.parent = ((global::UnityEngine.Component)this).transform;
        // ForcePixel makes Unity always render this light per pixel instead of choosing by
        // importance.
        lightObject.light.renderMode = global::UnityEngine.LightRenderMode.ForcePixel;
    }

    /// <summary>
    /// Builds the cells, model and light for one piece type, then calls PlaceModels for the shadow.
    /// Every case from 1 to 7 pushes exactly four bricks onto SpawnQueue in creation order.
    /// </summary>
    public virtual void BuildLevel(int pieceType)
    {
        // This is set even when pieceType matches no case. In that situation no bricks, model or
        // light are created.
        this.brickBehaviour.shapeIndex = pieceType;
        global::UnityEngine.GameObject brick = null;
        global::UnityEngine.GameObject model = null;
        // Offsets are added to this object's world position along world axes, and parenting keeps
        // each world pose. The grid matches this object's local axes only while its rotation is
        // identity and its scale is one.
        switch (pieceType)
        {
            // Type 1 is a vertical line: i from 0 to 3 gives four cells at x -0.5 and y -0.5, 0.5,
            // 1.5 and 2.5.
            case 1: {
                for (int i = 0; i < 4; i = checked(i + 1))
                {
                    // The brick is instantiated at its world position with no rotation, then
                    // parented so it moves with the piece.
                    brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f + i, 0), global::UnityEngine.Quaternion.identity);
                    brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                    ((global::UnityEngine.Object)brick).name = "brick";
                    ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.5f, 0.5f, 0.75f, (float)1);
                    // SpawnQueue.push appends, so the bricks are registered bottom to top.
                    this.gameController.SpawnQueue.push(brick);
                }
                // The model sits on the bottom cell, which is the same anchor the type 1 shadow
                // uses.
                model = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.item4Prefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
                model.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)model).name = "model";
                // FindChildModel and SyncBrickColors look for this mdl tag to find the model.
                model.tag = "mdl";
                // Replaces the prefab's own material with the level's item4Material.
                model.renderer.material = this.item4Material;
                // The light's y of 1 is the midpoint of the column, which spans y -0.5 to 2.5. Its
                // z is overridden by SpawnLight.
                this.SpawnLight(((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, 1, -0.25f));
                break;
            }

            // Type 2: a column of three at x -0.5 (y -0.5, 0.5, 1.5), plus a foot to the right of
            // the bottom cell.
            case 2: {
                for (int i = 0; i < 3; i = checked(i + 1))
                {
                    brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f + i, 0), global::UnityEngine.Quaternion.identity);
                    brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                    ((global::UnityEngine.Object)brick).name = "brick";
                    ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.75f, 0.5f, 0.75f, (float)1);
                    this.gameController.SpawnQueue.push(brick);
                }
                // This is the foot cell at (0.5, -0.5).
                brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
                brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)brick).name = "brick";
                ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.75f, 0.5f, 0.75f, (float)1);
                this.gameController.SpawnQueue.push(brick);
                // The line4 model is anchored on the column's bottom cell.
                model = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.line4Prefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
                // Turns the model 180 degrees about the vertical axis. Because it was instantiated
                // with identity rotation, the self-space Rotate equals a world turn here.
                model.transform.Rotate(global::UnityEngine.Vector3.up * (float)180);
                model.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)model).name = "model";
                model.tag = "mdl";
                model.renderer.material = this.line4Material;
                // Type 2 is one of the three types that set HasLightModel.
                this.HasLightModel = true;
                // The light sits at the middle of the three-cell column.
                this.SpawnLight(((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, 0.5f, -0.25f));
                break;
            }

            // Type 3 mirrors type 2 about x = 0: the column is at x 0.5 and the foot is at (-0.5,
            // -0.5).
            case 3: {
                for (int i = 0; i < 3; i = checked(i + 1))
                {
                    brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, -0.5f + i, 0), global::UnityEngine.Quaternion.identity);
                    brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                    ((global::UnityEngine.Object)brick).name = "brick";
                    ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.75f, 0.5f, 0.5f, (float)1);
                    this.gameController.SpawnQueue.push(brick);
                }
                // This is the foot cell on the left of the column's bottom cell.
                brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
                brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)brick).name = "brick";
                ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.75f, 0.5f, 0.5f, (float)1);
                this.gameController.SpawnQueue.push(brick);
                // Unlike type 2, this line4 model is not rotated. It sits under the column at x
                // 0.5 and gets line4MirrorMaterial.
                model = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.line4Prefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
                model.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)model).name = "model";
                model.tag = "mdl";
                model.renderer.material = this.line4MirrorMaterial;
                // The light sits at the middle of the column at x 0.5.
                this.SpawnLight(((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, 0.5f, -0.25f));
                break;
            }

            // Type 4 is a 2x2 block. i picks the column (x -0.5 or 0.5) and j picks the row (y
            // -0.5 or 0.5), so cells are created column by column.
            case 4: {
                for (int i = 0; i < 2; i = checked(i + 1))
                {
                    for (int j = 0; j < 2; j = checked(j + 1))
                    {
                        brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f + i, -0.5f + j, 0), global::UnityEngine.Quaternion.identity);
                        brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                        ((global::UnityEngine.Object)brick).name = "brick";
                        ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.65f, 0.65f, 0.75f, (float)1);
                        this.gameController.SpawnQueue.push(brick);
                    }
                }
                // The cube model is anchored on the bottom-right cell (0.5, -0.5).
                model = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.cubePrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
                model.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)model).name = "model";
                model.tag = "mdl";
                model.renderer.material = this.cubeMaterial;
                // The light at (0, 0) is the center of the 2x2 block.
                this.SpawnLight(((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0, 0, -0.25f));
                break;
            }

            // Type 5 uses x = -1.5 + i + j and y = -0.5 + j. Tracing (i, j) gives (0,0) → (-1.5,
            // -0.5), (0,1) → (-0.5, 0.5), (1,0) → (-0.5, -0.5) and (1,1) → (0.5, 0.5). The bottom
            // row is at x -1.5 and -0.5, the top row at x -0.5 and 0.5.
            case 5: {
                for (int i = 0; i < 2; i = checked(i + 1))
                {
                    for (int j = 0; j < 2; j = checked(j + 1))
                    {
                        brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-1.5f + i + j, -0.5f + j, 0), global::UnityEngine.Quaternion.identity);
                        brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                        ((global::UnityEngine.Object)brick).name = "brick";
                        ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.5f, 0.75f, 0.75f, (float)1);
                        this.gameController.SpawnQueue.push(brick);
                    }
                }
                // The z model is anchored on the top-right cell (0.5, 0.5) and turned 90 degrees
                // in the plane about the forward axis.
                model = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.zPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, 0.5f, 0), global::UnityEngine.Quaternion.identity);
                model.transform.Rotate(global::UnityEngine.Vector3.forward * (float)90);
                model.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)model).name = "model";
                model.tag = "mdl";
                // Type 5 gets the mirrored z material. Type 6 uses the same prefab with zMaterial.
                model.renderer.material = this.zMirrorMaterial;
                this.HasLightModel = true;
                // The light at (-0.5, 0) is the center of this piece's bounds, which span x -1.5
                // to 0.5 and y -0.5 to 0.5.
                this.SpawnLight(((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, 0, -0.25f));
                break;
            }

            // Type 6 mirrors type 5 about x = 0 using x = 1.5 - i - j. The cells are (1.5, -0.5),
            // (0.5, 0.5), (0.5, -0.5) and (-0.5, 0.5), so the bottom row is at x 0.5 and 1.5 and
            // the top row at x -0.5 and 0.5.
            case 6: {
                for (int i = 0; i < 2; i = checked(i + 1))
                {
                    for (int j = 0; j < 2; j = checked(j + 1))
                    {
                        brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(1.5f - i - j, -0.5f + j, 0), global::UnityEngine.Quaternion.identity);
                        brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                        ((global::UnityEngine.Object)brick).name = "brick";
                        ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.5f, 0.75f, 0.5f, (float)1);
                        this.gameController.SpawnQueue.push(brick);
                    }
                }
                // The model is anchored on the bottom-right cell (1.5, -0.5).
                model = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.zPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(1.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
                // The turns are in self space and applied in order: 90 degrees about forward, then
                // 180 about up. Swapping them would give a different orientation, because
                // rotations don't commute.
                model.transform.Rotate(global::UnityEngine.Vector3.forward * (float)90);
                model.transform.Rotate(global::UnityEngine.Vector3.up * (float)180);
                model.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)model).name = "model";
                model.tag = "mdl";
                model.renderer.material = this.zMaterial;
                // The light at (0.5, 0) is the center of the bounds, which span x -0.5 to 1.5.
                this.SpawnLight(((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, 0, -0.25f));
                break;
            }

            // Type 7: a column of three at x -0.5 (y -0.5, 0.5, 1.5), plus one cell to the right
            // of the middle cell.
            case 7: {
                for (int i = 0; i < 3; i = checked(i + 1))
                {
                    brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f + i, 0), global::UnityEngine.Quaternion.identity);
                    brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                    ((global::UnityEngine.Object)brick).name = "brick";
                    ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.65f, 0.85f, 0.95f, (float)1);
                    this.gameController.SpawnQueue.push(brick);
                }
                // This side cell at (0.5, 0.5) sits beside the middle cell of the column.
                brick = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.brickPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, 0.5f, 0), global::UnityEngine.Quaternion.identity);
                brick.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)brick).name = "brick";
                ((global::UnityEngine.Component)(((global::UnityEngine.Component)brick.transform).transform.Find("Cube"))).renderer.material.color = new global::UnityEngine.Color(0.65f, 0.85f, 0.95f, (float)1);
                this.gameController.SpawnQueue.push(brick);
                // The tile model is anchored on the column's bottom cell and turned 180 degrees
                // about the vertical axis.
                model = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.tilePrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
                model.transform.Rotate(global::UnityEngine.Vector3.up * (float)180);
                model.transform.parent = ((global::UnityEngine.Component)this).transform;
                ((global::UnityEngine.Object)model).name = "model";
                model.tag = "mdl";
                model.renderer.material = this.tileMaterial;
                this.HasLightModel = true;
                // The light at (0, 0.5) sits level with the middle cell, between the column and
                // the side cell.
                this.SpawnLight(((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0, 0.5f, -0.25f));
                break;
            }
        }
        // Called for every pieceType after the switch. For values outside 1 to 7 it also creates
        // nothing.
        this.PlaceModels(pieceType);      
    }

    /// <summary>
    /// Adds one shadow from ModelLibrary for types 1 to 7 and parents it to this object. Each
    /// branch chooses the prefab and anchor, turns the shadow about the vertical axis, sets world z
    /// to -0.5 and then parents it. Since shadow is typed object, every transform edit goes through
    /// UnityScript's late-bound runtime calls.
    /// </summary>
    public virtual void PlaceModels(int pieceType)
    {
        // Holds the Instantiate result as object, which is why the member accesses below are
        // resolved by name at runtime.
        object shadow = null;
        if (pieceType == 1)
        {
            // Type 1 uses the i4 shadow, anchored at (-0.5, -0.5) like its model.
            shadow = global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.ModelLibrary.i4ShadowPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
            // Rotate is invoked by name on the shadow's transform, turning it 180 degrees about
            // the vertical axis in self space.
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.up * (float)180}, typeof(global::UnityEngine.MonoBehaviour));
            float depth = -0.5f;
            object depthTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            // position is a Vector3 struct, so this call yields a boxed copy. Setting z on that
            // copy alone leaves the transform unchanged.
            object position = UnityScript.Lang.UnityRuntimeServices.GetProperty(depthTransform, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(position, "z", depth);       
            // This writes the edited copy back through the chain shadow.transform.position, so the
            // shadow actually moves to world z -0.5.
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(depthTransform, "position", position), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", depthTransform)});
            global::UnityEngine.Transform owner = ((global::UnityEngine.Component)this).transform;
            object parentTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            // Parenting comes after the depth change. Since Transform.parent keeps the world pose,
            // the shadow stays at world z -0.5 whatever this object's depth.
            Boo.Lang.Runtime.RuntimeServices.SetProperty(parentTransform, "parent", owner);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", parentTransform)});
        }
        if (pieceType == 2)
        {
            // Type 2 uses the l4 shadow at the column's bottom cell, the same anchor as its model.
            shadow = global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.ModelLibrary.l4ShadowPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.up * (float)180}, typeof(global::UnityEngine.MonoBehaviour));
            float depth = -0.5f;
            object depthTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            object position = UnityScript.Lang.UnityRuntimeServices.GetProperty(depthTransform, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(position, "z", depth);       
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(depthTransform, "position", position), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", depthTransform)});
            global::UnityEngine.Transform owner = ((global::UnityEngine.Component)this).transform;
            object parentTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(parentTransform, "parent", owner);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", parentTransform)});
        }
        if (pieceType == 3)
        {
            // Type 3 reuses the l4 shadow, placed at (0.5, -0.5) under its column at x 0.5.
            shadow = global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.ModelLibrary.l4ShadowPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.up * (float)180}, typeof(global::UnityEngine.MonoBehaviour));
            // A localScale.x of -1 flips the shadow along its local x axis. Combined with the
            // 180-degree turn, that makes it the left-right mirror of type 2's shadow, matching
            // the mirrored brick layout.
            int mirrorScale = (int)-1;
            object scaleTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            object scale = UnityScript.Lang.UnityRuntimeServices.GetProperty(scaleTransform, "localScale");
            // localScale is also a struct, so x is set on the fetched copy and written back by the
            // next line.
            Boo.Lang.Runtime.RuntimeServices.SetProperty(scale, "x", mirrorScale);      
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(scaleTransform, "localScale", scale), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", scaleTransform)});
            float depth = -0.5f;
            object depthTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            object position = UnityScript.Lang.UnityRuntimeServices.GetProperty(depthTransform, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(position, "z", depth);       
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(depthTransform, "position", position), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", depthTransform)});
            global::UnityEngine.Transform owner = ((global::UnityEngine.Component)this).transform;
            object parentTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(parentTransform, "parent", owner);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", parentTransform)});
        }
        if (pieceType == 4)
        {
            // Type 4 uses the cube shadow at (-0.5, -0.5), the bottom-left cell, while BuildLevel
            // put the type 4 model at (0.5, -0.5).
            shadow = global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.ModelLibrary.cubeShadowPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.up * (float)180}, typeof(global::UnityEngine.MonoBehaviour));
            float depth = -0.5f;
            object depthTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            object position = UnityScript.Lang.UnityRuntimeServices.GetProperty(depthTransform, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(position, "z", depth);       
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(depthTransform, "position", position), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", depthTransform)});
            global::UnityEngine.Transform owner = ((global::UnityEngine.Component)this).transform;
            object parentTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(parentTransform, "parent", owner);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", parentTransform)});
        }
        if (pieceType == 5)
        {
            // Type 5 uses the z shadow at (0.5, 0.5), its model's anchor. It is turned 90 degrees
            // about forward and then 180 about up, in that order.
            shadow = global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.ModelLibrary.zShadowPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(0.5f, 0.5f, 0), global::UnityEngine.Quaternion.identity);
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.forward * (float)90}, typeof(global::UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.up * (float)180}, typeof(global::UnityEngine.MonoBehaviour));
            // Unlike type 6, this shadow is also flipped along its local x axis, just as the type
            // 5 model gets the mirrored z material.
            int mirrorScale = (int)-1;
            object scaleTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            object scale = UnityScript.Lang.UnityRuntimeServices.GetProperty(scaleTransform, "localScale");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(scale, "x", mirrorScale);      
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(scaleTransform, "localScale", scale), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", scaleTransform)});
            float depth = -0.5f;
            object depthTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            object position = UnityScript.Lang.UnityRuntimeServices.GetProperty(depthTransform, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(position, "z", depth);       
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(depthTransform, "position", position), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", depthTransform)});
            global::UnityEngine.Transform owner = ((global::UnityEngine.Component)this).transform;
            object parentTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(parentTransform, "parent", owner);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", parentTransform)});
        }
        if (pieceType == 6)
        {
            // Type 6 uses the z shadow at (1.5, -0.5), the same anchor as its model. It gets the
            // same two turns as type 5 but no flip.
            shadow = global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.ModelLibrary.zShadowPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(1.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.forward * (float)90}, typeof(global::UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.up * (float)180}, typeof(global::UnityEngine.MonoBehaviour));
            float depth = -0.5f;
            object depthTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            object position = UnityScript.Lang.UnityRuntimeServices.GetProperty(depthTransform, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(position, "z", depth);       
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(depthTransform, "position", position), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", depthTransform)});
            global::UnityEngine.Transform owner = ((global::UnityEngine.Component)this).transform;
            object parentTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(parentTransform, "parent", owner);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", parentTransform)});
        }
        if (pieceType == 7)
        {
            // Type 7 uses the t shadow at the column's bottom cell, matching its tile model's
            // anchor.
            shadow = global::UnityEngine.Object.Instantiate((global::UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.ModelLibrary.tShadowPrefab, typeof(global::UnityEngine.Object)), ((global::UnityEngine.Component)this).transform.position + new global::UnityEngine.Vector3(-0.5f, -0.5f, 0), global::UnityEngine.Quaternion.identity);
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform"), "Rotate", new object[]{global::UnityEngine.Vector3.up * (float)180}, typeof(global::UnityEngine.MonoBehaviour));
            float depth = -0.5f;
            object depthTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            object position = UnityScript.Lang.UnityRuntimeServices.GetProperty(depthTransform, "position");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(position, "z", depth);       
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(depthTransform, "position", position), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", depthTransform)});
            global::UnityEngine.Transform owner = ((global::UnityEngine.Component)this).transform;
            object parentTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(shadow, "transform");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(parentTransform, "parent", owner);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shadow, "transform", parentTransform)});
        }       
    }
}
