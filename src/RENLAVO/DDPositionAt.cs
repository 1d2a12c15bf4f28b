using UnityEngine;

namespace RENLAVO
{
    public static class DDPositionAt
    {
        /// <summary>
        /// The world point at a fraction of the screen (0..1 from the bottom left) through the main
        /// camera.
        /// </summary>
        public static Vector3 getPositionAtDivice100(float aX, float aY)
        {
            return Camera.main.ViewportToWorldPoint(new Vector3(aX, aY, Camera.main.nearClipPlane));
        }
    }
}
