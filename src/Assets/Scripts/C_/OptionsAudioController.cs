/*
 * Plays a short-lived sound using the volume and mute settings from the GameOptions on "_options",
 * then destroys the child "Plane" after 1 second and the whole object after 4.
 */
using UnityEngine;
[System.Serializable]
public class OptionsAudioController : MonoBehaviour
{
    private float lifetime;
    public GameOptions options;
    public OptionsAudioController()
    {
    }
    public void Start()
    {
        options = (GameOptions)(GameObject.Find("_options").GetComponent(typeof(GameOptions)));
        GetComponent<AudioSource>().volume = options.scaledVolume;
        GetComponent<AudioSource>().mute = options.muted;
        lifetime = 4;
        Destroy(transform.Find("Plane").gameObject, 1f);
        Destroy(gameObject, lifetime);
    }
    public void Update()
    {
    }
}
