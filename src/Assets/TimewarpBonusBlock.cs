/// <summary>
/// Turns a brick into a time-warp bonus block, with the same setup as the gold block but using the
/// time-warp material and sound. After the model children take their meshes from the shape prefabs,
/// ReportBrickCount counts the child bricks. It then asks the game controller for slow motion
/// scaled by that count. LoadPrefabs must run before SpawnBlocks, which reads the stored prefabs.
/// </summary>
[System.Serializable]
public class TimewarpBonusBlock : UnityEngine.MonoBehaviour {
    public LevelLoader Prefabs;
    private BrickBehaviour brickBehaviour;
    private GameController gameController;
    public UnityEngine.Material BonusMaterial;
    public UnityEngine.Transform CurrentModel;
    private object cubePrefab;
    private object item1Prefab;
    private object item2Prefab;
    private object item3Prefab;
    private object item4Prefab;
    private object line3Prefab;
    private object line4Prefab;
    private object tilePrefab;
    private object zPrefab;

    public void Start() {
        gameController = (GameController)UnityEngine.GameObject.Find("_main").GetComponent(typeof(GameController));
        Prefabs = (LevelLoader)UnityEngine.GameObject.Find("RLD1").GetComponent(typeof(LevelLoader));
        brickBehaviour = (BrickBehaviour)gameObject.GetComponent(typeof(BrickBehaviour));
        BonusMaterial = (UnityEngine.Material)UnityEngine.Resources.Load("BonusBlocks/bonus_timewarp_mat");
        foreach (UnityEngine.Transform child in transform) {
            if (child.name == "model") child.renderer.material = BonusMaterial;
        }
        LoadPrefabs();
        SpawnBlocks();
        ReportBrickCount();
        audio.clip = gameController.TimewarpSound;
    }

    /// <summary>
    /// Starts from zero on each call, counts only direct children named brick, and asks for 1.5 per
    /// brick: four bricks request 4 × 1.5 = 6.
    /// </summary>
    public void ReportBrickCount() {
        int brickCount = 0;
        foreach (UnityEngine.Transform child in transform) {
            if (child.name == "brick") brickCount++;
        }
        gameController.TriggerSlowMotion(brickCount * 1.5f);
    }

    public void SpawnBlocks() {
        foreach (UnityEngine.GameObject model in UnityEngine.GameObject.FindGameObjectsWithTag("mdl")) {
            // The tag search covers the whole scene, so only models placed directly under this
            // block are reshaped; CurrentModel ends up as the last one.
            if (model.transform.parent == transform) {
                CurrentModel = model.transform;
                object prefab = null;
                // Only one test can match a given shapeIndex; 2 and 3 share line4, and 5 and 6
                // share z.
                if (brickBehaviour.shapeIndex == 1) prefab = item4Prefab;
                if (brickBehaviour.shapeIndex == 2) prefab = line4Prefab;
                if (brickBehaviour.shapeIndex == 3) prefab = line4Prefab;
                if (brickBehaviour.shapeIndex == 4) prefab = cubePrefab;
                if (brickBehaviour.shapeIndex == 5) prefab = zPrefab;
                if (brickBehaviour.shapeIndex == 6) prefab = zPrefab;
                if (brickBehaviour.shapeIndex == 7) prefab = tilePrefab;
                if (brickBehaviour.shapeIndex == 8) prefab = item1Prefab;
                if (brickBehaviour.shapeIndex == 9) prefab = item2Prefab;
                if (brickBehaviour.shapeIndex == 10) prefab = item3Prefab;
                if (brickBehaviour.shapeIndex == 11) prefab = line3Prefab;
                UnityEngine.GameObject block = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)prefab);
                // Only the mesh is kept: the copy is hidden so it is not drawn before the deferred
                // Destroy takes effect.
                block.renderer.enabled = false;
                ((UnityEngine.MeshFilter)CurrentModel.gameObject.GetComponent(typeof(UnityEngine.MeshFilter))).mesh = ((UnityEngine.MeshFilter)block.GetComponent(typeof(UnityEngine.MeshFilter))).mesh;
                UnityEngine.Object.Destroy(block);
            }
        }
    }

    /// <summary>
    /// Stores the loader's prefab references as untyped objects; SpawnBlocks casts the chosen one
    /// for Instantiate.
    /// </summary>
    public void LoadPrefabs() {
        cubePrefab = Prefabs.cubePrefab;
        item1Prefab = Prefabs.item1Prefab;
        item2Prefab = Prefabs.item2Prefab;
        item3Prefab = Prefabs.item3Prefab;
        item4Prefab = Prefabs.item4Prefab;
        line3Prefab = Prefabs.line3Prefab;
        line4Prefab = Prefabs.line4Prefab;
        tilePrefab = Prefabs.tilePrefab;
        zPrefab = Prefabs.zPrefab;
    }
}
