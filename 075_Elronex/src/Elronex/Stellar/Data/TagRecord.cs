/*
 * Parses a 16-byte tag record into two numeric tags and a string of digits. The parameterless
 * constructor leaves every property at its default, to be filled through the setters.
 */
using System;
using System.Text;

namespace Elronex.Stellar.Data
{
    public class TagRecord : IRecordable
    {
        /// <summary>
        /// The empty constructor for TagRecord object
        /// </summary>
        public TagRecord()
        {
        }

        /// <summary>
        /// Constructs a tag recore object from raw bytes
        /// </summary>
        /// <param name="record">The raw tag record</param>
        public TagRecord(byte[] record)
        {
            if (record == null) throw new ArgumentNullException(Elronex.Internationalization.ResourceStrings.GetString("resArgNullException"));
            if (record.Length != 16) throw new ArgumentException(Elronex.Internationalization.ResourceStrings.GetString("resArgException"));
            // Tag is byte 1 alone, while UserTag reads bytes 0 and 1 as one 16-bit value in
            // machine byte order, so both use byte 1. Bytes 2 to 5 are never read.
            Tag = record[1];
            UserTag = BitConverter.ToInt16(record, 0);

            StringBuilder sb = new StringBuilder();
            // Append(byte) adds the decimal text of each byte, not a character. For example, bytes
            // 65 and 7 give "657". Each byte adds one to three digits, so the string's length
            // varies.
            sb.Append(record[6]);
            sb.Append(record[7]);
            sb.Append(record[8]);
            sb.Append(record[9]);
            sb.Append(record[10]);
            sb.Append(record[11]);
            sb.Append(record[12]);
            sb.Append(record[13]);
            sb.Append(record[14]);
            sb.Append(record[15]);
            UserTagString = sb.ToString();
           
        }

        public int UserTag { get; set; }
        public int Tag { get; set; }
        public string UserTagString { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
