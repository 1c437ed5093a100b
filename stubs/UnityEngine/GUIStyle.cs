// Stand-in for Unity's GUI styling: GUIStyle, GUIStyleState, GUISkin, RectOffset and the text enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    [Serializable]
    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    /// <summary>Serializable as in Unity, so Instantiate gives a clone its own copy.</summary>
    [Serializable]
    public class GUIStyle
    {
        /// <summary>The skin's name for it; "" for a style made in code.</summary>
        public string name = "";
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public Font font;
        public bool wordWrap, richText;
        public RectOffset padding = new RectOffset();
        public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();

        public GUIStyle() { }

        /// <summary>A deep copy: padding and the states are copied too, so scaling the copy leaves the skin's style alone.</summary>
        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            font = other.font;
            wordWrap = other.wordWrap;
            richText = other.richText;
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            active = new GUIStyleState { textColor = other.active.textColor, background = other.active.background };
        }

        /// <summary>A style named in the current skin.</summary>
        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
    }

    public class GUISkin : Object
    {
        public Font font;
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The same style for each name, case-insensitive; an unknown name gets a new default style.</summary>
        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle { name = styleName };
            return style;
        }
    }
}
