namespace Acme.Utils
{
    public static class TimeUtil
    {
        /// <summary>
        /// HH:MM:SS; hours past 24 are not wrapped (3725 gives 01:02:05).
        /// </summary>
        public static string GetHMSFromSecons(long seconds)
        {
            return $"{seconds / 3600:00}:{seconds / 60 % 60:00}:{seconds % 60:00}";
        }
    }
}
