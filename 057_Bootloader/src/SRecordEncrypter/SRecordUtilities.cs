namespace SRecordEncrypter
{
    using System;
    using System.IO;
    using ISP;
    using RecordBase;

    /// <summary>
    /// Static helpers for S-record text: byte-count formatting, address widths by record type, the
    /// data-record test and manifest extraction from an S0 line.
    /// </summary>
    public class SRecordUtilities : RecordUtilities<SRecordUtilities>, IRecordUtilities
    {
        public static string CalculateByteCount(string data)
        {
            // There are two hex characters per byte, so 32 characters give 16, returned as "10". A
            // count that comes out as 0xFF throws ArgumentException.
            byte dataLength = (byte)(data.Length / 2);
            if (dataLength >= 0xFF)
            {
                throw new ArgumentException("Exceeded maximum data length");
            }

            return dataLength.ToString("X2");
        }

        public static int GetAddressLength(byte recType)
        {
            int addressLength;

            switch (recType)
            {
                case 0x00:
                case 0x01:
                case 0x05:
                case 0x09:
                    addressLength = 2;
                    break;
                case 0x02:
                case 0x08:
                    addressLength = 3;
                    break;
                case 0x03:
                case 0x07:
                    addressLength = 4;
                    break;
                // Types 4 and 6, and any value above 9, have no width here and throw
                // InvalidDataException.
                default:
                    throw new InvalidDataException("Invalid Address Length", new ArgumentOutOfRangeException());
            }

            return addressLength;
        }

        public static bool IsDataRecord(byte srecord)
        {
            return !(srecord > 3 || srecord < 1);
        }

        public static string GetComment(string s0Record)
        {
            // Skips 8 characters (type, count and four address digits) and drops the final 2
            // checksum digits.
            return s0Record.Substring(8, s0Record.Length - 10);
        }
    }
}
