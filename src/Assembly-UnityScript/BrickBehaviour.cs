/// <summary>
/// Drives one piece made of child transforms named "brick", and switches on only when both the
/// application's source value and its absolute URL, with any query string cut off, equal one fixed
/// address. Each frame Update counts the brick children. When the count changes it removes the
/// physics components, lets FixedUpdate rebuild them through EnablePhysics, and splits the piece
/// into connected groups through Split and SpawnDetachedGroup. OnCollisionEnter and FixedUpdate
/// reset the settle and sleep timers that Update counts down before it freezes a resting piece and
/// records its bricks in the controller's ColorGrid. Collisions also handle landing, sparks and the
/// impact sound.
/// </summary>
[System.Serializable]
public class BrickBehaviour : UnityEngine.MonoBehaviour {
    /// <summary>
    /// True while the piece has yet to land. The first qualifying collision clears it, and if the
    /// object is disabled while it is still set, a respawn is requested anyway.
    /// </summary>
    public bool pendingRelease;
    public int shapeIndex;
    /// <summary>
    /// Number of brick children at the last change. It starts at 0, so the first Update always
    /// takes the change branch, skips Split and sets up physics for the first time.
    /// </summary>
    private int brickCount;
    private object baseResource;
    private GameController gameController;
    private control controller;
    private object detailPrefab;
    private object sparksPrefab;
    /// <summary>
    /// Set to 1 after any impact faster than 0.5 and counted down in Update; isSettled turns true
    /// again once it reaches zero.
    /// </summary>
    public float settleTimer;
    /// <summary>
    /// Counted down in Update and reset to 2.5 by FixedUpdate whenever the body still moves
    /// noticeably, so it runs out only after 2.5 seconds of near rest.
    /// </summary>
    public float sleepTimer;
    public int counter;
    public AssetBundleLoader prefabLibrary;
    public LevelLoader levelAudio;
    public GameOptions optionsSettings;
    /// <summary>
    /// Most recent object created by SpawnDetachedGroup or ShatterBricks, held here while the spawn
    /// code configures it and adds it to Blocks.
    /// </summary>
    public object newDetachedBrick;
    /// <summary>
    /// Result of the latest half-unit height test in Update; it gates the freeze and the grid
    /// write.
    /// </summary>
    private bool isAligned;
    /// <summary>
    /// First child named brick, found once and then cached; its height is the sample used for the
    /// alignment test.
    /// </summary>
    private object referenceBrick;
    /// <summary>
    /// False from a fast impact until settleTimer runs out; Update needs it true before it freezes
    /// the piece.
    /// </summary>
    public bool isSettled;
    /// <summary>
    /// Set by Update after the old Rigidbody and joint are destroyed; FixedUpdate uses it to call
    /// EnablePhysics once.
    /// </summary>
    private bool needsPhysics;
    /// <summary>
    /// Joint created by EnablePhysics; Update destroys it together with the Rigidbody whenever the
    /// brick count changes.
    /// </summary>
    private UnityEngine.ConfigurableJoint joint;
    private UnityEngine.AudioClip brickClip;
    public BrickBehaviour() {
    }
    /// <summary>
    /// Looks up the shared scene objects, takes the effect prefabs from the library, starts settled
    /// with a full sleep timer, and prepares the impact sound.
    /// </summary>
    public virtual void Start() {
        // Everything below runs only when the source value and the absolute URL, each cut at the
        // first question mark, both equal the same fixed address; otherwise none of these
        // references are set.
        if (UnityEngine.Application.srcValue.Split(new char[]{"?"[0]})[0] == "http://chat.kongregate.com/gamez/0010/4957/live/fixfree.unity3d" && UnityEngine.Application.absoluteURL.Split(new char[]{"?"[0]})[0] == "http://chat.kongregate.com/gamez/0010/4957/live/fixfree.unity3d") {
            this.optionsSettings = (GameOptions)(object)UnityEngine.GameObject.Find("_options").GetComponent(typeof(GameOptions));
            this.gameController = (GameController)(object)UnityEngine.GameObject.Find("_main").GetComponent(typeof(GameController));
            this.prefabLibrary = (AssetBundleLoader)(object)UnityEngine.GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader));
            // The level's loader object is found by name, "RLD" followed by the current level
            // index, so index 3 looks up "RLD3".
            this.levelAudio = (LevelLoader)(object)UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("RLD", this.gameController.LevelIndex.ToString())).GetComponent(typeof(LevelLoader));
            this.baseResource = UnityEngine.Resources.Load("b");
            this.controller = (control)(object)((UnityEngine.Component)this).GetComponent(typeof(control));
            this.detailPrefab = this.prefabLibrary.detailPrefab;
            this.sparksPrefab = this.prefabLibrary.sparksPrefab;
            // The piece starts settled, so at first only the 2.5 second sleep timer delays the
            // freeze check.
            this.isSettled = true;
            this.sleepTimer = 2.5f;
            // The theme entry for the current level supplies modelSet and materialSet through
            // dynamic property reads. LoadClip must run before SetupAudio, which assigns the clip
            // that LoadClip stores.
            this.LoadClip(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(
                        this.gameController.ThemeList[this.gameController.LevelIndex],
                "modelSet")), Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(
                        this.gameController.ThemeList[this.gameController.LevelIndex],
                "materialSet")));
            this.SetupAudio();
        }
    }
    /// <summary>
    /// While TrackPositions is on, this first runs the rest check. It then reacts to a change in
    /// the number of brick children. Last, it removes the piece from Blocks and destroys it when
    /// the piece is empty, or when play has stopped while the piece has not landed.
    /// </summary>
    public virtual void Update() {
        if (this.gameController.TrackPositions) {
            this.settleTimer = this.settleTimer - UnityEngine.Time.deltaTime;
            if (!(this.settleTimer > 0)) this.isSettled = true;
            this.sleepTimer = this.sleepTimer - UnityEngine.Time.deltaTime;
            // The freeze path needs all four conditions: the sleep timer has expired, the piece
            // has landed (tag inactive_brick), a Rigidbody is present, and there has been no fast
            // impact in the last second.
            if (!(this.sleepTimer > 0) && this.gameObject.tag == "inactive_brick" && (bool)(UnityEngine.Object)this.rigidbody && this.isSettled) {
                this.isAligned = true;
                if (this.isAligned) {
                    // The reference brick is searched for only while none is cached, and the first
                    // child named brick wins.
                    if (!Boo.Lang.Runtime.RuntimeServices.ToBool(this.referenceBrick)) {
                        System.Collections.IEnumerator iterator =
                                        UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
                        while (iterator.MoveNext()) {
                            UnityEngine.Transform brick =
                                                (UnityEngine.Transform)(object)Boo.Lang.Runtime.RuntimeServices.Coerce(
                                                    iterator.Current, typeof(UnityEngine.Transform));
                            if (!Boo.Lang.Runtime.RuntimeServices.ToBool(this.referenceBrick) && (((UnityEngine.Object)brick).name == "brick")) {
                                this.referenceBrick = brick;
                                UnityScript.Lang.UnityRuntimeServices.Update(iterator, (object)brick);
                            }
                        }
                    }
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(this.referenceBrick)) {
                        this.isAligned = false;
                        // Fractional part of the reference brick's height, taken as |y −
                        // floor(y)|. y = 2.47 gives 0.47, while y = −3.2 gives 0.8 because floor
                        // is −4.
                        float offset = 0;
                        offset = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.Mathf), "Abs", new object[] {
                                    Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                                UnityScript.Lang.UnityRuntimeServices.GetProperty(
                                    UnityScript.Lang.UnityRuntimeServices.GetProperty(
                                        UnityScript.Lang.UnityRuntimeServices.GetProperty(this.referenceBrick, "transform"),
                                    "position"),
                                "y"), (object)UnityEngine.Mathf.Floor(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(
                                    UnityScript.Lang.UnityRuntimeServices.GetProperty(
                                        UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.referenceBrick, "transform"),
                                    "position"),"y"))))
                                }, typeof(UnityEngine.MonoBehaviour)));
                        // Only a fraction from 0.35 to 0.65, ends included, counts as aligned, so
                        // 0.47 passes while 0.8 or 0.1 fail.
                        if (!(offset < 0.35f) && !(offset > 0.65f)) this.isAligned = true;
                    }
                }
                // A resting, aligned piece is frozen only once Blocks holds at least 7 entries.
                // Freezing makes the body kinematic so physics stops moving it, until a collision
                // faster than 0.5 clears isKinematic again.
                if (this.isAligned && (this.gameController.Blocks.length >= 7)) {
                    this.rigidbody.isKinematic = true;
                    System.Collections.IEnumerator iterator =
                                    UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
                    while (iterator.MoveNext()) {
                        UnityEngine.Transform current =
                                            (UnityEngine.Transform)(object)Boo.Lang.Runtime.RuntimeServices.Coerce(iterator.Current,
                            typeof(UnityEngine.Transform));
                        // Each brick child is written into ColorGrid at the cell under its
                        // position.
                        if (((UnityEngine.Object)current).name == "brick") {
                            int column = 0;
                            int row = 0;
                            // Column is floor(x) + 5 and row is floor(y) + 10, clamped to 0–9 and
                            // 0–19. x = −5.3 gives −6 + 5 = −1, which is clamped to 0, and y = 9.6
                            // gives 9 + 10 = 19.
                            column = checked((int)(UnityEngine.Mathf.Floor(current.position.x) + 5));
                            UnityScript.Lang.UnityRuntimeServices.Update(iterator, (object)current);
                            row = checked((int)(UnityEngine.Mathf.Floor(current.position.y) + 10));
                            UnityScript.Lang.UnityRuntimeServices.Update(iterator, (object)current);
                            if (column > 9) column = 9;
                            if (column < 0) column = 0;
                            if (row > 19) row = 19;
                            if (row < 0) row = 0;
                            // The cell stores the brick Transform itself, and a later brick that
                            // maps to the same cell overwrites it.
                            this.gameController.ColorGrid[row][column] = (object)current;
                            UnityScript.Lang.UnityRuntimeServices.Update(iterator, (object)current);
                        }
                    }
                }
            }
        }
        // A change in the number of brick children starts the rebuild. When the previous count was
        // nonzero, objects tagged mdl that are direct children are destroyed, and the remaining
        // bricks are split into separate pieces.
        if (this.brickCount != this.CountBricks()) {
            if (this.brickCount != 0) {
                UnityEngine.GameObject[] models = UnityEngine.GameObject.FindGameObjectsWithTag("mdl");
                int index = 0;
                UnityEngine.GameObject[] found = models;
                for (int count = ((System.Array)found).Length; index < count; index = (index + 1)) {
                    if ((UnityEngine.Object)found[index].transform.parent == (UnityEngine.Object)this.transform) UnityEngine.Object.Destroy((UnityEngine.Object)found[index].gameObject);
                }
                this.Split();
            }
            // The count is refreshed before physics is rebuilt. The Rigidbody and joint are
            // destroyed here and re-created from FixedUpdate, because Destroy only takes effect
            // after the current frame's updates.
            this.brickCount = this.CountBricks();
            UnityEngine.Object.Destroy((UnityEngine.Object)this.joint);
            UnityEngine.Object.Destroy((UnityEngine.Object)this.rigidbody);
            this.needsPhysics = true;
        }
        // An empty piece removes its own entry from the shared Blocks list before it destroys
        // itself.
        if (CountBricks() == 0) {
            int i = 0;
            for (; i < this.gameController.Blocks.length; i = (i + 1)) {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.gameController.Blocks[i], (object)this.gameObject)) this.gameController.Blocks.RemoveAt(i);
            }
            UnityEngine.Object.Destroy((UnityEngine.Object)this.gameObject);
        }
        // When play stops, pieces that never landed are removed the same way, while landed pieces
        // tagged inactive_brick are left in place.
        if (!this.gameController.IsPlaying && !(this.gameObject.tag == "inactive_brick")) {
            int i = 0;
            for (; i < this.gameController.Blocks.length; i = i + 1) {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.gameController.Blocks[i],
                    (object)this.gameObject)) this.gameController.Blocks.RemoveAt(i);
            }
            UnityEngine.Object.Destroy((UnityEngine.Object)this.gameObject);
        }
    }
    /// <summary>
    /// Splits the brick children into groups joined edge to edge and hands each group to
    /// SpawnDetachedGroup, which moves the group's bricks to a new object. Every brick first seeds
    /// a one-brick group. Each group whose seed is still unclaimed then grows by pulling in
    /// unclaimed bricks exactly one unit above, below, left or right of a member, within 0.2.
    /// </summary>
    public virtual void Split() {
        UnityScript.Lang.Array groups = new UnityScript.Lang.Array();
        System.Collections.IEnumerator childIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
        while (childIterator.MoveNext()) {
            UnityEngine.Transform child = (UnityEngine.Transform)(object)Boo.Lang.Runtime.RuntimeServices.Coerce(childIterator.Current, typeof(UnityEngine.Transform));
            UnityScript.Lang.Array group = new UnityScript.Lang.Array();
            if (((UnityEngine.Object)child).name == "brick") {
                group.Push((object)child);
                UnityScript.Lang.UnityRuntimeServices.Update(childIterator, (object)child);
                groups.Push((object)group);
            }
        }
        // Pool of unclaimed bricks. A brick leaves it when it becomes a seed or joins a group.
        UnityScript.Lang.Array remaining = new UnityScript.Lang.Array();
        System.Collections.IEnumerator brickIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
        while (brickIterator.MoveNext()) {
            UnityEngine.Transform child = (UnityEngine.Transform)(object)Boo.Lang.Runtime.RuntimeServices.Coerce(brickIterator.Current, typeof(UnityEngine.Transform));
            if (((UnityEngine.Object)child).name == "brick") {
                remaining.Push((object)child);
                UnityScript.Lang.UnityRuntimeServices.Update(brickIterator, (object)child);
            }
        }
        System.Collections.IEnumerator groupIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(groups);
        while (groupIterator.MoveNext()) {
            object current = groupIterator.Current;
            bool found = false;
            int foundIndex = 0;
            int length = remaining.length;
            // Searches the pool for the group's seed, its element 0. A seed already taken by an
            // earlier group is not found, and that group is left as it is.
            for (int i = 0; i < length; i = (int)(i + 1)) {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(current, string.Empty, new object[] {
                                    (object)0
                                }), (object)remaining[(int)i])) {
                    found = true;
                    foundIndex = (int)i;
                }
            }
            if (found) {
                remaining.RemoveAt((int)foundIndex);
                // Three passes over the group's members let bricks that touch only members added
                // in an earlier pass join as well.
                for (int pass = 0; pass < 3; pass = (int)(pass + 1)) {
                    System.Collections.IEnumerator memberIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(current);
                    UnityScript.Lang.UnityRuntimeServices.Update(groupIterator, current);
                    while (memberIterator.MoveNext()) {
                        object member = memberIterator.Current;
                        int remainingCount = remaining.length;
                        for (int j = 0; j < remainingCount; j = (int)(j + 1)) {
                            bool adjacent = false;
                            // Adjacency is tested four ways. Each test needs one coordinate equal
                            // and the other off by exactly 1, both within 0.2. A member at (2, 3)
                            // is adjacent to a pool brick at (2, 2) because 3 is within 0.2 of 2 +
                            // 1, while a diagonal neighbour at (3, 2) passes none of the four
                            // tests.
                            if (this.IsWithin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(member, "position"), "x")), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(remaining[(int)j], "position"), "x")), 0.2f) && this.IsWithin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(member, "position"), "y")), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(remaining[(int)j], "position"), "y"), (object)1)), 0.2f)) {
                                adjacent = true;
                            }
                            if (this.IsWithin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(member, "position"), "x")), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(remaining[(int)j], "position"), "x")), 0.2f) && this.IsWithin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(member, "position"), "y")), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(remaining[(int)j], "position"), "y"), (object)1)), 0.2f)) {
                                adjacent = true;
                            }
                            if (this.IsWithin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(member, "position"), "x")), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(remaining[(int)j], "position"), "x"), (object)1)), 0.2f) && this.IsWithin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(member, "position"), "y")), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(remaining[(int)j], "position"), "y")), 0.2f)) {
                                adjacent = true;
                            }
                            if (this.IsWithin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(member, "position"), "x")), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(remaining[(int)j], "position"), "x"), (object)1)), 0.2f) && this.IsWithin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(member, "position"), "y")), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(remaining[(int)j], "position"), "y")), 0.2f)) {
                                adjacent = true;
                            }
                            if (adjacent) {
                                UnityScript.Lang.UnityRuntimeServices.Invoke(current, "Push", new object[] {
                                    remaining[(int)j]
                                }, typeof(UnityEngine.MonoBehaviour));
                                UnityScript.Lang.UnityRuntimeServices.Update(groupIterator, current);
                                // Removing the claimed brick shifts later entries down, so j and
                                // the loop bound step back to check the element that is now at j.
                                remaining.RemoveAt((int)j);
                                j = (int)(j - 1);
                                remainingCount = (int)(remainingCount - 1);
                            }
                        }
                    }
                }
            }
        }
        // Every group is spawned, including those whose seed was taken by another group.
        // SpawnDetachedGroup moves only bricks still parented to this object, so no brick is moved
        // twice.
        System.Collections.IEnumerator spawnIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(groups);
        while (spawnIterator.MoveNext()) {
            object current = spawnIterator.Current;
            this.SpawnDetachedGroup((UnityScript.Lang.Array)(object)Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityScript.Lang.Array)));
            UnityScript.Lang.UnityRuntimeServices.Update(spawnIterator, current);
        }
    }
    /// <summary>
    /// Returns true when value lies within tolerance of target, ends included: 3.15 against 3.0
    /// with 0.2 passes, and 3.25 does not. The test is written as "not greater than", so a NaN
    /// difference also returns true.
    /// </summary>
    public virtual bool IsWithin(float value, float target, float tolerance) {
        bool flag = false;
        flag = false;
        if (!(UnityEngine.Mathf.Abs(value - target) > tolerance)) {
            flag = true;
        }
        return flag;
    }
    /// <summary>
    /// Creates a new piece from the detail prefab at this object's position and rotation, names it
    /// new_det and tags it as landed. It reparents the group's bricks to the new piece, copies this
    /// piece's model and bonus components onto it, and registers it in Blocks. The group array is
    /// emptied along the way.
    /// </summary>
    public virtual void SpawnDetachedGroup(UnityScript.Lang.Array group) {
        this.newDetachedBrick = UnityEngine.Object.Instantiate((UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.detailPrefab, typeof(UnityEngine.Object)), this.transform.position, this.transform.rotation);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.newDetachedBrick, "name", (object)"new_det");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.newDetachedBrick, "tag", (object)"inactive_brick");
        int num = group.length;
        // Each outer pass handles only the entry at the front of the group and then shifts it off.
        // After group.length passes, every entry has been handled once and the array is empty.
        for (int i = 0; i < num; i = (int)(i + 1)) {
            int count = 0;
            System.Collections.IEnumerator iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(group);
            while (iterator.MoveNext()) {
                object current = iterator.Current;
                if ((int)count == 0) {
                    // Only bricks still parented to this object are moved, which skips bricks
                    // already taken by another group.
                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(current, "transform"), "parent"), (object)this.transform)) {
                        object newParent = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.newDetachedBrick, "transform");
                        object brickTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(current, "transform");
                        Boo.Lang.Runtime.RuntimeServices.SetProperty(brickTransform, "parent", newParent);
                        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {
                            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(current, "transform", brickTransform)
                        });
                        UnityScript.Lang.UnityRuntimeServices.Update(iterator, current);
                    }
                    group.Shift();
                }
                count = (int)(count + 1);
            }
        }
        // The new piece's control component is armed, and a BrickModelController is added before
        // its mirrorSides is set.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(this.newDetachedBrick, "GetComponent", new object[] {
                    typeof(control)
                }), "armed", (object)true);
        UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                    typeof(BrickModelController)
                }, typeof(UnityEngine.MonoBehaviour));
        // mirrorSides comes from LevelBuilder.HasLightModel when this object has a LevelBuilder,
        // and from this object's own BrickModelController when it has one. If both exist, the
        // second assignment wins.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).GetComponent(typeof(LevelBuilder)))) {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(this.newDetachedBrick, "GetComponent", new object[] {
                        typeof(BrickModelController)
                    }), "mirrorSides", (object)UnityScript.Lang.UnityRuntimeServices.GetProperty(((UnityEngine.Component)this).GetComponent(typeof(LevelBuilder)), "HasLightModel"));
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).GetComponent(typeof(BrickModelController)))) {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(this.newDetachedBrick, "GetComponent", new object[] {
                        typeof(BrickModelController)
                    }), "mirrorSides", (object)UnityScript.Lang.UnityRuntimeServices.GetProperty(((UnityEngine.Component)this).GetComponent(typeof(BrickModelController)), "mirrorSides"));
        }
        // Each bonus component found by name on this object is added by name to the new piece, so
        // the bonus behaviour carries over to split pieces.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("GoldBonusBlock"))) {
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                        "GoldBonusBlock"
                    }, typeof(UnityEngine.MonoBehaviour));
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("AntimatterBrick"))) {
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                        "AntimatterBrick"
                    }, typeof(UnityEngine.MonoBehaviour));
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("BrickBonusBlock"))) {
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                        "BrickBonusBlock"
                    }, typeof(UnityEngine.MonoBehaviour));
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("CursedBonus"))) {
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                        "CursedBonus"
                    }, typeof(UnityEngine.MonoBehaviour));
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("TimewarpBonusBlock"))) {
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                        "TimewarpBonusBlock"
                    }, typeof(UnityEngine.MonoBehaviour));
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("MultidimensionalBonus"))) {
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                        "MultidimensionalBonus"
                    }, typeof(UnityEngine.MonoBehaviour));
        }
        // The new piece joins the shared list that Update's threshold of 7 counts.
        this.gameController.Blocks.Push(this.newDetachedBrick);
    }
    /// <summary>
    /// Breaks the piece apart completely. It plays one instance of the controller's
    /// MultidimensionalSoundPrefab at the configured volume and mute state. It then gives every
    /// brick child its own new piece, configured the same way as in SpawnDetachedGroup.
    /// </summary>
    public virtual void ShatterBricks() {
        object soundObject = null;
        soundObject = UnityEngine.Object.Instantiate((UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.gameController.MultidimensionalSoundPrefab, typeof(UnityEngine.Object)));
        float single = this.optionsSettings.scaledVolume;
        object volumeSource = UnityScript.Lang.UnityRuntimeServices.GetProperty(soundObject, "audio");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(volumeSource, "volume", (object)single);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(soundObject, "audio", volumeSource)
        });
        bool flag = this.optionsSettings.muted;
        object muteSource = UnityScript.Lang.UnityRuntimeServices.GetProperty(soundObject, "audio");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(muteSource, "mute", (object)flag);
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {
            new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(soundObject, "audio", muteSource)
        });
        // Brick children are collected into a separate array before any is reparented, so the
        // moves do not alter the child list while it is being walked.
        UnityScript.Lang.Array array = new UnityScript.Lang.Array();
        System.Collections.IEnumerator childIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
        while (childIterator.MoveNext()) {
            UnityEngine.Transform transform = (UnityEngine.Transform)(object)Boo.Lang.Runtime.RuntimeServices.Coerce(childIterator.Current, typeof(UnityEngine.Transform));
            if (((UnityEngine.Object)transform).name == "brick") {
                array.Push((object)transform);
                UnityScript.Lang.UnityRuntimeServices.Update(childIterator, (object)transform);
            }
        }
        System.Collections.IEnumerator brickIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(array);
        while (brickIterator.MoveNext()) {
            object current = brickIterator.Current;
            // One new piece is made per brick, so a piece of four bricks yields four single-brick
            // pieces, each tagged inactive_brick and pushed to Blocks.
            this.newDetachedBrick = UnityEngine.Object.Instantiate((UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.detailPrefab, typeof(UnityEngine.Object)), this.transform.position, this.transform.rotation);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.newDetachedBrick, "name", (object)"new_det");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.newDetachedBrick, "tag", (object)"inactive_brick");
            object newParent = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.newDetachedBrick, "transform");
            object brickTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(current, "transform");
            Boo.Lang.Runtime.RuntimeServices.SetProperty(brickTransform, "parent", newParent);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {
                new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(current, "transform", brickTransform)
            });
            UnityScript.Lang.UnityRuntimeServices.Update(brickIterator, current);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(this.newDetachedBrick, "GetComponent", new object[] {
                        typeof(control)
                    }), "armed", (object)true);
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                        typeof(BrickModelController)
                    }, typeof(UnityEngine.MonoBehaviour));
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).GetComponent(typeof(LevelBuilder)))) {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(this.newDetachedBrick, "GetComponent", new object[] {
                            typeof(BrickModelController)
                        }), "mirrorSides", (object)UnityScript.Lang.UnityRuntimeServices.GetProperty(((UnityEngine.Component)this).GetComponent(typeof(LevelBuilder)), "HasLightModel"));
            }
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).GetComponent(typeof(BrickModelController)))) {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(this.newDetachedBrick, "GetComponent", new object[] {
                            typeof(BrickModelController)
                        }), "mirrorSides", (object)UnityScript.Lang.UnityRuntimeServices.GetProperty(((UnityEngine.Component)this).GetComponent(typeof(BrickModelController)), "mirrorSides"));
            }
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("GoldBonusBlock"))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                            "GoldBonusBlock"
                        }, typeof(UnityEngine.MonoBehaviour));
            }
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("AntimatterBrick"))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                            "AntimatterBrick"
                        }, typeof(UnityEngine.MonoBehaviour));
            }
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("BrickBonusBlock"))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                            "BrickBonusBlock"
                        }, typeof(UnityEngine.MonoBehaviour));
            }
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("CursedBonus"))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                            "CursedBonus"
                        }, typeof(UnityEngine.MonoBehaviour));
            }
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("TimewarpBonusBlock"))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                            "TimewarpBonusBlock"
                        }, typeof(UnityEngine.MonoBehaviour));
            }
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(((UnityEngine.Component)this).gameObject.GetComponent("MultidimensionalBonus"))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.newDetachedBrick, "AddComponent", new object[] {
                            "MultidimensionalBonus"
                        }, typeof(UnityEngine.MonoBehaviour));
            }
            this.gameController.Blocks.Push(this.newDetachedBrick);
        }
    }
    /// <summary>
    /// While the piece is tracked and moving, this keeps the sleep timer at 2.5. Any linear
    /// velocity component above 0.4, or an angular speed above 5, resets it, so a freeze needs 2.5
    /// seconds below both limits. It also performs the deferred EnablePhysics that Update
    /// requested.
    /// </summary>
    public virtual void FixedUpdate() {
        if ((bool)this.rigidbody && this.gameController.TrackPositions && ((UnityEngine.Mathf.Abs(this.rigidbody.velocity.x) > 0.4f) || (UnityEngine.Mathf.Abs(this.rigidbody.velocity.y) > 0.4f) || (UnityEngine.Mathf.Abs(this.rigidbody.velocity.z) > 0.4f) || this.rigidbody.angularVelocity.magnitude > 5f)) {
            this.sleepTimer = 2.5f;
        }
        // The flag is cleared straight away so the Rigidbody and joint are added only once per
        // request.
        if (this.needsPhysics) {
            this.EnablePhysics();
            this.needsPhysics = false;
        }
    }
    /// <summary>
    /// Counts direct children named exactly brick; deeper descendants and other names are ignored.
    /// Update compares this count with brickCount every frame.
    /// </summary>
    public virtual int CountBricks() {
        int num = 0;
        System.Collections.IEnumerator iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
        while (iterator.MoveNext()) {
            UnityEngine.Transform child = (UnityEngine.Transform)(object)Boo.Lang.Runtime.RuntimeServices.Coerce(iterator.Current, typeof(UnityEngine.Transform));
            if (((UnityEngine.Object)child).name == "brick") {
                num = num + 1;
            }
        }
        return num;
    }
    /// <summary>
    /// Adds a fresh Rigidbody and ConfigurableJoint. The joint works in world space, with z motion
    /// and rotation about x and y locked, so the piece stays in its plane while it can slide in x
    /// and y and spin about z.
    /// </summary>
    public virtual void EnablePhysics() {
        this.gameObject.AddComponent(typeof(UnityEngine.Rigidbody));
        this.gameObject.rigidbody.mass = 0.45f;
        this.gameObject.rigidbody.angularDrag = 0.1f;
        this.gameObject.rigidbody.drag = 0.1f;
        // Only a piece that has not landed gets interpolation; landing turns it off again in
        // OnCollisionEnter.
        if (this.gameObject.tag != "inactive_brick") {
            this.gameObject.rigidbody.interpolation = UnityEngine.RigidbodyInterpolation.Interpolate;
        }
        this.joint = (UnityEngine.ConfigurableJoint)(object)this.gameObject.AddComponent(typeof(UnityEngine.ConfigurableJoint));
        this.joint.zMotion = UnityEngine.ConfigurableJointMotion.Locked;
        this.joint.angularXMotion = UnityEngine.ConfigurableJointMotion.Locked;
        this.joint.angularYMotion = UnityEngine.ConfigurableJointMotion.Locked;
        this.joint.configuredInWorldSpace = true;
        float val;
        // Pieces tagged wild or wild2 get limited linear motion on all three axes and no rotation
        // at all. The soft limit spring is 40 for wild and 500 for wild2.
        if (this.gameObject.tag == "wild") {
            this.joint.xMotion = UnityEngine.ConfigurableJointMotion.Limited;
            this.joint.yMotion = UnityEngine.ConfigurableJointMotion.Limited;
            this.joint.zMotion = UnityEngine.ConfigurableJointMotion.Limited;
            this.joint.angularZMotion = UnityEngine.ConfigurableJointMotion.Locked;
            val = 40f;
            // SoftJointLimit is a struct, so it is copied, changed and assigned back; changing the
            // copy alone would not reach the joint.
            UnityEngine.SoftJointLimit linearLimit = this.joint.linearLimit;
            linearLimit.spring = val;
            this.joint.linearLimit = linearLimit;
        }
        float num3;
        if (this.gameObject.tag == "wild2") {
            this.joint.xMotion = UnityEngine.ConfigurableJointMotion.Limited;
            this.joint.yMotion = UnityEngine.ConfigurableJointMotion.Limited;
            this.joint.zMotion = UnityEngine.ConfigurableJointMotion.Limited;
            this.joint.angularZMotion = UnityEngine.ConfigurableJointMotion.Locked;
            num3 = 500f;
            UnityEngine.SoftJointLimit limit3 = this.joint.linearLimit;
            limit3.spring = num3;
            this.joint.linearLimit = limit3;
        }
    }
    /// <summary>
    /// Handles four separate reactions to a contact: sparks on hard impacts, landing of a piece
    /// that is still pendingRelease, waking a tracked piece so it must settle again, and an impact
    /// sound against the ground, walls or other pieces.
    /// </summary>
    public virtual void OnCollisionEnter(UnityEngine.Collision collision) {
        // Sparks need a relative speed above 30 and the current level's theme to have impactSparks
        // set. They spawn at the first contact point, moved 0.5 towards negative z.
        if (!((collision.relativeVelocity.magnitude <= 30f)) && Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this.gameController.LevelIndex], "impactSparks"))) {
            UnityEngine.ContactPoint contactPoint = collision.contacts[0];
            UnityEngine.Quaternion identity = UnityEngine.Quaternion.identity;
            UnityEngine.Vector3 position = contactPoint.point + new UnityEngine.Vector3(0f, 0f, -0.5f);
            // The spawn height is clamped to no lower than −9.8, so a contact at y = −10.3 spawns
            // sparks at −9.8.
            if (!(position.y >= -9.8f)) {
                position.y = -9.8f;
            }
            UnityEngine.Object.Instantiate((UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.sparksPrefab, typeof(UnityEngine.Object)), position, identity);
        }
        // A landing counts against the ground, a landed piece, or a wild or wild2 piece; walls do
        // not count. It clears pendingRelease so this runs only once, schedules a respawn, marks
        // the control component landed and retags this piece as inactive_brick.
        if (this.pendingRelease && (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "ground") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "inactive_brick") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "wild") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "wild2"))) {
            this.pendingRelease = false;
            this.gameController.RespawnScheduled = true;
            this.controller.landed = true;
            ((UnityEngine.Component)this).tag = "inactive_brick";
            this.gameObject.rigidbody.interpolation = UnityEngine.RigidbodyInterpolation.None;
        }
        // Any tracked impact faster than 0.5 unfreezes the body and restarts the one-second settle
        // countdown, so Update cannot freeze the piece until it has calmed again.
        if (this.gameController.TrackPositions && (collision.relativeVelocity.magnitude > 0.5f)) {
            this.rigidbody.isKinematic = false;
            this.isSettled = false;
            this.settleTimer = 1;
        }
        // The impact sound needs a hit on the ground, a wall, a landed piece, wild or wild2. This
        // source must not already be playing, and the relative speed must be above 5.
        if ((((((Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "ground") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "wall")) || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "inactive_brick")) || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "wild")) || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "wild2"))) && (!((UnityEngine.Component)this).audio.isPlaying && collision.relativeVelocity.magnitude > 5f)) {
            // Pitch rises with impact speed as 0.8 + 0.02 × speed, so 10 gives 1.0 and 30 gives
            // 1.4. The plutonium clip keeps its own pitch.
            if ((UnityEngine.Object)((UnityEngine.Component)this).audio.clip != (UnityEngine.Object)this.gameController.PlutoniumSound) {
                ((UnityEngine.Component)this).audio.pitch = 0.8f + (collision.relativeVelocity.magnitude * 0.02f);
            }
            ((UnityEngine.Component)this).audio.volume = (this.optionsSettings.scaledVolume * 0.8f);
            ((UnityEngine.Component)this).audio.mute = this.optionsSettings.muted;
            // While the controller's IsShaking is set, other impacts stay silent. The first piece
            // to play sets it, with a ShakeTimer of 0.2 seconds.
            if (!this.gameController.IsShaking) {
                ((UnityEngine.Component)this).audio.Play();
                this.gameController.IsShaking = true;
                this.gameController.ShakeTimer = 0.2f;
            }
        }
    }
    /// <summary>
    /// Stores the brick sound of the current level's LevelLoader, coerced to an AudioClip, for
    /// SetupAudio to attach.
    /// </summary>
    public virtual void LoadClip(int soundSet, int soundIndex) {
        this.brickClip = (UnityEngine.AudioClip)(object)Boo.Lang.Runtime.RuntimeServices.Coerce(this.levelAudio.brickSound, typeof(UnityEngine.AudioClip));
    }
    /// <summary>
    /// Adds the AudioSource that OnCollisionEnter plays, holding the clip from LoadClip. It does
    /// not play on awake, and a minDistance of 400 keeps it at full volume up to 400 units away.
    /// </summary>
    public virtual void SetupAudio() {
        this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
        ((UnityEngine.Component)this).audio.clip = this.brickClip;
        ((UnityEngine.Component)this).audio.playOnAwake = false;
        ((UnityEngine.Component)this).audio.minDistance = 400f;
    }
    /// <summary>
    /// A piece disabled before it lands still requests the next respawn, just as landing would.
    /// </summary>
    public virtual void OnDisable() {
        if (this.pendingRelease) {
            this.gameController.RespawnScheduled = true;
        }
    }
    public virtual void Main() {
    }
}
