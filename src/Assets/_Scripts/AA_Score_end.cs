/*
 * Draws an integer score as a row of instantiated digit meshes parented under this object. Start
 * looks up the asset loader, game controller and score manager by object name, caches the digit
 * prefab and builds the first row. Update then polls the score every frame and rebuilds only when
 * it differs from the last value drawn. Each rebuild destroys every piece from the previous row,
 * splits the score into decimal digits lowest first, and spawns one textured, theme-coloured piece
 * per digit. Each piece is placed further left than the last, with an extra gap after every third
 * digit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScoreDigitDisplay : MonoBehaviour 
{
	/// <summary>
	/// Public, but Start replaces any Inspector value with the ScoreManager found on the object
	/// named "_scores"; its totalScore is the value drawn.
	/// </summary>
	public ScoreManager ScoreTracker;
	
	/// <summary>
	/// Supplies ThemeList and LevelIndex, which pick the colours each new digit piece receives.
	/// </summary>
	private GameController game;

	/// <summary>
	/// Copy of assets.scrDigitPrefab taken in Start; every digit piece is instantiated from it.
	/// </summary>
	private object digitPrefab;
	/// <summary>
	/// Score drawn by the latest rebuild; Update compares against it so digits are rebuilt only
	/// when totalScore changes.
	/// </summary>
	public int lastScore;
	/// <summary>
	/// Overwritten in Start with the loader on "RLD_SH"; it holds the prefab and the per-digit
	/// texture arrays, which are indexed by digit value.
	/// </summary>
	public AssetBundleLoader assets;
	/// <summary>
	/// Every piece spawned by the latest rebuild; the next rebuild destroys them all and clears the
	/// list, so pieces do not pile up across rebuilds.
	/// </summary>
	public UnityScript.Lang.Array spawnedPieces = new UnityScript.Lang.Array();
	
	/// <summary>
	/// The lookups must run in this order: assets before the prefab is read, and the score manager
	/// and game controller before RefreshDigits, whose SpawnPiece reads the theme colours.
	/// </summary>
	public virtual void Start()
	{
		
		this.assets = ((AssetBundleLoader)(GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader))));
		
		this.game = ((GameController)(GameObject.Find("_main").GetComponent(typeof(GameController))));
		
		this.ScoreTracker = ((ScoreManager)(GameObject.Find("_scores").GetComponent(typeof(ScoreManager))));

		this.digitPrefab = this.assets.scrDigitPrefab;
		this.RefreshDigits();
	}
	
	public virtual void Update()
	{
		
		// Polls once per frame rather than reacting to an event, so a score change is drawn on the
		// first frame that sees it.
		if(((this.ScoreTracker.totalScore != this.lastScore))){
			
			this.RefreshDigits();
		}
	}
	
	public virtual void RefreshDigits()
	{
		
		// Recorded first so that Update treats the new value as drawn and does not start another
		// rebuild.
		this.lastScore = this.ScoreTracker.totalScore;

		int score = this.ScoreTracker.totalScore;

		// Unity defers Destroy to the end of the frame, so old and new pieces briefly coexist;
		// clearing the list right after keeps any piece from being destroyed twice.
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.spawnedPieces);

		while (enumerator.MoveNext())
		{
			object oldPiece;
			oldPiece = enumerator.Current;
			UnityEngine.Object.Destroy(((UnityEngine.Object)(Boo.Lang.Runtime.RuntimeServices.Coerce(oldPiece, typeof(UnityEngine.Object)))));
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, oldPiece);
		}
		this.spawnedPieces.Clear();

		UnityScript.Lang.Array digits = new UnityScript.Lang.Array();
		int digit = default(int);
		int remaining = score;

		// Runs once per character of the decimal text, so a score of 0 still yields one digit.
		// Each pass takes the remainder by 10, then divides by 10, so 507 yields 7, 0, 5, least
		// significant first.
		for (int i= 0; i < UnityScript.Lang.Extensions.get_length(score.ToString()); i = (i + 1))
		{
			digit = ((remaining - ((remaining / 10) * 10)));
			remaining = (remaining / 10);
			digits.Push(digit);
		}
		int index = default(int);
		System.Collections.IEnumerator digitEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(digits);

		while (digitEnumerator.MoveNext())
		{
			object current = digitEnumerator.Current;
			// Index counts from 0 at the least significant digit; every piece starts at this
			// object's position.
			object piece = this.SpawnPiece(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(current));
			UnityScript.Lang.UnityRuntimeServices.Update(digitEnumerator, current);

			// Indices 0 to 2 move left by index times 0.4 with no extra gap, so the ones digit
			// stays at the anchor x.
			if((index < 3)){
				object shiftedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform"), "position"), "x"), (index * 0.4f));
				object shiftTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
				object shiftPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(shiftTransform, "position");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(shiftPosition, "x", shiftedX);
				// position returns a Vector3 copy, so the changed x is written back through
				// transform; without this write-back the piece would not move.
				UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shiftTransform, "position", shiftPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", shiftTransform)});
			}

			// The second group of three gets an extra 0.2 to the left. For 1234 the digit 1 at
			// index 3 lands 1.2 plus 0.2, i.e. 1.4, left of the ones digit.
			if(((((3 <= index)) && ((index < 6))))){
				object shiftedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform"), "position"), "x"), (index * 0.4f)), 0.2f);
				object shiftTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
				object shiftPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(shiftTransform, "position");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(shiftPosition, "x", shiftedX);
				UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shiftTransform, "position", shiftPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", shiftTransform)});
			}

			// The third group adds 0.4, and index 9 onward adds 0.6, so each group of three is set
			// apart from the next.
			if(((((6 <= index)) && ((index < 9))))){
				object shiftedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform"), "position"), "x"), (index * 0.4f)), 0.4f);
				object shiftTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
				object shiftPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(shiftTransform, "position");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(shiftPosition, "x", shiftedX);
				UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shiftTransform, "position", shiftPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", shiftTransform)});
			}

			if((9 <= index)){
				object shiftedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform"), "position"), "x"), (index * 0.4f)), 0.6f);
				object shiftTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
				object shiftPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(shiftTransform, "position");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(shiftPosition, "x", shiftedX);
				UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shiftTransform, "position", shiftPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", shiftTransform)});
			}
			index = (index + 1);
			// Kept so the next rebuild can destroy it.
			this.spawnedPieces.Push(piece);
		}
	}
	
	/// <summary>
	/// digit must be 0 to 9 because it indexes every texture array on the loader; the new instance
	/// is returned untyped.
	/// </summary>
	[Boo.Lang.DuckTypedAttribute()]
	public virtual object SpawnPiece(int digit)
	{
		object piece = UnityEngine.Object.Instantiate(((UnityEngine.Object)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.digitPrefab, typeof(UnityEngine.Object)))), ((Component)(this)).transform.position, ((Component)(this)).transform.rotation);
		// renderer.material hands back a per-instance copy, so these textures change only this
		// piece and not the prefab's shared material.
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_MainTex", this.assets.frameDiffuse[digit]}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_BumpMap", this.assets.frameBumpMaps[digit]}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_SpecMap", this.assets.frameSpecular[digit]}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_LightMap", this.assets.frameLightmaps[digit]}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_Alpha", this.assets.frameMasks[digit]}, typeof(MonoBehaviour));
		// Colours come from the theme at LevelIndex at spawn time, so a level change alone does
		// not recolour existing pieces; only the next rebuild does.
		Color baseColor = ((Color)(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.game.ThemeList[this.game.LevelIndex], "scoreColor")));
		Color lightMapHue = ((Color)(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.game.ThemeList[this.game.LevelIndex], "scoreHue")));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetColor", new object[]{"_Color", baseColor}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetColor", new object[]{"_LightMap_Hue", lightMapHue}, typeof(MonoBehaviour));
		Transform parent = ((Component)(this)).transform;
		object pieceTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
		// Setting parent keeps the world position, so the piece stays at the anchor and moves with
		// this object from then on.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(pieceTransform, "parent", parent);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", pieceTransform)});
		return piece;
	}
	public virtual void Main()
	{
	}
}
