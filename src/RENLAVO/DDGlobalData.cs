namespace RENLAVO
{
    public static class DDGlobalData
    {
        /// <summary>
        /// The app's key at Appodeal; the stand-in SDK takes any text.
        /// </summary>
        public const string ANDROID_APPODEAL_KEY = "appodeal-app-key";
    }
}
