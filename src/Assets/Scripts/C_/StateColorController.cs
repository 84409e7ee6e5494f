/*
 * Once at start, sets this object's material _Color to the shadowColor of the theme chosen by the
 * GameController's LevelIndex, without editing any vertices.
 */
using UnityEngine;
[System.Serializable]
public class StateColorController : MonoBehaviour
{
    private GameController game;
    public StateColorController()
    {
    }
    public void Start()
    {
        game = (GameController)(GameObject.Find("_main").GetComponent(typeof(GameController)));
        Color color;
        color = (Color)UnityScript.Lang.UnityRuntimeServices.GetProperty(game.ThemeList[game.LevelIndex], "shadowColor");
        renderer.material.SetColor("_Color", color);
    }
    public void Update()
    {
    }
}
