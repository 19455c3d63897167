/*
 * Extension method that returns a copy of a color with only its alpha replaced.
 */
using UnityEngine;

public static class Utils
{
    public static Color WithA(this Color c, float a)
    {
        return new Color(c.r, c.g, c.b, a);
    }
}
