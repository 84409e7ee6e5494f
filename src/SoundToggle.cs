/*
 * A mouse press flips soundOn and stores its inverse in the "_options" object's GameOptions, as
 * muted or musicMuted, chosen by this object's name.
 */
using UnityEngine;

[System.Serializable]
public class SoundToggle : MonoBehaviour {

	public bool soundOn = true;

	public virtual void OnMouseDown () {
		GameOptions options = (GameOptions)GameObject.Find("_options").GetComponent(typeof(GameOptions));
		soundOn = !soundOn;
		if (name == "ico_Volume")
			options.muted = !soundOn;
		if (name == "ico_Music")
			options.musicMuted = !soundOn;
	}

	public virtual void Main () {
	}
}
