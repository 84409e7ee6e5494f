/*
 * Turns a brick into a bonus block. On start it paints its model child with a loaded material and
 * swaps the mesh of its tagged model child for one chosen by the brick's shape index. While it
 * touches another bonus block and the two hold five or more children named brick between them,
 * each contact outside a 2-second cooldown adds to a combo and plays sounds. Update counts the
 * timers down and awards one plutonium to the game controller when the combo reaches four. It
 * resets the combo once the 2.5-second window lapses.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BrickBonusBlock : MonoBehaviour
{
	private BrickBehaviour brick;
	
	public LevelLoader blockPrefabs;
	
	private GameController gameController;
	
	public Material brickMaterial;
	
	public Transform modelTransform;
	
	/// <summary>
	/// Prefab references copied from the level loader by CachePrefabs; ReplaceModels instantiates
	/// one of them only to borrow its mesh.
	/// </summary>
	private object cubeModel;
	
	private object item1Model;
	
	private object item2Model;
	
	private object item3Model;
	
	private object item4Model;
	
	private object line3Model;
	
	private object line4Model;
	
	private object tileModel;
	
	private object zModel;
	
	/// <summary>
	/// Seconds left in the combo window; each counted contact sets it back to 2.5, and Update
	/// counts it down.
	/// </summary>
	private float comboTimer;
	
	private bool comboActive;
	
	/// <summary>
	/// Seconds before another contact may count; each counted contact sets it to 2, so counted
	/// contacts come at least 2 seconds apart.
	/// </summary>
	private float cooldownTimer;
	
	private bool cooldownActive;
	
	/// <summary>
	/// Counted contacts in the current combo. At 4 it awards plutonium, then it is pushed to 5 so
	/// the award does not repeat.
	/// </summary>
	private int comboCount;
	
	public virtual void Start()
	{
		gameController = (GameController) GameObject.Find("_main").GetComponent(typeof(GameController));
		blockPrefabs = (LevelLoader) GameObject.Find("RLD1").GetComponent(typeof(LevelLoader));
		brick = (BrickBehaviour) gameObject.GetComponent(typeof(BrickBehaviour));
		// The loaded material goes on each direct child named model; other children keep their
		// material.
		brickMaterial = (Material) Resources.Load("BonusBlocks/bonus_plutonium_mat");
		IEnumerator children = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
		while (children.MoveNext())
		{
			Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(children.Current, typeof(Transform));
			if (child.name == ("model"))
			{
				child.renderer.material = brickMaterial;
				global::UnityScript.Lang.UnityRuntimeServices.Update(children, child);
			}
		}
		// Prefabs must be cached first, because ReplaceModels reads the cached fields.
		CachePrefabs();
		ReplaceModels();
		audio.clip = gameController.PlutoniumSound;
	}
	
	public virtual void ReplaceModels()
	{
		// The tag search covers the whole scene, so only matches that are direct children of this
		// block are changed.
		GameObject[] taggedModels = GameObject.FindGameObjectsWithTag("mdl");
		int i = 0;
		GameObject[] arr = taggedModels;
		for (int len = arr.Length; i < len; i = i + 1)
		{
			GameObject candidate = arr[i];
			if (candidate.transform.parent == transform)
			{
				modelTransform = candidate.transform;
				object instance = null;
				// Shape indices 2 and 3 share the line4 model, and 5 and 6 share the z model.
				if (brick.shapeIndex == 1)
				{
					instance = Instantiate((UnityEngine.Object) (item4Model));
				}
				if (brick.shapeIndex == 2)
				{
					instance = Instantiate((UnityEngine.Object) (line4Model));
				}
				if (brick.shapeIndex == 3)
				{
					instance = Instantiate((UnityEngine.Object) (line4Model));
				}
				if (brick.shapeIndex == 4)
				{
					instance = Instantiate((UnityEngine.Object) (cubeModel));
				}
				if (brick.shapeIndex == 5)
				{
					instance = Instantiate((UnityEngine.Object) (zModel));
				}
				if (brick.shapeIndex == 6)
				{
					instance = Instantiate((UnityEngine.Object) (zModel));
				}
				if (brick.shapeIndex == 7)
				{
					instance = Instantiate((UnityEngine.Object) (tileModel));
				}
				if (brick.shapeIndex == 8)
				{
					instance = Instantiate((UnityEngine.Object) (item1Model));
				}
				if (brick.shapeIndex == 9)
				{
					instance = Instantiate((UnityEngine.Object) (item2Model));
				}
				if (brick.shapeIndex == 10)
				{
					instance = Instantiate((UnityEngine.Object) (item3Model));
				}
				if (brick.shapeIndex == 11)
				{
					instance = Instantiate((UnityEngine.Object) (line3Model));
				}
				// The temporary instance is hidden and its mesh is copied onto the tagged child's
				// MeshFilter. The instance is then destroyed, so only the mesh is kept.
				bool rendererEnabled = false;
				object instanceRenderer = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(instance, "renderer");
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(instanceRenderer, "enabled", rendererEnabled);
				global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(instance, "renderer", instanceRenderer)});
				object instanceMeshFilter = global::Boo.Lang.Runtime.RuntimeServices.Invoke(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(instance, "gameObject"), "GetComponent", new object[]{typeof(MeshFilter)});
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(modelTransform.gameObject.GetComponent(typeof(MeshFilter)), "mesh", global::UnityScript.Lang.UnityRuntimeServices.GetProperty(instanceMeshFilter, "mesh"));
				Destroy((UnityEngine.Object) global::Boo.Lang.Runtime.RuntimeServices.Coerce(global::UnityScript.Lang.UnityRuntimeServices.GetProperty(instance, "gameObject"), typeof(UnityEngine.Object)));
			}
		}
	}
	
	public virtual void CachePrefabs()
	{
		cubeModel = blockPrefabs.cubePrefab;
		item1Model = blockPrefabs.item1Prefab;
		item2Model = blockPrefabs.item2Prefab;
		item3Model = blockPrefabs.item3Prefab;
		item4Model = blockPrefabs.item4Prefab;
		line3Model = blockPrefabs.line3Prefab;
		line4Model = blockPrefabs.line4Prefab;
		tileModel = blockPrefabs.tilePrefab;
		zModel = blockPrefabs.zPrefab;
	}
	
	public virtual void Update()
	{
		// Example: contacts at 0, 2, 4 and 6 seconds each land after the 2-second cooldown but
		// within the 2.5-second window, so comboCount climbs to 4 and the next Update awards one
		// plutonium. A gap of more than 2.5 seconds clears comboActive and drops the count to 0.
		comboTimer -= Time.deltaTime;
		if (!(comboTimer > 0))
		{
			comboActive = false;
		}
		cooldownTimer -= Time.deltaTime;
		if (!(cooldownTimer > 0))
		{
			cooldownActive = false;
		}
		// Bumping the count to 5 keeps the award from firing again on later frames; the count
		// stays above 4 until the combo lapses.
		if (comboCount == 4)
		{
			gameController.PlutoniumCount += 1;
			comboCount += 1;
		}
		if (!comboActive)
		{
			comboCount = 0;
		}
	}
	
	public virtual void OnCollisionStay(Collision collision)
	{
		// Only contact with another bonus block counts. OnCollisionStay runs on every physics step
		// while the blocks touch, so the cooldown limits how often a contact counts.
		if (collision.gameObject.GetComponent("BrickBonusBlock"))
		{
			// Counts direct children named brick on both blocks combined. Example: 3 here and 2 on
			// the other block gives 5, which is enough to count.
			int brickCount = 0;
			IEnumerator ownChildren = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (ownChildren.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(ownChildren.Current, typeof(Transform));
				if (child.name == ("brick"))
				{
					brickCount += 1;
				}
			}
			IEnumerator otherChildren = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(collision.transform);
			while (otherChildren.MoveNext())
			{
				Transform child = (Transform) global::Boo.Lang.Runtime.RuntimeServices.Coerce(otherChildren.Current, typeof(Transform));
				if (child.name == ("brick"))
				{
					brickCount += 1;
				}
			}
			if (brickCount >= 5)
			{
				if (!cooldownActive)
				{
					comboActive = true;
					comboTimer = 2.5f;
					cooldownActive = true;
					cooldownTimer = 2;
					comboCount += 1;
					// The settle timer is set by name through the runtime property setter, and
					// only when a BrickBehaviour component is present.
					if (gameObject.GetComponent("BrickBehaviour"))
					{
						global::Boo.Lang.Runtime.RuntimeServices.SetProperty(gameObject.GetComponent("BrickBehaviour"), "settleTimer", 5f);
					}
					// The alarm plays on the first three counted contacts; the fourth plays only
					// the plutonium sound.
					if (comboCount <= 3)
					{
						audio.PlayOneShot(gameController.PlutoniumAlarm);
					}
					audio.PlayOneShot(gameController.PlutoniumSound);
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
