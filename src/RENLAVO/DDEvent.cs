using System;
using System.Collections.Generic;

namespace RENLAVO
{
    /// <summary>
    /// Game-wide messages: SendEvent passes the data to every callback added for that event type.
    /// </summary>
    public static class DDEvent
    {
        static Dictionary<Enum, DDEventCallback> sCallbacks = new Dictionary<Enum, DDEventCallback>();

        public static void AddEventListener(Enum aType, DDEventCallback aCallback)
        {
            DDEventCallback aOld;
            sCallbacks.TryGetValue(aType, out aOld);
            sCallbacks[aType] = aOld + aCallback;
        }

        public static void SendEvent(Enum aType, object aData)
        {
            DDEventCallback aCallback;
            if (sCallbacks.TryGetValue(aType, out aCallback) && aCallback != null)
            {
                aCallback(aData);
            }
        }
    }
}
