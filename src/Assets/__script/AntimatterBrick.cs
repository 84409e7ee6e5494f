/*
 * Turns a brick into an antimatter brick that destroys ordinary bricks it touches. Start looks up
 * the shared controller, options and prefab holder, tints the child named model, copies the mesh
 * for the brick's shape into it and starts a material animation. While it rests against an
 * inactive or wild brick that has no AntimatterBrick of its own, OnCollisionStay plays a sound,
 * spawns a splash, schedules the touched brick for destruction and counts hits. Update reopens
 * collision handling once a 0.25 second cooldown has run out.
 */
using UnityEngine;

[System.Serializable]
public class AntimatterBrick : MonoBehaviour
{
	
	public LevelLoader bonusPrefabs;
	private BrickBehaviour brickBehaviour;
	private GameController gameController;
	public GameOptions optionsSettings;

	
	
	public Material antimatterMaterial;
	
	public Transform modelTransform;
	
	/// <summary>
	/// Filled from the LevelLoader by LoadPrefabs; ReplaceModelMesh instantiates one of them only
	/// to borrow its mesh.
	/// </summary>
	private Object cubePrefab;
	private Object item1Prefab;
	private Object item2Prefab;
	private Object item3Prefab;
	private Object item4Prefab;
	private Object line3Prefab;
	private Object line4Prefab;
	private Object tilePrefab;
	private Object zPrefab;
	
	/// <summary>
	/// Seconds left before another collision may be handled: OnCollisionStay sets it to 0.25, and
	/// Update counts it down and clears collisionHandled once it reaches zero or below.
	/// </summary>
	private float cooldown = 0;
	
	private bool collisionHandled = false;
/// <summary>
/// Counts handled collisions; at two, the child named brick is scheduled for destruction and the
/// count starts again at zero.
/// </summary>
public int hitCount;


	void Start ()
	{
gameController = ((GameController)(GameObject.Find("_main").GetComponent(typeof(GameController))));
optionsSettings = ((GameOptions)(GameObject.Find("_options").GetComponent(typeof(GameOptions))));
		bonusPrefabs = ((LevelLoader)(GameObject.Find("RLD1").GetComponent(typeof(LevelLoader))));		

		
		brickBehaviour = ((BrickBehaviour)(gameObject.GetComponent(typeof(BrickBehaviour))));
		antimatterMaterial = ((Material)(Resources.Load("BonusBlocks/bonus_antimatter_mat")));
		
		
		foreach (Transform child in transform) {  
    if (child.name == "model") { 
    child.renderer.material = antimatterMaterial;
     }
       }
      
// LoadPrefabs must run first, because ReplaceModelMesh instantiates from the fields it fills.
LoadPrefabs();
ReplaceModelMesh();

						
audio.clip = gameController.AntimatterSound;
				
				GameObject[] models = GameObject.FindGameObjectsWithTag("mdl");
				
				// The tag search returns every mdl object in the scene, so only the direct
				// children of this brick get the animation.
				foreach (GameObject model in models) {  
    if (model.transform.parent == transform) { 
    
    model.AddComponent("Animation");
    
    	model.animation.AddClip(gameController.AntimatterMaterialAnimation, "ant_mat_anim");
	
	model.animation.Play("ant_mat_anim");
			}
				}}

				public void ReplaceModelMesh() {
					
					
					GameObject[] models = GameObject.FindGameObjectsWithTag("mdl");
				
				foreach (GameObject model in models) {  
    if (model.transform.parent == transform) {   
    
modelTransform = model.transform;    

Object prefabInstance = null; 

					// shapeIndex picks the prefab, and some shapes share one: 2 and 3 both use
					// line4Prefab, and 5 and 6 both use zPrefab.
					if (brickBehaviour.shapeIndex == 1) {	prefabInstance = Instantiate(item4Prefab); }
					if (brickBehaviour.shapeIndex == 2) {	prefabInstance = Instantiate(line4Prefab); }
					if (brickBehaviour.shapeIndex == 3) {	prefabInstance = Instantiate(line4Prefab); }
					if (brickBehaviour.shapeIndex == 4) {	prefabInstance = Instantiate(cubePrefab); }
					if (brickBehaviour.shapeIndex == 5) {	prefabInstance = Instantiate(zPrefab); }
					if (brickBehaviour.shapeIndex == 6) {	prefabInstance = Instantiate(zPrefab); }
					if (brickBehaviour.shapeIndex == 7) {	prefabInstance = Instantiate(tilePrefab); }
					if (brickBehaviour.shapeIndex == 8) {	prefabInstance = Instantiate(item1Prefab); }
					if (brickBehaviour.shapeIndex == 9) {	prefabInstance = Instantiate(item2Prefab); }
					if (brickBehaviour.shapeIndex == 10) {	prefabInstance = Instantiate(item3Prefab); }
					if (brickBehaviour.shapeIndex == 11) {	prefabInstance = Instantiate(line3Prefab); }
					
					GameObject instanceObject = ToGameObject(prefabInstance);
					
					// The instance exists only to lend its mesh, so it is hidden and then
					// destroyed right after the copy.
					instanceObject.renderer.enabled = false;
			
			
					modelTransform.gameObject.GetComponent<MeshFilter>().mesh = instanceObject.GetComponent<MeshFilter>().mesh;
			
		Destroy(instanceObject);
				}
}
		
		}

