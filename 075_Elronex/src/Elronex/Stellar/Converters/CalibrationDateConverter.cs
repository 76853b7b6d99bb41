/*
 * Turns the zero and span calibration dates in a detector frame into CalibrationTime values. Both
 * public methods first test the header byte for the ALTAIR detector. ALTAIR frames are read by
 * ConvertAltair, and other frames by ConvertCommonDate on a packed 16-bit date. Any exception,
 * such as a frame shorter than ten bytes, is logged and returned as InvalidDate with a false flag.
 * For ALTAIR frames both methods read the same four bytes, so they return the same date.
 */
namespace Elronex.Stellar.Converters
{
    using System;

    using Elronex.Detector;

    using Elronex.Stellar.Data;
    /// <summary>
    /// Span record calibration date record
    /// Byte 6: Zero Date High
    /// Byte 7: Zero Date Low
    /// Byte 8: Span Date High
    /// Byte 9: Span Date Low
    /// The date is stored in 16 bits (high byte first): bit 15-11 = day of the month, 10-7 = month of the year, 6-0 = number of years since 1995
    /// </summary>
    public static class CalibrationDateConverter
    {
        /// <summary>
        /// Returned with a false flag whenever conversion throws, so callers can tell a failed read
        /// from a real date.
        /// </summary>
        private static readonly DateTime InvalidDate = new DateTime(1, 1, 1);
        /// <summary>
        /// Returned instead of throwing when the packed bits do not form a real calendar date.
        /// </summary>
        public static DateTime DefaultCalibrationDate = new DateTime(1995, 1, 1, 0, 0, 0);
        const int Header = 0;
        const int ZeroHigh = 6;
        const int ZeroLow = 7;
        const int SpanHigh = 8;
        const int SpanLow = 9;   


        public static CalibrationTime ConvertSpan(byte[] frame)
        {
            try
            {
                DateTime date =
                    DetectorMeta.IsDetectorNameAndHeader("ALTAIR", frame[Header])
                        ? ConvertAltair(frame)
                        : ConvertSpanImpl(frame);
                return new CalibrationTime(date, true);
            }
            catch (Exception e)
            {
                Trace.Logger.WriteLine($"EXCEPTION:{e.Message}\n{e.StackTrace}");
                return new CalibrationTime(InvalidDate, false);
            }
        }

        public static CalibrationTime ConvertZero(byte[] frame)
        {
            try
            {
                var date =
                    DetectorMeta.IsDetectorNameAndHeader("ALTAIR", frame[Header])
                        ? ConvertAltair(frame)
                        : ConvertZeroImpl(frame);

                return new CalibrationTime(date, true);
            }
            catch (Exception e)
            {
                Trace.Logger.WriteLine($"EXCEPTION:{e.Message}\n{e.StackTrace}");
                return new CalibrationTime(InvalidDate, false);
            }
        }

        private static DateTime ConvertAltair(byte[] frame)
        {
            // The bytes are passed in reverse, so BitConverter on a little-endian machine reads
            // frame[6] as the most significant byte. For example, bytes 00 00 01 00 give 256
            // minutes before the current clock.
            int minutes = BitConverter.ToInt32(new[] { frame[9], frame[8], frame[7], frame[6] }, 0);
            return DateTime.Now.Subtract(new TimeSpan(0, minutes, 0));
        }

        private static DateTime ConvertSpanImpl(byte[] frame)
        {
	    // Bytes 9 and 8 are reversed, so the word is read high byte first from frame[8].
	    ushort span = BitConverter.ToUInt16(new[] { frame[9], frame[8] }, 0);
            return ConvertCommonDate(span);
        }

        private static DateTime ConvertZeroImpl(byte[] frame)
        {
	    ushort zero = BitConverter.ToUInt16(new[] { frame[7], frame[6] }, 0);
            return ConvertCommonDate(zero);
        }

        private static DateTime ConvertCommonDate(ushort con)
        {
            int month = 0;
            int day = 0;
            int year = 0;
            DateTime result;
            try
            {
                // Worked example: con 0x7B19 (31513) gives day 31513>>11 = 15, month (31513>>7)&15
                // = 6, and year (31513&127)+1995 = 2020.
                day = con >> 11;
                month = (con >> 7) & 0xF;
                year = (con & 0x007F) + 1995;

                // A day of 0, a month of 0 or above 12, or a day past the month's end makes the
                // DateTime constructor throw. For example, con 0 gives day 0 and month 0.
                result = new DateTime(year, month, day, 0, 0, 0);
            }
            catch (ArgumentOutOfRangeException)
            {
                Trace.Logger.WriteLine($"Invalid Calibration Time format: {con.ToString("X4")}, month:{month}, day:{day}, year{year}");                
                result = DefaultCalibrationDate;
            }

            return result;
        }
    }
}
