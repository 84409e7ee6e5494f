/*
 * Shows two numbers under this object as digit meshes with a slash between them. The left number
 * is how far game.RemainingBlocks has fallen since Start, and the right number is the
 * RemainingBlocks value captured at Start. Start records that value in both step fields and builds
 * both rows. Update polls RemainingBlocks each frame and, on any change, destroys every spawned
 * piece and rebuilds both rows from scratch. BuildRow splits a number into digits lowest first and
 * spawns and orients one piece per digit at fixed world coordinates, adding the slash piece for
 * the right-hand number.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScoreRowController : MonoBehaviour 
{
     
	private ScoreManager scoreManager;
	/// <summary>
	/// Source of RemainingBlocks, which drives both rows, and of the theme colours applied to every
	/// piece.
	/// </summary>
	private GameController game;
	
	/// <summary>
	/// Last RemainingBlocks value seen; Update rebuilds whenever the live value differs from it.
	/// </summary>
	public int lastStep;
	/// <summary>
	/// Set once in Start to the starting RemainingBlocks and not changed by this class afterwards,
	/// so it is both the fixed right-hand number and the base of the left-hand difference.
	/// </summary>
	public int currentStep;
	/// <summary>
	/// Replaced in Start by the loader on "RLD_SH", which supplies the digit and slash prefabs and
	/// the per-digit texture arrays.
	/// </summary>
	public AssetBundleLoader assets;
	/// <summary>
	/// Holds every digit and slash piece from both rows, so the next rebuild can destroy them all
	/// together.
	/// </summary>
	public UnityScript.Lang.Array spawnedPieces = new UnityScript.Lang.Array();
	
	/// <summary>
	/// The lookups must come before the BuildRow calls, which read assets and game.
	/// </summary>
	public virtual void Start(){
		
		this.assets = ((AssetBundleLoader)(GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader))));
		
		this.scoreManager = ((ScoreManager)(GameObject.Find("_scores").GetComponent(typeof(ScoreManager))));
		
		this.game = ((GameController)(GameObject.Find("_main").GetComponent(typeof(GameController))));
		
		this.lastStep = this.game.RemainingBlocks;
		
		this.currentStep = this.game.RemainingBlocks;
		
		// Both step fields are equal here, so the left row always starts as a single 0.
		this.BuildRow(((this.currentStep - this.lastStep)), false);
		
		this.BuildRow(this.currentStep, true);
	}
	
	public virtual void Update(){
		
		// Example: starting at 20, when RemainingBlocks drops to 15 the rows are rebuilt as 5 and
		// 20.
		if(((this.lastStep != this.game.RemainingBlocks))){
			
			// Must be updated before the BuildRow calls, which compute the left-hand number from
			// it.
			this.lastStep = this.game.RemainingBlocks;
			
			// Both rows share this list, so one pass removes the left number, the right number and
			// the slash.
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.spawnedPieces);
			
			while (enumerator.MoveNext()) {
				object oldPiece;
				
				oldPiece = enumerator.Current;
				
				UnityEngine.Object.Destroy(((UnityEngine.Object)(Boo.Lang.Runtime.RuntimeServices.Coerce(oldPiece, typeof(UnityEngine.Object)))));
				
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, oldPiece);
			}
			this.spawnedPieces.Clear();
			this.BuildRow(((this.currentStep - this.lastStep)), false);
			this.BuildRow(this.currentStep, true);
		}
	}
	/// <summary>
	/// Draws number at fixed world positions; withSlash picks the right-hand anchor and also spawns
	/// the slash after the digits. This method does not clear earlier pieces, so callers clear the
	/// list before drawing both rows.
	/// </summary>
	public virtual void BuildRow(int number, bool withSlash)
	{
		int value = number;

		UnityScript.Lang.Array digits = new UnityScript.Lang.Array();
		int digit = default(int);
		int remaining = value;

		// One pass per character of the decimal text, peeling off the lowest digit each time, so 0
		// gives one digit and 307 gives 7, 0, 3.
		for (int i= 0; i < UnityScript.Lang.Extensions.get_length(value.ToString()); i = (i + 1))
		{
			digit = ((remaining - ((remaining / 10) * 10)));

			remaining = (remaining / 10);

			digits.Push(digit);
		}
		int index = default(int);

		float baseX = default(float);

		float baseY = default(float);

		// Shared offsets added to every anchor below; changing them moves both rows and the slash
		// together.
		baseX = -1.5f;

		baseY = -0.26f;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(digits);

		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			object piece = this.SpawnPiece(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(current));
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, current);
			// Rotate uses the piece's local axes by default: a quarter turn about x, then a half
			// turn about z, in that order.
			UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform"), "Rotate", new object[]{(Vector3.right * 90)}, typeof(MonoBehaviour));
			UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform"), "Rotate", new object[]{(Vector3.forward * 180)}, typeof(MonoBehaviour));
			// World y is -10.43 plus baseY, i.e. -10.69, for digits and slash alike; z is fixed at
			// -0.05.
			float rowY = -10.43f + baseY;
			object yTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
			object yPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(yTransform, "position");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(yPosition, "y", rowY);
			// Each position change edits a struct copy that is written back through transform;
			// without this write-back the piece would stay where it was.
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(yTransform, "position", yPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", yTransform)});
			float depth = -0.05f;
			object zTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
			object zPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(zTransform, "position");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(zPosition, "z", depth);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(zTransform, "position", zPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", zTransform)});

			// The left row anchors at -5.7 plus baseX, i.e. x = -7.2; the slash row anchors at
			// -4.5 plus baseX, i.e. x = -6.0.
			if (!withSlash)
			{
				float startX = -5.7f + baseX;
				object xTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
				object xPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(xTransform, "position");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(xPosition, "x", startX);
				UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xTransform, "position", xPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", xTransform)});
			}

			else
			{
				float startX = -4.5f + baseX;
				object xTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
				object xPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(xTransform, "position");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(xPosition, "x", startX);
				UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xTransform, "position", xPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", xTransform)});
			}

			// localScale is relative to this object, because SpawnPiece has already parented the
			// piece.
			Vector3 scale = new Vector3(0.45f, 0.45f, 0.45f);
			object scaleTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(scaleTransform, "localScale", scale);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", scaleTransform)});
			// Each later digit moves 0.33 further left, so the ones digit sits on the anchor. For
			// 12 in the slash row, 2 lands at -6.0 and 1 at -6.33.
			object shiftedX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform"), "position"), "x"), (index * 0.33f));
			object shiftTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
			object shiftPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(shiftTransform, "position");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(shiftPosition, "x", shiftedX);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(shiftTransform, "position", shiftPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", shiftTransform)});
			index = (index + 1);
			this.spawnedPieces.Push(piece);
		}

		// The slash gets the same rotation, y and z as the digits, but its own x and a wider
		// scale.
		if (withSlash)
		{
			object slash = this.SpawnBasePiece();
			UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(slash, "transform"), "Rotate", new object[]{(Vector3.right * 90)}, typeof(MonoBehaviour));
			UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(slash, "transform"), "Rotate", new object[]{(Vector3.forward * 180)}, typeof(MonoBehaviour));
			float rowY = -10.43f + baseY;
			object yTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(slash, "transform");
			object yPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(yTransform, "position");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(yPosition, "y", rowY);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(yTransform, "position", yPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(slash, "transform", yTransform)});
			float depth = -0.05f;
			object zTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(slash, "transform");
			object zPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(zTransform, "position");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(zPosition, "z", depth);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(zTransform, "position", zPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(slash, "transform", zTransform)});
			// -5.25 plus baseX gives x = -6.75, between the left row's anchor at -7.2 and the
			// right row's at -6.0.
			float slashX = -5.25f + baseX;
			object xTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(slash, "transform");
			object xPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(xTransform, "position");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(xPosition, "x", slashX);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(xTransform, "position", xPosition), new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(slash, "transform", xTransform)});
			Vector3 slashScale = new Vector3(0.7f, 0.45f, 0.5f);
			object scaleTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(slash, "transform");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(scaleTransform, "localScale", slashScale);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(slash, "transform", scaleTransform)});
			// Added to the same list, so the next rebuild destroys it along with the digits.
			this.spawnedPieces.Push(slash);
		}
	}
	
	/// <summary>
	/// Reads the prefab from the loader on every call; digit must be 0 to 9 because it indexes each
	/// texture array.
	/// </summary>
	[Boo.Lang.DuckTypedAttribute()]
	public virtual object SpawnPiece(int digit)
	{
		object piece = UnityEngine.Object.Instantiate(((UnityEngine.Object)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.assets.scrDigitPrefab, typeof(UnityEngine.Object)))), ((Component)(this)).transform.position, ((Component)(this)).transform.rotation);
		// material returns a per-instance copy, so these textures affect only this piece.
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_MainTex", this.assets.frameDiffuse[digit]}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_BumpMap", this.assets.frameBumpMaps[digit]}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_SpecMap", this.assets.frameSpecular[digit]}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_LightMap", this.assets.frameLightmaps[digit]}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetTexture", new object[]{"_Alpha", this.assets.frameMasks[digit]}, typeof(MonoBehaviour));
		// Theme colours are read at spawn time, so a theme change shows only after the next
		// rebuild.
		Color baseColor = ((Color)(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.game.ThemeList[this.game.LevelIndex], "scoreColor")));
		Color lightMapHue = ((Color)(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.game.ThemeList[this.game.LevelIndex], "scoreHue")));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetColor", new object[]{"_Color", baseColor}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetColor", new object[]{"_LightMap_Hue", lightMapHue}, typeof(MonoBehaviour));
		Transform parent = ((Component)(this)).transform;
		object pieceTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
		// Setting parent keeps the world position, so BuildRow's later position writes stay in
		// world space and the piece moves with this object afterwards.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(pieceTransform, "parent", parent);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", pieceTransform)});
		return piece;
	}
	
	/// <summary>
	/// Spawns the slash from slashPrefab and applies only the theme colours; its textures stay as
	/// the prefab has them.
	/// </summary>
	[Boo.Lang.DuckTypedAttribute()]
	public virtual object SpawnBasePiece()
	{
		object piece = UnityEngine.Object.Instantiate(((UnityEngine.Object)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.assets.slashPrefab, typeof(UnityEngine.Object)))), ((Component)(this)).transform.position, ((Component)(this)).transform.rotation);
		Color baseColor = ((Color)(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.game.ThemeList[this.game.LevelIndex], "scoreColor")));
		Color lightMapHue = ((Color)(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.game.ThemeList[this.game.LevelIndex], "scoreHue")));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetColor", new object[]{"_Color", baseColor}, typeof(MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "renderer"), "material"), "SetColor", new object[]{"_LightMap_Hue", lightMapHue}, typeof(MonoBehaviour));
		Transform parent = ((Component)(this)).transform;
		object pieceTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(piece, "transform");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(pieceTransform, "parent", parent);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(piece, "transform", pieceTransform)});
		return piece;
	}
	public virtual void Main()
	{
	}
}
