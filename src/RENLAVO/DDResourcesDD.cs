/*
 * Loads an asset of type T by its path inside a Resources folder.
 */
using UnityEngine;

namespace RENLAVO
{
    public static class DDResourcesDD
    {
        public static T Load<T>(string aPath) where T : Object
        {
            return Resources.Load<T>(aPath);
        }
    }
}
