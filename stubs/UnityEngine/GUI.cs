// Stand-in for Unity's immediate-mode GUI.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>What the last repaint pass drew, one line a control, for the host's screen command.</summary>
        public static readonly List<string> drawn = new List<string>();
        /// <summary>A click the host queued for the next frame's mouse pass, in GUI coordinates.</summary>
        public static Vector2? click;

        /// <summary>The OnGUI passes of one frame.</summary>
        internal static void Frame()
        {
            drawn.Clear();
            foreach (MonoBehaviour mb in Engine.Behaviours())
                if (mb.started && mb.enabled && !mb.IsDead) mb.CallMessage("OnGUI", null, false);
        }
    }
}
