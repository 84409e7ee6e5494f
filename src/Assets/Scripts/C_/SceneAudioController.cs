/*
 * Plays a short-lived sound whose pitch rises with the GameController's NewBlockCount and obeys
 * the mute option, then removes its "Cube" and "Plane" children after 0.3 s and itself after 1.5
 * s.
 */
using UnityEngine;
[System.Serializable]
public class SceneAudioController : MonoBehaviour
{
    private GameController game;
    private float lifetime;
    public GameOptions options;
    public SceneAudioController()
    {
    }
    public void Start()
    {
        options = (GameOptions)(GameObject.Find("_options").GetComponent(typeof(GameOptions)));
        game = (GameController)(GameObject.Find("_main").GetComponent(typeof(GameController)));
        lifetime = 1.5f;
        // Pitch is 0.9 plus 0.1 per counted block, so a count of 3 gives 1.2.
        GetComponent<AudioSource>().pitch = 0.9f + (game.NewBlockCount * 0.1f);
        GetComponent<AudioSource>().mute = options.muted;
        Destroy(transform.Find("Cube").gameObject, 0.3f);
        Destroy(transform.Find("Plane").gameObject, 0.3f);
        Destroy(gameObject, lifetime);
    }
    public void Update()
    {
    }
}
