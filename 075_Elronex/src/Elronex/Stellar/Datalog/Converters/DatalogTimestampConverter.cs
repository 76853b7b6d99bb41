/*
 * Decodes a record's timestamp block into a TimestampRecord made of a creation time and a frame
 * interval. Convert chooses a decoder from the frame's first byte, whatever startingPosition is.
 * It rethrows any decoding exception as a DataFormatException that carries the whole frame in hex.
 */
using System;

namespace Elronex.Stellar.Datalog.Converters
{
    public static class DatalogTimestampConverter
    {
        public static TimestampRecord Convert(byte[] frame, int startingPosition, TimeSpan intervalSpan)
        {
            try
            {
                return frame[0] == 0x33 ? ConvertAltair(frame, startingPosition, intervalSpan) : ConvertNormal(frame, startingPosition, intervalSpan);
            }
            catch (Exception e)
            {
                throw new DataFormatException(string.Format("Invalid date format {0}", Elronex.Utilities.HexEncoding.ToString(frame)), e);
            }
        }

        public static TimestampRecord Convert(byte[] frame)
        {
            return Convert(frame, 0, TimeSpan.FromSeconds(15));
        }

        private static TimestampRecord ConvertNormal(byte[] frame, int startingPosition, TimeSpan intervalSpan)
        {
            var a = frame[startingPosition];
            var b = frame[startingPosition + 1];
            // Reversing the byte pair makes BitConverter read the word big-endian on little-endian
            // hosts. Day is the top 5 bits, month the next 4 bits and year minus 1995 the low 7
            // bits, so bytes 0C 99 give 1 September 2020.
            ushort temp = System.BitConverter.ToUInt16(new [] { b, a }, 0);
            var day = (temp & 0xF800) >> 11;
            var month = (temp & 0x00780) >> 7;
            var year = (temp & 0x7F) + 1995;
            a = frame[startingPosition + 2];
            b = frame[startingPosition + 3];
            var start = System.BitConverter.ToUInt16(new[] { b, a }, 0);
            // The second word counts 15-second steps from midnight, so 2000 gives 30000 s, which
            // is 08:20:00. A value of 5760 or more reaches hour 24, and then the DateTime
            // constructor throws.
            var totalSeconds = start * 15;
            var hours = totalSeconds / 3600;
            var minutes = (totalSeconds - (hours * 3600)) / 60;
            var seconds = totalSeconds - (hours * 3600) - (minutes * 60);
            var creationTime = new DateTime(year, month, day, hours, minutes, seconds);
            // Byte 4 is an interval count scaled by intervalSpan.Seconds, so 4 intervals at 15 s
            // give 60 s.
            var intervals = frame[startingPosition + 4];
            var st = intervalSpan.Seconds * intervals;
            var frameInterval = TimeSpan.FromSeconds(st);
            return new TimestampRecord(creationTime, frameInterval);
        }

        private static TimestampRecord ConvertAltair(byte[] frame, int startingPosition, TimeSpan intervalSpan)
        {
            return new TimestampRecord(new DateTime(), new TimeSpan());
        }
    }
}
