/// <summary>
/// Fades the material's _TintColor from transparent black to opaque black over about one second.
/// Once another script sets isFadingOut, it fades back down from full and destroys the object two
/// seconds later.
/// </summary>
[System.Serializable]
public class TintFader : UnityEngine.MonoBehaviour
{
	public bool isFadingOut;

	public float elapsed;

	private float fadeOutLevel;

	public TintFader()
	{
	}

	public virtual void Start()
	{
		this.fadeOutLevel = 1;
	}

	public virtual void Update()
	{
		if(!this.isFadingOut)
		{
			// Color.Lerp clamps its factor, so alpha stays at 1 once elapsed passes 1.
			this.elapsed += UnityEngine.Time.deltaTime;
			((UnityEngine.Component)this).renderer.material.SetColor("_TintColor",UnityEngine.Color.Lerp(new UnityEngine.Color(((float)((int)0)),((float)((int)0)),((float)((int)0)),((float)((int)0))),new UnityEngine.Color(((float)((int)0)),((float)((int)0)),((float)((int)0)),((float)((int)1))),this.elapsed));
		}
		else
		{
			// The fade-out always starts from full, whatever elapsed had reached.
			this.fadeOutLevel -= UnityEngine.Time.deltaTime;
			((UnityEngine.Component)this).renderer.material.SetColor("_TintColor",UnityEngine.Color.Lerp(new UnityEngine.Color(((float)((int)0)),((float)((int)0)),((float)((int)0)),((float)((int)0))),new UnityEngine.Color(((float)((int)0)),((float)((int)0)),((float)((int)0)),((float)((int)1))),this.fadeOutLevel));
			UnityEngine.Object.Destroy(((UnityEngine.Component)this).gameObject,((float)2));
		}
	}
}
