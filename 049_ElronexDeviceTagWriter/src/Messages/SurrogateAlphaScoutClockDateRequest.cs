/*
 * Encodes a clock date request as three bytes (day, month, then two-digit year), each passed
 * through ToBcd, and decodes them in the same order with FromBcd. When reading, the two-digit year
 * is widened to four digits using the current system clock, so the same bytes can decode to a
 * different century as time passes.
 */
using Elronex.Library.Extensions;
using System;
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestClockDate)]
    internal class SurrogateAlphaScoutClockDateRequest : AlphaScoutMessageSurrogate<AlphaScoutClockDateRequest>
    {
        public override void WriteToStream(AlphaScoutClockDateRequest messageData, Stream stream)
        {
            stream.WriteByte(((byte) messageData.real_time_clock_day).ToBcd());
            stream.WriteByte(((byte) messageData.real_time_clock_month).ToBcd());
            // A year below 100 is sent as it is. A full year keeps its last two digits, so 2024
            // goes out as 24.
            int year = messageData.real_time_clock_year < 100
                ? messageData.real_time_clock_year
                : GetTwoDigitYearFromDate(new DateTime(messageData.real_time_clock_year, 1, 1));
            stream.WriteByte(((byte) year).ToBcd());
        }

        public override void ReadFromStream(AlphaScoutClockDateRequest messageData, Stream stream)
        {
            messageData.real_time_clock_day = ((byte) stream.ReadByte()).FromBcd();
            messageData.real_time_clock_month = ((byte) stream.ReadByte()).FromBcd();
            messageData.real_time_clock_year = ((byte) stream.ReadByte()).FromBcd();
            // A two-digit year later than this year's is placed in the previous century: during
            // 2024, 30 becomes 1930 while 15 becomes 2015.
            if (messageData.real_time_clock_year > GetTwoDigitYearFromDate(DateTime.Now))
            {
                messageData.real_time_clock_year += GetCurrentCentury() - 100;
            }
            else
            {
                messageData.real_time_clock_year += GetCurrentCentury();
            }
        }

        private static byte GetTwoDigitYearFromDate(DateTime dateTime)
        {
            return (byte)(dateTime.Year % 100);
        }

        private static int GetCurrentCentury()
        {
            return DateTime.Now.Year - GetTwoDigitYearFromDate(DateTime.Now);
        }
    }
}
