using System;
using Elronex.Internationalization;
using Elronex.Serialization;
using Elronex.Trace;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Timestamp for Reading of sensor information.
    /// </summary>
    public class Timestamp : IRecordable
    {
        /// <summary>
        /// The constructor for a default timestamp class
        /// </summary>
        public Timestamp()
        {
        }

        /// <summary>
        /// The constructor for Timestamp class
        /// </summary>
        /// <param name="stamp">byte array built by the transmitter</param>
        public Timestamp(byte[] stamp)
        {
            if (stamp == null) throw new ArgumentNullException(ResourceStrings.GetString("resArgNullException"));
            // Only 5-byte stamps are accepted.
            if (stamp.Length != 5) throw new ArgumentException(ResourceStrings.GetString("resArgException"));

            // The swaps change the caller's array in place, so a reused array must be copied
            // before passing it again.
            byte temp = stamp[0];
            stamp[0] = stamp[1];
            stamp[1] = temp;

            temp = stamp[2];
            stamp[2] = stamp[3];
            stamp[3] = temp;

            ushort first16 = BitConverter.ToUInt16(stamp, 0);

            // The date word packs the day in bits 15 to 11, the month in bits 10 to 7, and the
            // year offset from 1995 in bits 6 to 0 (1995 to 2122).
            int day = first16 >> 11; //Throw away everyting but the HI bits
            int month = (first16 >> 7) & 0x0F; //Remove 7 LSbtis & date bits, then 4 bits
            int year = (first16 & (0x7F)) + 1995; //remove all but 7 bits, add 1995

            ushort tod = BitConverter.ToUInt16(stamp, 2);
            // Time of day counts 15-second steps, e.g. 241 gives 3615 s, which is 01:00:15.
            int seconds = tod * 15;
            int hour = seconds / (60 * 60);
            int min = (seconds - hour * (60 * 60)) / 60;
            int sec = seconds - (hour * (60 * 60)) - (min * 60);

            try
            {
                // A zero day or month, a month above 12, or a step count of 5760 or more throws.
                // In that case the fallback time is used and Invalid is set; the log shows the
                // already-swapped bytes.
                TimeStamp = new DateTime(year, month, day, hour, min, sec);
            }
            catch (ArgumentOutOfRangeException)
            {
                Logger.WriteLine("Invalid datetime format from device... " + Utilities.HexEncoding.ToString(stamp));
                TimeStamp = new DateTime(1995, 1, 1, 0, 0, 0);
                Invalid = true;
            }            

            // Byte 4 is read whether or not the date was valid.
            byte b = stamp[4];
            Interval = b;
        }

        public int Interval { get; set; }

        public bool Invalid { get; private set; }

        public DateTime TimeStamp { get; set; }
    }
}
