/*
 * Converts between Unix seconds and DateTime. Seconds are counted from the 1970 UTC epoch and
 * returned as local time, and an outgoing DateTime is turned into UTC first.
 */
using System;
using ELRONEX;

namespace MIVANOR.Datalog
{
    public class UnixTimeConverter
    {
        public static DateTime EpocStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        public DateTime ToDateTime(TimeStampCell timeStamp)
        {
            // Reads only the second timestamp copy; the header and third copy are ignored.
            return EpocStart.AddSeconds((double) timeStamp.SecondTimeStampCopy).ToLocalTime();
        }

        public DateTime ToDateTime(uint timeStamp)
        {
            return EpocStart.AddSeconds((double) timeStamp).ToLocalTime();
        }

        public DateTime ToDateTime(UtcTimeUnix timeStamp)
        {
            return EpocStart.AddSeconds((double)timeStamp.time).ToLocalTime();
        }

        public UtcTimeUnix ToUnixTime(DateTime currentTime)
        {
            // The uint cast drops fractional seconds, so 12.9 seconds past the epoch becomes 12.
            return new UtcTimeUnix
                       {
                           time = (uint)currentTime.ToUniversalTime().Subtract(EpocStart).TotalSeconds
                       };
        }
    }
}
