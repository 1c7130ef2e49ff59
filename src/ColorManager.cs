/*
 * Builds Unity colours from hex strings or integer channels, dividing each channel by 255, and
 * adds an extension that changes only a Graphic's alpha.
 */
using System.Globalization;
using UnityEngine.UI;

/// <summary>
/// Colours from hex strings ("RRGGBB" or "RRGGBBAA") or from 0..255 channels.
/// </summary>
public static class ColorManager
{
    public static UnityEngine.Color Color(string hex)
    {
        int r = int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        int g = int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        int b = int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        // "FF8000" has no alpha pair and gets 255; "FF800080" gets 128, so 0.5 after division.
        int a = hex.Length >= 8 ? int.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : 255;
        return Color(r, g, b, a);
    }

    public static UnityEngine.Color Color(int r, int g, int b)
    {
        return Color(r, g, b, 255);
    }

    public static UnityEngine.Color Color(int r, int g, int b, int a)
    {
        return new UnityEngine.Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    public static UnityEngine.Color RandomColor()
    {
        // Random.Range with int bounds excludes the maximum, so each channel is 0 to 255.
        return Color(UnityEngine.Random.Range(0, 256), UnityEngine.Random.Range(0, 256), UnityEngine.Random.Range(0, 256));
    }

    public static void changeAlpha(this Graphic graphic, float alpha)
    {
        // Color is a struct, so it is copied, changed and assigned back.
        UnityEngine.Color c = graphic.color;
        c.a = alpha;
        graphic.color = c;
    }
}
