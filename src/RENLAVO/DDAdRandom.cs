namespace RENLAVO
{
    public static class DDAdRandom
    {
        static System.Random sRandom = new System.Random();

        /// <summary>
        /// An int from aMin up to, but not including, aMax.
        /// </summary>
        public static int Range(int aMin, int aMax)
        {
            return sRandom.Next(aMin, aMax);
        }
    }
}
