using UnityEngine;

namespace GameSpace
{
    /// <summary>
    /// Position helpers for the popups.
    /// </summary>
    public static class GameUtil
    {
        /// <summary>
        /// A world point in the HP panel's space: the reference screen with its origin at the top left, y zero or below.
        /// </summary>
        public static Vector3 WorldToUIPosition(Vector3 world)
        {
            Camera camera = GameData.camera != null ? GameData.camera : Camera.main;
            Vector3 screen = camera.WorldToScreenPoint(world);
            return new Vector3(screen.x * GameConstants.normalScreenW / Screen.width,
                (screen.y - Screen.height) * GameConstants.normalScreenH / Screen.height, 0);
        }

        /// <summary>
        /// The offset of that length along dir; zero for a zero dir.
        /// </summary>
        public static Vector3 getDirDistancePos(Vector3 dir, float distance)
        {
            return dir.normalized * distance;
        }
    }
}
