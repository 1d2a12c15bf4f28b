using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// Runs actions after a delay in game time, on the game loop.
    /// </summary>
    public class DDDelay : DDMonoSingleton<DDDelay>
    {
        class DelayItem
        {
            public string mLabel;
            public float mTime;
            public Action mAction;
        }

        List<DelayItem> mItems = new List<DelayItem>();

        public static void DelayCall(float aSeconds, Action aAction)
        {
            DelayCall(null, aSeconds, aAction);
        }

        /// <summary>
        /// The label lets DelayContains tell whether a call is still waiting.
        /// </summary>
        public static void DelayCall(string aLabel, float aSeconds, Action aAction)
        {
            sInstance.mItems.Add(new DelayItem { mLabel = aLabel, mTime = Time.time + aSeconds, mAction = aAction });
        }

        public static bool DelayContains(string aLabel)
        {
            return sInstance.mItems.Exists((DelayItem aItem) => aItem.mLabel == aLabel);
        }

        void Update()
        {
            // Due items leave the list before they run, so an action may schedule new ones.
            List<DelayItem> aDue = mItems.FindAll((DelayItem aItem) => aItem.mTime <= Time.time);
            mItems.RemoveAll((DelayItem aItem) => aItem.mTime <= Time.time);
            foreach (DelayItem aItem in aDue)
            {
                aItem.mAction();
            }
        }
    }
}
