/*
 * String extension methods that read S-record text lines: the address, the next address, the
 * address and data hex, and fill detection. Each one works out the address width from the type
 * character at index 1 (4 hex digits for S1, 6 for S2, 8 for S3). Fields are then taken by
 * character position, starting after the "Sn" prefix and the two count digits.
 */
namespace SRecordEncrypter
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    public static class Srec
    {
        public static uint SrecNextAddress(this string record)
        {
            uint addy, len;
            var addressLength = 0;

            // For types other than 1 to 3 the width stays 0. The empty substring then fails
            // TryParse, so the address counts as 0.
            var type = record[1];
            if (type == '1' || type == '2' || type == '3')
            {
                addressLength = 2 * 4;
                if (type == '1')
                {
                    addressLength = 2 * 2;
                }

                if (type == '2')
                {
                    addressLength = 2 * 3;
                }
            }

            // Subtracts the address digits plus 6 fixed characters (prefix, count and checksum)
            // and halves the rest. For example, a 42-character S1 line at address 1000 holds 16
            // bytes, so the result is 0x1010.
            len = (uint)((record.Length - addressLength - (1 + 1 + 2 + (2 * 1))) / 2);
            uint.TryParse(record.Substring(4, addressLength), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out addy);

            return addy + len;
        }

        public static uint SrecAddress(this string record)
        {
            uint addy;
            var addressLength = 0;

            var type = record[1];
            if (type == '1' || type == '2' || type == '3')
            {
                addressLength = 2 * 4;
                if (type == '1')
                {
                    addressLength = 2 * 2;
                }

                if (type == '2')
                {
                    addressLength = 2 * 3;
                }
            }

            uint.TryParse(record.Substring(4, addressLength), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out addy);

            return addy;
        }

        public static string SrecAddressPart(this string record)
        {
            var type = record[1];
            var sb = new StringBuilder();

            if (type == '1' || type == '2' || type == '3')
            {
                int addressLength = 2 * 4;
                if (type == '1')
                {
                    addressLength = 2 * 2;
                }

                if (type == '2')
                {
                    addressLength = 2 * 3;
                }

                sb.Append(record.Substring(4, addressLength));
            }

            // The result is empty for any non-data record.
            return sb.ToString();
        }

        public static IEnumerable<string> SrecDataRecords(this IEnumerable<string> records, string fillPattern)
        {
            // This is a deferred LINQ query, so records are tested only as the result is
            // enumerated.
            return from r in records
                where r.SrecIsDataRecord(fillPattern)
                select r;
        }

        public static bool SrecIsDataRecord(this string record, string fillPattern)
        {
            // A data record counts only if its data is not all fill.
            return (record[1] == '1' || record[1] == '2' || record[1] == '3') && !record.SrecIsFill(fillPattern);
        }

        public static string SrecDataPart(this string record)
        {
            var type = record[1];
            var sb = new StringBuilder();

            if (type == '1' || type == '2' || type == '3')
            {
                int addressLength = 2 * 4;
                if (type == '1')
                {
                    addressLength = 2 * 2;
                }

                if (type == '2')
                {
                    addressLength = 2 * 3;
                }

                // Takes the data hex digits between the address and the final two checksum digits.
                sb.Append(record.Substring(4 + addressLength, record.Length - 4 - addressLength - 2));
            }

            return sb.ToString();
        }

        public static bool SrecIsFill(this string record, string fillPattern)
        {
            // An empty pattern turns fill detection off.
            if (fillPattern == string.Empty)
            {
                return false;
            }

            var type = record[1];

            if (type == '1' || type == '2' || type == '3')
            {
                int addressLength = 2 * 4;
                if (type == '1')
                {
                    addressLength = 2 * 2;
                }

                if (type == '2')
                {
                    addressLength = 2 * 3;
                }

                for (var i = 4 + addressLength; i < record.Length - 2; i += 2)
                {
                    // Each two-digit pair is compared as text, so case matters ("ff" does not
                    // match "FF"). A pattern of any other length never matches a data byte.
                    if (record.Substring(i, 2) != fillPattern)
                    {
                        return false;
                    }
                }
            }

            // Non-data records and data records with no data bytes reach this line, so both are
            // reported as fill.
            return true;
        }
    }
}
