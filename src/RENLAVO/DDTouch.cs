using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// One finger, or the mouse, in one frame.
    /// </summary>
    public class DDTouch
    {
        public TouchPhase Phase;
        public Vector2 DeltaPosition;
    }
}
