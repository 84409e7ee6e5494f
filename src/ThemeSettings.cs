using UnityEngine;

[System.Serializable]
public class ThemeSettings
{
    public int minSize;

    public int maxSize;

    public Color primaryColor;

    public Color secondaryColor;

    public Color textColor;

    public Color shadowColor;

    public Color highlightColor;

    public Color borderColor;

    public Color backgroundColor;

    public Color accentColor;

    public Color headerColor;

    public Color footerColor;

    public Color hoverColor;

    public Color disabledColor;

    public bool useGradient;

    public bool showBorder;

    public bool allowFlip;
}
