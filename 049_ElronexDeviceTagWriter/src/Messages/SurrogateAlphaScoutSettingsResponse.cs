/*
 * Serializes the device settings reply as eleven bytes in this order: clock hour, minute, day,
 * month and two-digit year through ToBcd; a 24-bit serial ID with the high byte first; firmware
 * release and build through ToBcd; and the unit type. Reading consumes the same order and widens
 * the year using the current system clock, so the bytes must follow this exact layout.
 */
using Elronex.Library.Extensions;
using System;
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseSettings)]
    internal class SurrogateAlphaScoutSettingsResponse : AlphaScoutMessageSurrogate<AlphaScoutSettingsResponse>
    {
        public override void WriteToStream(AlphaScoutSettingsResponse messageData, Stream stream)
        {
            stream.WriteByte(((byte)messageData.real_time_clock_hour).ToBcd());
            stream.WriteByte(((byte)messageData.real_time_clock_minute).ToBcd());
            stream.WriteByte(((byte)messageData.real_time_clock_day).ToBcd());
            stream.WriteByte(((byte)messageData.real_time_clock_month).ToBcd());
            // A full year keeps its last two digits, so 1999 is sent as 99. A year already below
            // 100 passes through unchanged.
            int year = messageData.real_time_clock_year < 100
                ? messageData.real_time_clock_year
                : GetTwoDigitYearFromDate(new DateTime(messageData.real_time_clock_year, 1, 1));
            stream.WriteByte(((byte)year).ToBcd());

            stream.WriteByte(BitConverter.GetBytes(messageData.serial_id)[2]);
            stream.WriteByte(BitConverter.GetBytes(messageData.serial_id)[1]);
            stream.WriteByte(BitConverter.GetBytes(messageData.serial_id)[0]);

            stream.WriteByte(((byte)messageData.firmware_release).ToBcd());
            stream.WriteByte(((byte)messageData.firmware_build).ToBcd());
            stream.WriteByte((byte)messageData.unit_type);
        }

        public override void ReadFromStream(AlphaScoutSettingsResponse messageData, Stream stream)
        {
            messageData.real_time_clock_hour = ((byte)stream.ReadByte()).FromBcd();
            messageData.real_time_clock_minute = ((byte)stream.ReadByte()).FromBcd();
            messageData.real_time_clock_day = ((byte)stream.ReadByte()).FromBcd();
            messageData.real_time_clock_month = ((byte)stream.ReadByte()).FromBcd();
            messageData.real_time_clock_year = ((byte)stream.ReadByte()).FromBcd();
            // A year above the present two-digit year goes to the previous century: during 2024,
            // 99 becomes 1999 and 24 stays 2024.
            if (messageData.real_time_clock_year > GetTwoDigitYearFromDate(DateTime.Now))
            {
                messageData.real_time_clock_year += GetCurrentCentury() - 100;
            }
            else
            {
                messageData.real_time_clock_year += GetCurrentCentury();
            }

            // The reads combine left to right into a 24-bit value, so bytes 0x01, 0x02, 0x03 give
            // 0x010203.
            messageData.serial_id = (stream.ReadByte() << 16) + (stream.ReadByte() << 8) + stream.ReadByte();
            messageData.firmware_release = ((byte)stream.ReadByte()).FromBcd();
            messageData.firmware_build = ((byte)stream.ReadByte()).FromBcd();
            messageData.unit_type = (AlphaScoutSettingsResponse.UnitType)stream.ReadByte();
        }

        private static byte GetTwoDigitYearFromDate(DateTime dateTime)
        {
            return (byte)(dateTime.Year % 100);
        }

        /// <summary>
        /// The current century is this year minus its last two digits; for example, 2024 minus 24
        /// gives 2000.
        /// </summary>
        private static int GetCurrentCentury()
        {
            return DateTime.Now.Year - GetTwoDigitYearFromDate(DateTime.Now);
        }
    }
}
