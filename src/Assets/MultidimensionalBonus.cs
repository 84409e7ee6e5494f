/*
 * Makes a brick a multidimensional bonus piece that shatters bricks on contact. Start sets up the
 * same way as the cursed piece, in this order: find the controller, options and prefab loader by
 * object name; give each "model" child the multidimensional material; copy the shape prefabs; swap
 * the model mesh to match the brick's shape. After that, only collisions matter. Touching an
 * object tagged "inactive_brick" shatters this piece, the other piece, or both, whichever still
 * holds more than one block.
 */
using UnityEngine;

[System.Serializable]
public class MultidimensionalBonus : MonoBehaviour {
	public LevelLoader prefabs;
	private BrickBehaviour brickBehaviour;
	private GameController gameController;
	public GameOptions audioOptions;
	public Material bonusMaterial;
	public Transform modelTransform;
	/// <summary>
	/// Filled by LoadPrefabs from the loader; SpawnModels reads them, so they are empty if it runs
	/// first.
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
	
		
	public void Start ()
	{
		gameController = (GameObject.Find("_main").GetComponent(typeof(GameController)) as GameController);
		audioOptions = (GameObject.Find("_options").GetComponent(typeof(GameOptions)) as GameOptions);
		prefabs = (GameObject.Find("RLD1").GetComponent(typeof(LevelLoader)) as LevelLoader);
		brickBehaviour = (gameObject.GetComponent(typeof(BrickBehaviour)) as BrickBehaviour);
		bonusMaterial = (Resources.Load("BonusBlocks/bonus_multidimensional_mat") as Material);
		foreach (Transform child in transform)
		{
			if (child.name == "model")
			{
				child.renderer.material = bonusMaterial;
				continue;
			}
		}
		LoadPrefabs();
		SpawnModels();
		audio.clip = gameController.MultidimensionalSound;
		return;
	}
	
	virtual public void SpawnModels ()
	{
		// Only "mdl" objects parented directly to this brick get their mesh swapped.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("mdl");
		GameObject model;
		int modelIndex = 0;
		for (; modelIndex < gameObjects.Length; modelIndex++)
		{
			model = gameObjects[modelIndex];
			if (model.transform.parent == transform)
			{
				modelTransform = model.transform;
				Object spawned = null;
				// Indices 1 to 11 map to prefabs, with 2 and 3 sharing line4Prefab and 5 and 6
				// sharing zPrefab.
				if (brickBehaviour.shapeIndex == 1)
				{
					spawned = Object.Instantiate((item4Prefab as Object));
				}
				if (brickBehaviour.shapeIndex == 2)
				{
					spawned = Object.Instantiate((line4Prefab as Object));
				}
				if (brickBehaviour.shapeIndex == 3)
				{
					spawned = Object.Instantiate((line4Prefab as Object));
				}
				if (brickBehaviour.shapeIndex == 4)
				{
					spawned = Object.Instantiate((cubePrefab as Object));
				}
				if (brickBehaviour.shapeIndex == 5)
				{
					spawned = Object.Instantiate((zPrefab as Object));
				}
				if (brickBehaviour.shapeIndex == 6)
				{
					spawned = Object.Instantiate((zPrefab as Object));
				}
				if (brickBehaviour.shapeIndex == 7)
				{
					spawned = Object.Instantiate((tilePrefab as Object));
				}
				if (brickBehaviour.shapeIndex == 8)
				{
					spawned = Object.Instantiate((item1Prefab as Object));
				}
				if (brickBehaviour.shapeIndex == 9)
				{
					spawned = Object.Instantiate((item2Prefab as Object));
				}
				if (brickBehaviour.shapeIndex == 10)
				{
					spawned = Object.Instantiate((item3Prefab as Object));
				}
				if (brickBehaviour.shapeIndex == 11)
				{
					spawned = Object.Instantiate((line3Prefab as Object));
				}
				// The hidden instance only supplies a mesh and is destroyed at once; the copied
				// mesh stays on the model.
				GameObject spawnedObject = ToGameObject(spawned);
				bool visible = false;
				spawnedObject.renderer.enabled = visible;
				(modelTransform.gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = ((spawnedObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh as Mesh);
				UnityEngine.Object.Destroy(spawnedObject);
			}
		}
		return;
	}
	
	virtual public void LoadPrefabs ()
	{
		cubePrefab = prefabs.cubePrefab;
		item1Prefab = prefabs.item1Prefab;
		item2Prefab = prefabs.item2Prefab;
		item3Prefab = prefabs.item3Prefab;
		item4Prefab = prefabs.item4Prefab;
		line3Prefab = prefabs.line3Prefab;
		line4Prefab = prefabs.line4Prefab;
		tilePrefab = prefabs.tilePrefab;
		zPrefab = prefabs.zPrefab;
		return;
	}
	
	public void OnCollisionEnter (UnityEngine.Collision collision)
	{
		// Collisions with anything not tagged "inactive_brick" are ignored.
		if (collision.gameObject.tag == "inactive_brick")
		{
			// Counts only direct children named "brick"; a piece with one block or none is left
			// whole.
			int ownBrickCount = 0;
			foreach (Transform child in transform)
			{
				if (child.name == "brick")
				{
					ownBrickCount++;
					continue;
				}
			}
			if (ownBrickCount > 1)
			{
				GameObject sound = null;
				// The sound plays only when this piece shatters; when only the other piece
				// shatters, no sound is made here.
				sound = ToGameObject(Object.Instantiate((gameController.MultidimensionalSoundPrefab as Object)));
				float volume = audioOptions.scaledVolume;
				sound.audio.volume = volume;
				bool muted = audioOptions.muted;
				sound.audio.mute = muted;
				(gameObject.GetComponent(typeof(BrickBehaviour)) as BrickBehaviour).ShatterBricks (  );
				// The bomb is spawned only while the game is playing, at this piece's position.
				if (gameController.IsPlaying == true)
				{
					Object.Instantiate((gameController.MultidimensionalBombPrefab as Object), transform.position, Quaternion.identity);
				}
			}
			// Checked independently of this piece. With this piece at 1 block and the other at 3,
			// only the other shatters and one bomb appears. With both above 1, two bombs spawn,
			// both at this piece's position.
			int otherBrickCount = 0;
			foreach (Transform child in collision.transform)
			{
				if (child.name == "brick")
				{
					otherBrickCount++;
					continue;
				}
			}
			if (otherBrickCount > 1)
			{
				(collision.gameObject.GetComponent(typeof(BrickBehaviour)) as BrickBehaviour).ShatterBricks (  );
				if (gameController.IsPlaying == true)
				{
					Object.Instantiate((gameController.MultidimensionalBombPrefab as Object), transform.position, Quaternion.identity);
				}
			}
		}
		return;
	}
	
	private GameObject ToGameObject (Object instance)
	{
		// Accepts either a GameObject or a Component returned by Instantiate and gives back the
		// GameObject; any other input yields null.
		GameObject instanceObject = instance as GameObject;
		if (instanceObject == null && instance is Component)
		{
			instanceObject = (instance as Component).gameObject;
		}
		return instanceObject;
	}
}