		public void LoadPrefabs() {

			cubePrefab		= (Object)bonusPrefabs.cubePrefab;
			item1Prefab		= (Object)bonusPrefabs.item1Prefab;
			item2Prefab			= (Object)bonusPrefabs.item2Prefab;
			item3Prefab			= (Object)bonusPrefabs.item3Prefab;
item4Prefab			= (Object)bonusPrefabs.item4Prefab;
			line3Prefab			= (Object)bonusPrefabs.line3Prefab;
			line4Prefab			= (Object)bonusPrefabs.line4Prefab;
			tilePrefab			= (Object)bonusPrefabs.tilePrefab;
			zPrefab			= (Object)bonusPrefabs.zPrefab;
			}
		
		/// <summary>
		/// Instantiate returns a plain Object. A cloned Component is mapped to its GameObject;
		/// anything else is cast, which gives null if it is not a GameObject.
		/// </summary>
		private static GameObject ToGameObject(Object instance) {
			Component component = instance as Component;
			if (component != null) return component.gameObject;
			return instance as GameObject;
		}
		
	void Update()
{

	cooldown -= Time.deltaTime;
		
		if (!(cooldown > 0)) {
		
		collisionHandled = false;
		
		}
		
		
		}
		
	
	
		void OnCollisionStay(Collision collision) {
				if (collisionHandled == false) {
		 
		 if (collision.gameObject.tag == "inactive_brick" | collision.gameObject.tag == "wild" | collision.gameObject.tag == "wild2") {
			// Other antimatter bricks are skipped, so two of them do not consume each other.
			if (collision.gameObject.GetComponent("AntimatterBrick") == false) {
			
			
			
			collisionHandled = true;
			
			cooldown = 0.25f;

// Unity gives clones a (Clone) suffix, so no new sound is spawned while an earlier antimatter
// sound object still exists.
if (!GameObject.Find("antimatter_snd_pref(Clone)")) {

GameObject sound = ToGameObject(Instantiate((Object)gameController.AntimatterSoundPrefab));

// Faster impacts sound higher: a relative speed of 10 gives 0.8 + 10 × 0.02 = 1.0.
float pitch = 0.8f + (collision.relativeVelocity.magnitude) * 0.02f;

sound.audio.pitch = pitch;
float volume = optionsSettings.scaledVolume;

sound.audio.volume = volume;
                                    bool muted = optionsSettings.muted;

sound.audio.mute = muted;
}
 
  ContactPoint contact = collision.contacts[0];
  
  // Rotation
 
Quaternion rotation = Quaternion.identity;

  // Position
  
	Vector3 position = contact.point + new Vector3(0, 0, -0.5f);

	 // The splash is placed 0.5 toward negative z from the contact point and kept at or above y =
	 // -9.8.
	 if (position.y < -9.8f) position.y = -9.8f; 

 GameObject splash = ToGameObject(Instantiate((Object)gameController.AntimatterSplashPrefab, position, rotation));

	 Transform splashTransform = splash.transform;
	 Vector3 splashPosition = splashTransform.position;
	 // Random.Range with int arguments excludes the maximum, so the splash shifts by 0 or 1 along
	 // z. Its z rotation becomes its z position plus 0 to 499 degrees.
	 splashPosition.z = splashTransform.position.z + Mathf.Round(UnityEngine.Random.Range(0, 2));
	 splashTransform.position = splashPosition;
	 Quaternion splashRotation = splashTransform.rotation;
	splashRotation = Quaternion.Euler(0, 0, splashTransform.position.z + Mathf.Round(UnityEngine.Random.Range(0, 500)));
	 splashTransform.rotation = splashRotation;
	
	// The touched brick disappears half a second later.
	Destroy(collision.collider.gameObject, 0.5f);
	
hitCount += 1;

			foreach (Transform child in transform) {  
    if (child.name == "brick" && hitCount >= 2) {
hitCount = 0;
    Destroy(child.gameObject, 0.5f); 
     }
       }

	}
	}
	}
	}
	
}
