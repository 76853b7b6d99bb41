/*
 * String extension methods that read the fields of one S-record line by character position. Only
 * S1, S2 and S3 are treated as having an address, of 4, 6 or 8 hex digits. They let a caller pick
 * out data records that are not pure fill, take address and data parts, and find where a record's
 * data ends. The checksum is taken as the last two characters, so lines are expected without a
 * trailing newline.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SRecordEncrypter
{
    public static class Srec
    {
        public static uint SrecNextAddress(this string record)
        {
            char c2 = record[1];
            int addrLen = 0;
            if ((c2 == '1') || (c2 == '2') || (c2 == '3'))
            {
                addrLen = 8;
                if (c2 == '1') addrLen = 4;
                if (c2 == '2') addrLen = 6;
            }

            // This takes off the type and count (4 characters), the address and the checksum (2
            // characters), then halves the rest. For an 18-character S1 at 0010 holding four data
            // bytes, (18-4-6)/2 = 4, so the result is 0x14.
            uint dataLen = (uint)((record.Length - addrLen - 6) / 2);

            // For other types addrLen is 0, the empty substring fails to parse and address stays
            // 0.
            uint.TryParse(record.Substring(4, addrLen), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var address);

            return address + dataLen;
        }

        public static uint SrecAddress(this string record)
        {
            char c2 = record[1];
            int addrLen = 0;
            if ((c2 == '1') || (c2 == '2') || (c2 == '3'))
            {
                addrLen = 8;
                if (c2 == '1') addrLen = 4;
                if (c2 == '2') addrLen = 6;
            }

            uint.TryParse(record.Substring(4, addrLen), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var address);

            return address;
        }

        public static string SrecAddressPart(this string record)
        {
            char c2 = record[1];

            var addressPart = new StringBuilder();
            if ((c2 == '1') || (c2 == '2') || (c2 == '3'))
            {
                int addrLen = 8;
                if (c2 == '1') addrLen = 4;
                if (c2 == '2') addrLen = 6;
                addressPart.Append(record.Substring(4, addrLen));
            }

            return addressPart.ToString();
        }

        public static bool SrecIsDataRecord(this string record, string fillPattern)
        {
            char c2 = record[1];
            return ((c2 == '1') || (c2 == '2') || (c2 == '3')) && record.SrecIsFill(fillPattern) == false;
        }

        public static IEnumerable<string> SrecDataRecords(this IEnumerable<string> records, string fillPattern)
        {
            return records.Where(r => r.SrecIsDataRecord(fillPattern));
        }

        public static string SrecDataPart(this string record)
        {
            char c2 = record[1];

            var dataPart = new StringBuilder();
            if ((c2 == '1') || (c2 == '2') || (c2 == '3'))
            {
                // Data starts after the type, the count and the address digits (8, 10 or 12
                // characters), and the final 2 checksum characters are left off.
                int addrLen = 12;
                if (c2 == '1') addrLen = 8;
                if (c2 == '2') addrLen = 10;
                dataPart.Append(record.Substring(addrLen, record.Length - addrLen - 2));
            }

            return dataPart.ToString();
        }

        public static bool SrecIsFill(this string record, string fillPattern)
        {
            char c2 = record[1];
            if ((c2 == '1') || (c2 == '2') || (c2 == '3'))
            {
                int addrLen = 12;
                if (c2 == '1') addrLen = 8;
                if (c2 == '2') addrLen = 10;
                // Every two-character data byte must equal fillPattern; a record with no data
                // bytes, or of any other type, counts as fill.
                for (int i = addrLen; i < (record.Length - 2); i += 2)
                {
                    if (record.Substring(i, 2) != fillPattern) return false;
                }
            }
            return true;
        }
    }
}
