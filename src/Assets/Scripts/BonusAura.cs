/// <summary>
/// Gives a bonus brick's aura its look. Start finds the game controller and the teleport texture
/// loader, then checks the parent brick's components. A time-warp parent gets a warp-zone object
/// placed under the aura, and its Plane children are removed. Any other recognised bonus type picks
/// one of the controller's aura materials for the Plane children, and antimatter also swaps their
/// animation clip. Last, ApplyPlaneTexture puts a shape-specific texture on the Planes based on the
/// parent's shapeIndex, so CacheTextures and brickBehaviour must be set up first.
/// </summary>
[System.Serializable]
public class BonusAura : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Stays null unless one of the component checks in Start matches; it is then put on every
    /// Plane child.
    /// </summary>
    private UnityEngine.Material auraMaterial;
    private GameController gameController;
    private BrickBehaviour brickBehaviour;
    private UnityEngine.Texture2D cubeTexture;
    private UnityEngine.Texture2D i1Texture;
    private UnityEngine.Texture2D i2Texture;
    private UnityEngine.Texture2D i3Texture;
    private UnityEngine.Texture2D i4Texture;
    private UnityEngine.Texture2D l3Texture;
    private UnityEngine.Texture2D l4Texture;
    private UnityEngine.Texture2D tTexture;
    private UnityEngine.Texture2D zTexture;
    /// <summary>
    /// Overwritten in Start by the loader found on RLD_SH.
    /// </summary>
    public AssetBundleLoader Textures;

    public void Start() {
        Textures = (AssetBundleLoader)UnityEngine.GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader));
        gameController = (GameController)UnityEngine.GameObject.Find("_main").GetComponent(typeof(GameController));
        CacheTextures();
        UnityEngine.Transform parent = transform.parent;
        if (parent) {
            brickBehaviour = (BrickBehaviour)parent.GetComponent(typeof(BrickBehaviour));
            if (parent.GetComponent("TimewarpBonusBlock")) {
                UnityEngine.GameObject warpZone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)gameController.WarpZonePrefab, transform.position, UnityEngine.Quaternion.identity);
                // The shared counter is raised before the depth is worked out, so each new zone
                // sits further along z: the first gets -2.8 - 0.2 × 1 = -3.0, the second -3.2.
                gameController.ClearedCount++;
                UnityEngine.Vector3 position = warpZone.transform.position;
                position.z = -2.8f - 0.2f * gameController.ClearedCount;
                warpZone.transform.position = position;
                // Making the zone a child of the aura means it moves with the aura and is
                // destroyed with it.
                warpZone.transform.parent = transform;
                foreach (UnityEngine.Transform child in transform) {
                    if (child.name == "Plane") UnityEngine.Object.Destroy(child.gameObject);
                }
            } else {
                // Each check is separate, so if the parent has several of these components the
                // last match wins; gold plus cursed gives the cursed material.
                if (parent.GetComponent("GoldBonusBlock")) auraMaterial = gameController.GoldAuraMaterial;
                if (parent.GetComponent("AntimatterBrick")) auraMaterial = gameController.AntimatterAuraMaterial;
                if (parent.GetComponent("BrickBonusBlock")) auraMaterial = gameController.PlutoniumAuraMaterial;
                if (parent.GetComponent("bonus_lucky_script")) auraMaterial = gameController.SpareAuraMaterial;
                if (parent.GetComponent("CursedBonus")) auraMaterial = gameController.CursedAuraMaterial;
                if (parent.GetComponent("MultidimensionalBonus")) auraMaterial = gameController.MultidimensionalAuraMaterial;
            }
        }
        foreach (UnityEngine.Transform child in transform) {
            if (child.name == "Plane") {
                child.gameObject.renderer.material = auraMaterial;
                // Antimatter swaps the default aura_anim clip for the controller's clip and starts
                // it at once.
                if (parent.GetComponent("AntimatterBrick")) {
                    child.animation.RemoveClip("aura_anim");
                    child.animation.AddClip(gameController.AntimatterAuraAnimation, "antimatter_aura");
                    child.animation.Play("antimatter_aura");
                }
            }
        }
        // Runs after the material is set, because setting a material afterwards would drop the
        // texture applied here.
        ApplyPlaneTexture();
    }

    /// <summary>
    /// Shapes 2 and 3 share the l4 texture and 5 and 6 share the z texture; any shapeIndex outside
    /// 1 to 11 returns and leaves the Planes unchanged.
    /// </summary>
    public void ApplyPlaneTexture() {
        UnityEngine.Texture2D texture;
        if (brickBehaviour.shapeIndex == 1) texture = i4Texture;
        else if (brickBehaviour.shapeIndex == 2) texture = l4Texture;
        else if (brickBehaviour.shapeIndex == 3) texture = l4Texture;
        else if (brickBehaviour.shapeIndex == 4) texture = cubeTexture;
        else if (brickBehaviour.shapeIndex == 5) texture = zTexture;
        else if (brickBehaviour.shapeIndex == 6) texture = zTexture;
        else if (brickBehaviour.shapeIndex == 7) texture = tTexture;
        else if (brickBehaviour.shapeIndex == 8) texture = i1Texture;
        else if (brickBehaviour.shapeIndex == 9) texture = i2Texture;
        else if (brickBehaviour.shapeIndex == 10) texture = i3Texture;
        else if (brickBehaviour.shapeIndex == 11) texture = l3Texture;
        else return;
        foreach (UnityEngine.Transform child in transform) {
            // Reading renderer.material gives this renderer its own copy of the material, so other
            // bricks using the controller's aura material are not changed.
            if (child.name == "Plane") child.renderer.material.SetTexture("_MainTex", texture);
        }
    }

    public void CacheTextures() {
        cubeTexture = (UnityEngine.Texture2D)Textures.cubeTeleport;
        i1Texture = (UnityEngine.Texture2D)Textures.i1Teleport;
        i2Texture = (UnityEngine.Texture2D)Textures.i2Teleport;
        i3Texture = (UnityEngine.Texture2D)Textures.i3Teleport;
        i4Texture = (UnityEngine.Texture2D)Textures.i4Teleport;
        l3Texture = (UnityEngine.Texture2D)Textures.l3Teleport;
        l4Texture = (UnityEngine.Texture2D)Textures.l4Teleport;
        tTexture = (UnityEngine.Texture2D)Textures.tTeleport;
        zTexture = (UnityEngine.Texture2D)Textures.zTeleport;
    }
}
