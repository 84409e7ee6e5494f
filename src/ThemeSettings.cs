/*
 * A serializable set of theme values: model and material set indices, colour pairs for the score,
 * points, combo and game-over text, light and shadow colours, and flags for sparks and lantern
 * spinning.
 */
using UnityEngine;

[System.Serializable]
public class ThemeSettings
{
    public int modelSet;

    public int materialSet;

    public Color scoreColor;

    public Color scoreHue;

    public Color pointsColor;

    public Color pointsHue;

    public Color lightColor;

    public Color comboDigitColor;

    public Color comboDigitHue;

    public Color comboColor;

    public Color comboHue;

    public Color gameOverColor;

    public Color gameOverHue;

    public Color shadowColor;

    public bool impactSparks;

    public bool spinLanternsAboutY;

    public bool spinLanternsAboutZ;
}
