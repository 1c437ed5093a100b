using System;
using UnityEngine;

/// <summary>
/// An IMGUI horizontal slider: a track and a thumb the player presses or drags.
/// </summary>
[Serializable]
public class HorizontalSlider
{
    public Texture2D track, thumb;

    /// <summary>
    /// pos is in the open area's coordinates; a press or drag on it (widened by the thumb) sets the
    /// value there. Returns the value clamped to min..max.
    /// </summary>
    public float Draw(Rect pos, float min, float max, float value, Vector2 thumbSize)
    {
        Event e = Event.current;
        Rect hit = new Rect(pos.x - thumbSize.x / 2, pos.y - thumbSize.y / 2, pos.width + thumbSize.x, pos.height + thumbSize.y);
        if ((e.type == EventType.MouseDown || e.type == EventType.MouseDrag) && hit.Contains(e.mousePosition))
        {
            value = min + (e.mousePosition.x - pos.x) / pos.width * (max - min);
            e.Use();
        }
        value = Mathf.Clamp(value, min, max);
        float x = pos.x + (value - min) / (max - min) * pos.width;
        GUI.DrawTexture(pos, track);
        GUI.DrawTexture(new Rect(x - thumbSize.x / 2, pos.y + (pos.height - thumbSize.y) / 2, thumbSize.x, thumbSize.y), thumb);
        return value;
    }
}
