using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// A service object made on first use and kept across scene loads; made again if it was
    /// destroyed.
    /// </summary>
    public class DDMonoSingleton<T> : MonoBehaviour where T : DDMonoSingleton<T>
    {
        static T _sInstance;
        public static T sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    GameObject aGo = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(aGo);
                    _sInstance = aGo.AddComponent<T>();
                }
                return _sInstance;
            }
        }
    }
}
