using UnityEngine;

namespace RENLAVO
{
    class DDIap
    {
        static DDIap _sInstance;
        public static DDIap sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new DDIap();
                }
                return _sInstance;
            }
        }

        /// <summary>
        /// Made once per run of the app, so each run counts one start.
        /// </summary>
        DDIap()
        {
            PlayerPrefs.SetInt("DDIap_GlobalAppNum", pGlobalAppNum + 1);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// How many times the app has started, kept in PlayerPrefs.
        /// </summary>
        public int pGlobalAppNum
        {
            get { return PlayerPrefs.GetInt("DDIap_GlobalAppNum", 0); }
        }
    }
}
