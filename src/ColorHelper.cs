using UnityEngine;

/// <summary>
/// Colour helpers for team colours.
/// </summary>
public static class ColorHelper
{
    /// <summary>
    /// A saturated, light colour of any hue.
    /// </summary>
    public static Color RandomBrightColor()
    {
        return Color.HSVToRGB(Random.value, Random.Range(0.7f, 1f), Random.Range(0.85f, 1f));
    }

    /// <summary>
    /// The distance between two colours, from 0 for the same colour to 1 for black against white.
    /// </summary>
    public static float HowSimilar(this Color a, Color b)
    {
        float dr = a.r - b.r, dg = a.g - b.g, db = a.b - b.b;
        return Mathf.Sqrt(dr * dr + dg * dg + db * db) / Mathf.Sqrt(3);
    }
}
