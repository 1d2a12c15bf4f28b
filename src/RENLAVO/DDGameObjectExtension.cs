using UnityEngine;

namespace RENLAVO
{
    public static class DDGameObjectExtension
    {
        /// <summary>
        /// Gives the object and all its descendants the layer of its parent; a root keeps its own.
        /// </summary>
        public static void ddexSetLayer把父Layer赋给本对象及其子孙(this GameObject aGo)
        {
            if (aGo.transform.parent != null)
            {
                SetLayer(aGo.transform, aGo.transform.parent.gameObject.layer);
            }
        }

        static void SetLayer(Transform aTransform, int aLayer)
        {
            aTransform.gameObject.layer = aLayer;
            foreach (Transform aChild in aTransform)
            {
                SetLayer(aChild, aLayer);
            }
        }
    }
}
