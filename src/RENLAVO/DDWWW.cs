using System;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// Runs a WWW request in a coroutine and calls back with it when it is done.
    /// </summary>
    public class DDWWW : DDMonoSingleton<DDWWW>
    {
        public static void StartWWW(string aUrl, Action<WWW, object> aCallback, object aObj)
        {
            sInstance.StartCoroutine(sInstance.WaitWWW(new WWW(aUrl), aCallback, aObj));
        }

        System.Collections.IEnumerator WaitWWW(WWW aWWW, Action<WWW, object> aCallback, object aObj)
        {
            while (!aWWW.isDone)
            {
                yield return null;
            }
            aCallback(aWWW, aObj);
        }
    }
}
