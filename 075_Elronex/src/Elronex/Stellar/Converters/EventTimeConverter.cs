/*
 * Converts the timestamp in a log event frame to a DateTime, choosing the decoding by the header
 * byte. ALTAIR frames count minutes back from the current clock. Other frames carry a packed date
 * in bytes 6–7 and a count of 15-second steps since midnight in bytes 8–9. Unlike the calibration
 * converter, a bad normal frame is not swallowed but rethrown as DataFormatException with the
 * whole frame in hex.
 */
namespace Elronex.Stellar.Converters
{
    using System;
    using Elronex.Detector;
    using Elronex.Utilities;

    public static class EventTimeConverter
    {
        const int Header = 0;
        public static DateTime Convert(byte[] frame, DateTime? altairActivation)
        {
            return DetectorMeta.IsDetectorNameAndHeader("ALTAIR", frame[Header])
                ? ConvertAltair(frame, altairActivation)
                : ConvertNormal(frame);
                        
        }

        private static DateTime ConvertAltair(byte[] frame, DateTime? activationDate)
        {
            int minutes = BitConverter.ToInt32(new[] { frame[9], frame[8], frame[7], frame[6] }, 0);            
            return DateTime.Now.Subtract(new TimeSpan(0, minutes, 0));
        }

        private static DateTime ConvertNormal(byte[] frame)
        {
            DateTime result;

            try
            {
                // Byte 6 is the high byte of the packed date, which uses the same day, month and
                // year layout as the calibration dates.
                ushort eventHigh = frame[6];
                ushort eventLow = frame[7];

                ushort source = (ushort)(eventHigh << 8);
                source += eventLow;

                byte timeLow = frame[8];
                byte timeHigh = frame[9];
                // The array holds frame[9] then frame[8], so on a little-endian machine frame[8]
                // is the high byte of the step count.
                var total = BitConverter.ToUInt16(new[] { timeHigh, timeLow }, 0);

                int day = source >> 11;
                int month = (source >> 7) & 0xF;                           // 0xF = 15 or 4 bits
                int year = (source & 0x007F) + 1995;                       // 0x007F = 127, or 7 bits or 1111111 (left to right display order)

                // Example: total 240 gives 3600 seconds, so h=1, m=0, s=0. A total of 5760 or more
                // gives h of 24 or more, so the DateTime constructor throws and the frame is
                // reported as invalid.
                int seconds = total * 15;
                int h = seconds / 3600;
                int m = (seconds - (h * 3600)) / 60;
                int s = seconds - (h * 3600) - (m * 60);

                result = new DateTime(year, month, day, h, m, s);
            }
            catch (Exception exception)
            {
                throw new DataFormatException($"Invalid date format {HexEncoding.ToString(frame)}", exception);
            }

            return result;
        }
    }
}
