using UnityEngine;

namespace GameSpace
{
    /// <summary>
    /// Turns objects to face the camera.
    /// </summary>
    public static class Billboard
    {
        public static void updateXYZ(Transform target, Transform camera)
        {
            target.rotation = camera.rotation;
        }
    }
}
