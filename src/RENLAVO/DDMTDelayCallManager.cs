using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// DDDelay for callers on any thread: calls are queued under a lock and handed to DDDelay on
    /// the loop.
    /// </summary>
    public class DDMTDelayCallManager : DDMonoSingleton<DDMTDelayCallManager>
    {
        List<KeyValuePair<float, Action>> mQueue = new List<KeyValuePair<float, Action>>();

        public void MTDelayCall(float aSeconds, Action aAction)
        {
            lock (mQueue)
            {
                mQueue.Add(new KeyValuePair<float, Action>(aSeconds, aAction));
            }
        }

        void Update()
        {
            List<KeyValuePair<float, Action>> aCalls;
            lock (mQueue)
            {
                aCalls = new List<KeyValuePair<float, Action>>(mQueue);
                mQueue.Clear();
            }
            foreach (var aCall in aCalls)
            {
                DDDelay.DelayCall(aCall.Key, aCall.Value);
            }
        }
    }
}
