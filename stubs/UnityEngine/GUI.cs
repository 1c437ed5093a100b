// Stand-in for Unity's immediate-mode GUI: GUI, GUILayout areas, GUIUtility, Event and the OnGUI passes of a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        /// <summary>What the last repaint pass drew, one line a control, for the host's screen command.</summary>
        public static readonly List<string> drawn = new List<string>();
        /// <summary>A click the host queued for the next frame's mouse pass, in GUI coordinates (top-left origin).</summary>
        public static Vector2? click;

        public static bool enabled = true;
        public static int depth;
        public static Color contentColor = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin skinField;
        /// <summary>Null sets the default skin back.</summary>
        public static GUISkin skin { get { return skinField ?? defaultSkin; } set { skinField = value; } }

        /// <summary>The open areas and windows, innermost on top, in screen coordinates.</summary>
        internal static readonly Stack<Rect> areas = new Stack<Rect>();
        static readonly Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);

        /// <summary>The OnGUI passes of one frame: a mouse pass front to back when a click is pending, then a repaint pass
        /// back to front that records what is drawn.</summary>
        internal static void Frame()
        {
            if (click != null) Pass(Ordered(), click);
            drawn.Clear();
            List<MonoBehaviour> back = Ordered();
            back.Reverse();
            Pass(back, null);
            click = null;
            foreach (MonoBehaviour mb in depths.Keys.Where(mb => mb.IsDead).ToList()) depths.Remove(mb);
        }

        /// <summary>The behaviours with OnGUI, front first: ascending last-known depth, ties in hierarchy order.</summary>
        static List<MonoBehaviour> Ordered()
        {
            return Engine.Behaviours().Where(mb => mb.FindMethod("OnGUI", 0) != null)
                .OrderBy(mb => depths.TryGetValue(mb, out int d) ? d : 0).ToList();
        }

        static void Pass(List<MonoBehaviour> list, Vector2? at)
        {
            Event.current = new Event { click = at, mouse = at };
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.started || !mb.enabled || mb.IsDead || !mb.gameObject.activeInHierarchy) continue;
                skin = null;
                enabled = true;
                contentColor = Color.white;
                matrix = Matrix4x4.identity;
                areas.Clear();
                depth = depths.TryGetValue(mb, out int d) ? d : 0;
                mb.CallMessage("OnGUI", null, false);
                depths[mb] = depth;
            }
        }

        /// <summary>A rect moved by the innermost area's or window's origin.</summary>
        internal static Rect Offset(Rect r)
        {
            if (areas.Count == 0) return r;
            return new Rect(areas.Peek().x + r.x, areas.Peek().y + r.y, r.width, r.height);
        }

        /// <summary>True for the first enabled control whose rect, inside every open area, holds the pending click; it takes the click.</summary>
        static bool Take(Rect r)
        {
            Vector2? p = Event.current.click;
            if (p == null || !enabled || !Offset(r).Contains(p.Value) || areas.Any(a => !a.Contains(p.Value))) return false;
            Event.current.click = null;
            return true;
        }

        static void Record(string kind, Rect r, string what, GUIStyle style)
        {
            Rect a = Offset(r);
            drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0}, {2:0}, {3:0}, {4:0}) {5}{6}{7}{8}", kind, a.x, a.y, a.width,
                a.height, what, style == null || style.name == "" ? "" : " " + style.name, enabled ? "" : " disabled",
                matrix.rotation == 0 ? "" : " rotated " + matrix.rotation.ToString(CultureInfo.InvariantCulture)));
        }

        static string Quote(string text) { return "\"" + text + "\""; }

        public static void Label(Rect position, string text) { Label(position, text, skin.GetStyle("label")); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, Quote(text), style); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("Button", position, Quote(text), style);
            return Take(position);
        }

        /// <summary>Returns the value flipped when clicked.</summary>
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Record("Toggle", position, (value ? "on " : "off ") + Quote(text), style);
            return Take(position) ? !value : value;
        }

        /// <summary>Missing art (null) is recorded as "null".</summary>
        public static void DrawTexture(Rect position, Texture image)
        {
            Record("Texture", position, image == null ? "null" : image.name ?? "unnamed", null);
        }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            DrawTexture(position, image);
        }

        /// <summary>Calls the window function at once; rects inside are relative to the window's origin.</summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Record("Window", clientRect, Quote(text), style);
            areas.Push(Offset(clientRect));
            func(id);
            areas.Pop();
            return clientRect;
        }
    }

    public static class GUILayout
    {
        /// <summary>Later rects are offset by the area's origin and clipped to it; areas nest.</summary>
        public static void BeginArea(Rect screenRect) { GUI.areas.Push(GUI.Offset(screenRect)); }
        public static void EndArea() { GUI.areas.Pop(); }
    }

    public static class GUIUtility
    {
        /// <summary>Only the angle is kept (the screen record notes it).</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.matrix.rotation += angle; }
    }

    public enum EventType { MouseDown, MouseDrag, Repaint, Used }

    /// <summary>The event an OnGUI pass handles; a mouse pass carries the pending click until a control takes it.</summary>
    public class Event
    {
        public static Event current;
        internal Vector2? click, mouse;

        public EventType type { get { return click != null ? EventType.MouseDown : mouse != null ? EventType.Used : EventType.Repaint; } }

        /// <summary>The click's position in the innermost area's coordinates.</summary>
        public Vector2 mousePosition
        {
            get
            {
                Vector2 m = mouse ?? new Vector2();
                Rect a = GUI.areas.Count > 0 ? GUI.areas.Peek() : new Rect();
                return new Vector2(m.x - a.x, m.y - a.y);
            }
        }

        /// <summary>No later control gets the click.</summary>
        public void Use() { click = null; }
    }
}
