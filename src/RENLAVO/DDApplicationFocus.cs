using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// Passes OnApplicationFocus on to the registered callbacks. The list is static so that
    /// callbacks survive the object being made again.
    /// </summary>
    public class DDApplicationFocus : DDMonoSingleton<DDApplicationFocus>
    {
        static List<Action<bool>> sCallbacks = new List<Action<bool>>();

        public void AddApplicationFocusCallback(Action<bool> aCallback)
        {
            sCallbacks.Add(aCallback);
        }

        void OnApplicationFocus(bool aHasFocus)
        {
            foreach (Action<bool> aCallback in sCallbacks.ToArray())
            {
                aCallback(aHasFocus);
            }
        }
    }
}
