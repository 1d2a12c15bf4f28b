namespace RENLAVO
{
    public static class DDMsg
    {
        /// <summary>
        /// Goes to the log: a modal window would stop the game loop.
        /// </summary>
        public static void msgBox(string aText)
        {
            DDLog.Log("msgBox", aText);
        }
    }
}
