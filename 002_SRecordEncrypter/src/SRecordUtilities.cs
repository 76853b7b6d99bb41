/*
 * Static helpers for S-record fields, most of them keyed by the numeric record type: a byte count
 * as two hex digits, the address width per type, a data-record test and S0 comment extraction.
 */
using System;
using System.IO;
using RecordBase;

namespace SRecordEncrypter
{
    public class SRecordUtilities : RecordUtilities<SRecordUtilities>, IRecordUtilities
    {
        public static string CalculateByteCount(string data)
        {
            // Two hex characters make one byte, so a 20-character string gives 10, returned as
            // "0A"; counts of 255 or more throw.
            var byteCount = data.Length / 2;
            if (byteCount >= 0xFF) throw new ArgumentException("Exceeded maximum data length");
            return ((byte)byteCount).ToString("X2");
        }

        /// <summary>
        /// The address width is in bytes: types 0, 1, 5 and 9 use 2, types 2 and 8 use 3, and types
        /// 3 and 7 use 4. Any other type, such as 4 or 6, throws InvalidDataException.
        /// </summary>
        public static int GetAddressLength(byte recType)
        {
            int addrLength;
            switch (recType)
            {
                case 0:
                case 1:
                case 5:
                case 9:
                    addrLength = 2;
                    break;
                case 2:
                case 8:
                    addrLength = 3;
                    break;
                case 3:
                case 7:
                    addrLength = 4;
                    break;
                default:
                    throw new InvalidDataException("Invalid Address Length", new ArgumentOutOfRangeException());
            }
            return addrLength;
        }

        /// <summary>
        /// Determines if a srecord type is a data record
        /// </summary>
        /// <param name="srecord">The record type</param>
        public static bool IsDataRecord(byte srecord)
        {
            return srecord <= 3 && srecord >= 1;
        }

        /// <summary>
        /// Gets the comment out of S0 record.
        /// </summary>
        /// <param name="s0Record">The s0 record.</param>
        /// <returns>the comment</returns>
        public static string GetComment(string s0Record)
        {
            // This skips 8 characters ("S0", the count and the 4-digit address) and drops the last
            // 2 (the checksum), so "S0050000414277" gives "4142".
            return s0Record.Substring(8, s0Record.Length - 10);
        }
    }
}
