/*
 * Packs a date and time into four bytes: a 16-bit word, high byte first, with the day in bits
 * 11–15, the month in bits 7–10 and years since 1995 in bits 0–6, then hour and minute. Seconds
 * are dropped, and Deserialize sets them to zero.
 */
#region Using...

using System;
using Elronex.Serialization;

#endregion

namespace Elronex.Stellar.Data
{
    public class DateTimeParameter : IStellarSerializable
    {
        public DateTime DateTime { get; private set; }

        public DateTimeParameter(DateTime dateTime)
        {
            this.DateTime = dateTime;
        }

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            ushort date;
            var day = (ushort)(this.DateTime.Day << 11);
            // Seven year bits cover 1995 to 2122; for example, 15 March 2024 packs as 15<<11 +
            // 3<<7 + 29 = 31133 (0x799D).
            var year = (ushort)(this.DateTime.Year - 1995);
            var month = (ushort)(this.DateTime.Month << 7);

            date = (ushort)(year + day + month);

            var bytesDate = BinaryConverter.GetBytes(date, ByteOrder.BigEndian);
            return new[] { bytesDate[0], bytesDate[1], (byte)this.DateTime.Hour, (byte)this.DateTime.Minute };
        }
        #endregion
        #region Static methods

        public static DateTimeParameter Deserialize(byte[] data, int startIndex)
        {
            var day = BinaryConverter.ToUInt16(data, startIndex, ByteOrder.BigEndian);

            var d = day >> 11;
            var m = (day >> 7) & 0x0F;
            var y = (day & 0x7f) + 1995;
            var h = data[startIndex + 2];
            var mm = data[startIndex + 3];

            // The DateTime constructor throws ArgumentOutOfRangeException when the decoded fields
            // are invalid, such as day 0 or month 13.
            var dt = new DateTime(y, m, d, h, mm, 0);
            return new DateTimeParameter(dt);
        }
        #endregion
    }
}
