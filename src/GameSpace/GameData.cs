using UnityEngine;

namespace GameSpace
{
    /// <summary>
    /// Game-wide state shared between scenes and panels.
    /// </summary>
    public static class GameData
    {
        /// <summary>The last step the event system reached, for tracing.</summary>
        public static string tickStep;

        /// <summary>Battle scene objects the popups use: its camera, the 3D text anchor and the HP number panel.</summary>
        public static Camera camera;
        public static GameObject ui3DAnchorGO;
        public static UIPanel HpPanel;
        /// <summary>True in the 2.5D view, where text popups are not turned to the camera.</summary>
        public static bool is25D = false;
    }
}
