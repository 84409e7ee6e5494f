/*
 * Once at start, moves its object to y = -12 when the level index read from the GameController on
 * "_main" is 5, 6 or 7; x and z are kept, and any other level leaves the object where it was
 * placed.
 */
using UnityEngine;
[System.Serializable]
public class FloorDropController : MonoBehaviour
{
    private GameController game;
    public FloorDropController()
    {
    }
    public void Start()
    {
        game = (GameController)(GameObject.Find("_main").GetComponent(typeof(GameController)));
        if (game.LevelIndex != 0 && game.LevelIndex == 5)
        {
            // Vector3 is a struct, so y is changed on a copy that is then written back to the
            // transform.
            Vector3 position = transform.position;
            position.y = -12;
            transform.position = position;
        }
        if (game.LevelIndex != 0 && game.LevelIndex == 6)
        {
            Vector3 position = transform.position;
            position.y = -12;
            transform.position = position;
        }
        if (game.LevelIndex != 0 && game.LevelIndex == 7)
        {
            Vector3 position = transform.position;
            position.y = -12;
            transform.position = position;
        }
    }
    public void Update()
    {
    }
}
