// Stand-in for the Xffect plug-in's effect component: whether it emits, and the direction it emits along.
using UnityEngine;

namespace Xft
{
    public class XffectComponent : MonoBehaviour
    {
        public bool emitting;
        public Vector3 directionAxis;

        /// <summary>Starts emitting from the beginning.</summary>
        public void Active() { emitting = true; }

        /// <summary>Stops emitting; the object stays shown.</summary>
        public void DeActive() { emitting = false; }

        public void SetDirectionAxis(Vector3 axis) { directionAxis = axis; }
    }
}
