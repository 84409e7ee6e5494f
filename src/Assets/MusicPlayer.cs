/// <summary>
/// Plays a music track that survives scene loads. It fades in, plays an optional intro clip, then
/// switches to a looping clip, and it fades out on request. Start picks a volume factor from the
/// instance name and begins FadeInRoutine. Update keeps the volume at the options-scaled target
/// except during a fade, and switches to the loop clip whenever playback stops. It starts
/// FadeOutRoutine when another script sets fadeRequested.
/// </summary>
[System.Serializable]
public class MusicPlayer : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip introClip;

	public UnityEngine.AudioClip loopClip;

	public GameOptions audioOptions;

	public float trackVolume;

	public float targetVolume;

	public bool fadeRequested;

	public bool isFadingOut;

	public bool isFadingIn;

	public MusicPlayer()
	{
	}

	public virtual void Awake()
	{
		// Keeps this object across scene loads, so it only goes away through the destroy at the
		// end of the fade-out.
		UnityEngine.Object.DontDestroyOnLoad(((UnityEngine.Component)this).transform.gameObject);
	}

	public virtual void Start()
	{
		this.audioOptions = ((GameOptions)UnityEngine.GameObject.Find("_options").GetComponent(typeof(GameOptions)));
		((UnityEngine.MonoBehaviour)this).gameObject.tag = "music_pref";
		this.trackVolume = 1;
		// Names carry the "(Clone)" suffix Unity adds to instantiated prefabs, and a name that
		// matches none of these keeps the factor 1.
		if(((UnityEngine.MonoBehaviour)this).name == "menu_music(Clone)")
		{
			this.trackVolume = 0.3f;
		}
		if(((UnityEngine.MonoBehaviour)this).name == "bkg_music1(Clone)")
		{
			this.trackVolume = 0.6f;
		}
		if(((UnityEngine.MonoBehaviour)this).name == "bkg_music2(Clone)")
		{
			this.trackVolume = 0.6f;
		}
		if(((UnityEngine.MonoBehaviour)this).name == "bkg_music3(Clone)")
		{
			this.trackVolume = 0.6f;
		}
		if(((UnityEngine.MonoBehaviour)this).name == "bkg_music4(Clone)")
		{
			this.trackVolume = 1;
		}
		if(((UnityEngine.MonoBehaviour)this).name == "bkg_music5(Clone)")
		{
			this.trackVolume = 0.7f;
		}
		if(((UnityEngine.MonoBehaviour)this).name == "bkg_music6(Clone)")
		{
			this.trackVolume = 0.8f;
		}
		if(((UnityEngine.MonoBehaviour)this).name == "bkg_music7(Clone)")
		{
			this.trackVolume = 1;
		}
		// Example: a factor of 0.6 with musicVolume 50 gives 0.6 / 100 * 50 = 0.3.
		this.targetVolume = this.trackVolume / 100 * this.audioOptions.musicVolume;
		((UnityEngine.MonoBehaviour)this).StartCoroutine(this.FadeInRoutine());
		if((bool)((UnityEngine.Object)this.introClip))
		{
			((UnityEngine.Component)this).audio.clip = this.introClip;
			((UnityEngine.Component)this).audio.Play();
		}
	}

	public virtual void Update()
	{
		this.targetVolume = this.trackVolume / 100 * this.audioOptions.musicVolume;
		if(!this.isFadingOut)
		{
			if(!this.isFadingIn)
			{
				((UnityEngine.Component)((UnityEngine.Component)this).audio).audio.volume = this.targetVolume;
			}
		}
		// This runs when the intro ends or when no intro was set, so the loop clip takes over and
		// then repeats.
		if(!((UnityEngine.Component)this).audio.isPlaying)
		{
			((UnityEngine.Component)this).audio.clip = this.loopClip;
			((UnityEngine.Component)this).audio.loop = true;
			((UnityEngine.Component)this).audio.Play();
		}
		if(this.fadeRequested)
		{
			this.fadeRequested = false;
			// Stopping all coroutines cancels a fade-in still in progress. isFadingOut then stops
			// Update from overwriting the falling volume.
			this.isFadingOut = true;
			((UnityEngine.MonoBehaviour)this).StopAllCoroutines();
			((UnityEngine.MonoBehaviour)this).StartCoroutine(this.FadeOutRoutine());
		}
		((UnityEngine.Component)this).audio.mute = this.audioOptions.musicMuted;
	}

	public virtual System.Collections.IEnumerator FadeOutRoutine()
	{
		float duration = 4;
		float fadeAmount = 0;
		// Volume falls from targetVolume at a quarter per second, so a target of 0.3 reaches zero
		// after about 1.2 s, and the object is destroyed 2 s later.
		while (fadeAmount < this.targetVolume)
		{
			fadeAmount += UnityEngine.Time.deltaTime / duration;
			((UnityEngine.Component)((UnityEngine.Component)this).audio).audio.volume = this.targetVolume - fadeAmount;
			yield return new UnityEngine.WaitForFixedUpdate();
		}
		((UnityEngine.Component)((UnityEngine.Component)this).audio).audio.volume = ((float)((int)0));
		UnityEngine.Object.Destroy(((UnityEngine.Component)this).gameObject,((float)2));
	}

	public virtual System.Collections.IEnumerator FadeInRoutine()
	{
		// While this is set, Update leaves the rising volume alone until the target is reached.
		this.isFadingIn = true;
		float duration = 4;
		float fadeAmount = 0;
		while (fadeAmount < this.targetVolume)
		{
			fadeAmount += UnityEngine.Time.deltaTime / duration;
			((UnityEngine.Component)((UnityEngine.Component)this).audio).audio.volume = fadeAmount;
			yield return new UnityEngine.WaitForFixedUpdate();
		}
		((UnityEngine.Component)((UnityEngine.Component)this).audio).audio.volume = this.targetVolume;
		this.isFadingIn = false;
	}
}
