using System;

namespace Elronex.Device.SLS.TagWriter
{
    /// <summary>
    /// Seconds since 1970-01-01 as the SLS clock counts them; the DateTime kind is left as given.
    /// </summary>
    internal static class TimeStampHelper
    {
        private static readonly DateTime Origin = new DateTime(1970, 1, 1);

        public static double ConvertToUnixTimestamp(DateTime date)
        {
            return Math.Floor((date - Origin).TotalSeconds);
        }

        public static DateTime ConvertFromUnixTimestamp(int timestamp)
        {
            return Origin.AddSeconds(timestamp);
        }
    }
}
