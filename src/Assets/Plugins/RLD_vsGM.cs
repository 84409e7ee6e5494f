/*
 * Shows a preview of the next three pieces. Start finds the shared GameController, the asset
 * loader and the current level's LevelLoader, copies that level's prefabs and materials into
 * fields, and places three background frames. Each frame, Update recopies those assets if the
 * level index changes. When the controller sets SpawnReady, Update copies the next-piece codes
 * into PieceTypes, replaces the shown models with new ones and clears the flag.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class PieceDisplay : MonoBehaviour {
	private GameController gameController;
	
	
	private object cubePrefab;
	private object item1Prefab;
	
	private object item2Prefab;
	private object item3Prefab;
	
	private object item4Prefab;
	
	private object line3Prefab;
	
	private object line4Prefab;
	private object tilePrefab;
	private object zPrefab;
	
	private Material cubeMaterial;
	private Material item1Material;
	private Material item2Material;
	private Material item3Material;
	private Material item4Material;
	private Material line3Material;
	private Material line3FlipMaterial;
	private Material line4Material;
	private Material tileMaterial;
	private Material zMaterial;
	private Material line4MirrorMaterial;
	private Material zMirrorMaterial;

	/// <summary>
	/// Holds the three upcoming piece codes in queue order, which RespawnPieces reads.
	/// </summary>
	public Array PieceTypes=new Array();
	/// <summary>
	/// Level index that the loaded assets belong to; Update compares it with the controller to
	/// detect a level change.
	/// </summary>
	private int now_index=0;

	public AssetBundleLoader PrefabSource;
	public LevelLoader CurrentSet;


	public Array SpawnedPieces=new Array();


	// Use this for initialization
	public virtual void  Start (){
		gameController=(GameController) GameObject.Find("_main").GetComponent(typeof(GameController));
		PrefabSource=(AssetBundleLoader) GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader));
		
		// The LevelLoader is found by a name built from the level index, so gameController must be
		// assigned first; for level 2 the name is RLD2.
		CurrentSet=(LevelLoader) GameObject.Find("RLD"+gameController.LevelIndex).GetComponent(typeof(LevelLoader));
		
		now_index=gameController.LevelIndex;
		LoadSetPrefabs(ThemeValue("modelSet"));
		LoadSetMaterials(ThemeValue("modelSet"), ThemeValue("materialSet"));
		RefreshPieceTypes();
		// Frames stack downward 2.18 apart, at y 8.55, 6.37 and 4.19, each moved 0.025 back along
		// z to 0.045.
		for(int i=0;i<3;i++){
			Vector3 framePosition=new Vector3(-6.9f, 8.55f-(i*2.18f), 0.07f);
			
			GameObject frame=(GameObject) Object.Instantiate((Object) PrefabSource.dbkPrefab);
			frame.transform.position=framePosition+new Vector3(0,0,-0.025f);
			frame.transform.parent=transform;
		}
	}

	/// <summary>
	/// Clearing first keeps PieceTypes at exactly the first three NextPieces entries.
	/// </summary>
	public virtual void  RefreshPieceTypes (){
		PieceTypes.Clear();
		for(int i=0;i<3;i++) PieceTypes.Push(gameController.NextPieces[i]);
	}

	// Update is called once per frame
	public virtual void  Update (){
		// Both copy methods read CurrentSet, so it is looked up again first; models already shown
		// keep their old materials until the next respawn.
		if(now_index!=gameController.LevelIndex){
			now_index=gameController.LevelIndex;
			CurrentSet=(LevelLoader) GameObject.Find("RLD"+gameController.LevelIndex).GetComponent(typeof(LevelLoader));
			LoadSetPrefabs(ThemeValue("modelSet"));

			LoadSetMaterials(ThemeValue("modelSet"), ThemeValue("materialSet"));
		}

		// Clearing SpawnReady after respawning means each signal rebuilds the preview once.
		if(gameController.SpawnReady){
			RefreshPieceTypes();
			RespawnPieces();
			gameController.SpawnReady=false;

		}
	}
	
	/// <summary>
	/// Reads the property named key from the current level's ThemeList entry by late-bound access
	/// and unboxes it to an int.
	/// </summary>
	private int ThemeValue (string key){
		return RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(gameController.ThemeList[gameController.LevelIndex], key));
	}
	
	public virtual void  RespawnPieces (){
		// Entries that are already destroyed, or are not GameObjects, test false and are skipped.
		foreach(object spawned in SpawnedPieces){
			GameObject piece=spawned as GameObject;
			if(piece)
				{Destroy(piece.gameObject);}
		}
		GameObject obj=null;
		for(int i=0;i<3;i++)	{
			// Slots are 1.7 apart relative to this object, at y offsets 6.5, 4.8 and 3.1 and z -4.
			// Each case then adds its own nudge and rotation.
			Vector3 queuePosition=new Vector3(-5.4f, 6.5f-(i*1.7f), -4);
			
			int s=RuntimeServices.UnboxInt32(PieceTypes[i]);
			
			// Code 1 is item4 and code 2 is line4 turned 180° about y. Code 3 is line4 with the
			// mirror material and code 4 is cube. Codes 5 and 6 are z turned 90° about z, with 6
			// also turned about y. Code 7 is tile turned about y.
			switch(s){
			case 1:		
				obj=(GameObject) Object.Instantiate((Object) item4Prefab, transform.position+queuePosition+new Vector3(0,-0.53f,0), Quaternion.identity);
				obj.renderer.material= item4Material;
				break;
			case 2:
				obj=(GameObject) Object.Instantiate((Object) line4Prefab, transform.position+queuePosition+new Vector3(-0.15f,-0.3f,0), Quaternion.identity);
				obj.transform.Rotate(Vector3.up * 180);
				obj.renderer.material= line4Material;	
				break;
			case 3:
				obj=(GameObject) Object.Instantiate((Object) line4Prefab, transform.position+queuePosition+new Vector3(0.2f,-0.33f,0), Quaternion.identity);
				obj.renderer.material= line4MirrorMaterial;	
				break;
			case 4:
				obj=(GameObject) Object.Instantiate((Object) cubePrefab, transform.position+queuePosition+new Vector3(0.2f,-0.2f,0), Quaternion.identity);
				obj.renderer.material= cubeMaterial;	
				break;
			case 5:
				obj=(GameObject) Object.Instantiate((Object) zPrefab, transform.position+queuePosition+new Vector3(0.35f,0.25f,0), Quaternion.identity);
				obj.transform.Rotate(Vector3.forward * 90);
				obj.renderer.material= zMirrorMaterial;	
				break;
			case 6:
				obj=(GameObject) Object.Instantiate((Object) zPrefab, transform.position+queuePosition+new Vector3(0.37f,-0.22f,0), Quaternion.identity);
				obj.transform.Rotate(Vector3.forward * 90);
				obj.transform.Rotate(Vector3.up * 180);
				obj.renderer.material= zMaterial;	
			
				break;
			case 7:
				obj=(GameObject) Object.Instantiate((Object) tilePrefab, transform.position+queuePosition+new Vector3(-0.1f,-0.33f,0), Quaternion.identity);
				obj.transform.Rotate(Vector3.up * 180);
				obj.renderer.material= tileMaterial;	
				break;

			}
		
		// Each model is parented here, renamed and scaled to 0.35.
		obj.transform.parent=transform;
		obj.name="model";
		Vector3 form=new Vector3(0.35f, 0.35f, 0.35f);
		obj.transform.localScale=form;
		SpawnedPieces.Push(obj);
		}
	}




	/// <summary>
	/// CurrentSet must already point at the current level's loader.
	/// </summary>
	public virtual void  LoadSetPrefabs (int setIndex){
		cubePrefab=CurrentSet.cubePrefab;
		item1Prefab=CurrentSet.item1Prefab;
		
		item2Prefab=CurrentSet.item2Prefab;
		item3Prefab=CurrentSet.item3Prefab;
		item4Prefab=CurrentSet.item4Prefab;
	
		line3Prefab=CurrentSet.line3Prefab;
		line4Prefab=CurrentSet.line4Prefab;


		tilePrefab=CurrentSet.tilePrefab;
		zPrefab=CurrentSet.zPrefab;
	}
	
	/// <summary>
	/// The copied materials include the mirror variants that RespawnPieces uses for codes 3 and 5.
	/// </summary>
	public virtual void  LoadSetMaterials (int setIndex, int setNumber){
		cubeMaterial=(Material) CurrentSet.cubeMaterial;
		item1Material=(Material) CurrentSet.item1Material;
		item2Material=(Material) CurrentSet.item2Material;
		item3Material=(Material) CurrentSet.item3Material;
		item4Material=(Material) CurrentSet.item4Material;
		line3Material=(Material) CurrentSet.line3Material;
		line3FlipMaterial=(Material) CurrentSet.line3FlipMaterial;
		
		line4Material=(Material) CurrentSet.line4Material;
		
		tileMaterial=(Material) CurrentSet.tileMaterial;
		zMaterial=(Material) CurrentSet.zMaterial;
		line4MirrorMaterial=(Material) CurrentSet.line4MirrorMaterial;
		zMirrorMaterial=(Material) CurrentSet.zMirrorMaterial;
		
	}

}
