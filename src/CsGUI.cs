global using UIRelative = CsGUI.UIRelative;
using UnityEngine;

/// <summary>
/// Scales the 1024 x 768 design layout to the screen.
/// </summary>
public static class CsGUI
{
    public enum UIRelative
    {
        AllRelative
    }

    public static float XRate
    {
        get { return Screen.width / 1024f; }
    }

    public static float YRate
    {
        get { return Screen.height / 768f; }
    }

    public static float CX(float x)
    {
        return x * XRate;
    }

    public static float CY(float y)
    {
        return y * YRate;
    }

    /// <summary>
    /// A negative width stays negative (mirrored drawing).
    /// </summary>
    public static Rect CRect(float x, float y, float w, float h, UIRelative r)
    {
        return new Rect(CX(x), CY(y), CX(w), CY(h));
    }

    public static Rect LerpRect(Rect a, Rect b, float t)
    {
        return new Rect(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.width, b.width, t), Mathf.Lerp(a.height, b.height, t));
    }
}
