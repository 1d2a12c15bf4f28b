namespace RENLAVO
{
    /// <summary>
    /// Sound switches for the pooled sounds (GamePool) and the music.
    /// </summary>
    public static class DDPool
    {
        static bool sAudioEnabled = true;
        static bool sMusicEnabled = true;

        public static void SetAudioEnabled(bool aEnabled)
        {
            sAudioEnabled = aEnabled;
        }

        public static bool IsAudioEnabled()
        {
            return sAudioEnabled;
        }

        public static void SetMusicEnabled(bool aEnabled)
        {
            sMusicEnabled = aEnabled;
        }
    }
}
