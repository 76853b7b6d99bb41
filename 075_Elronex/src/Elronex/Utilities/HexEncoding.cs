/*
 * Converts between hex digit strings and byte arrays, two characters per byte. GetBytes and
 * GetByteCount both validate first, but by different rules: GetBytes rejects a null or empty
 * string with ArgumentNullException, while GetByteCount accepts an empty string and returns 0.
 * ToString writes upper-case digits, and GetBytes accepts either case, so GetBytes(ToString(b))
 * gives back b for any non-empty array.
 */
using System;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Elronex.Utilities
{
    public static class HexEncoding
    {
        public static int GetByteCount(string hexFormat)
        {
            if (hexFormat == null)
                throw new ArgumentNullException();

            if (!InHexFormat(hexFormat))
                throw new ArgumentException();

            return hexFormat.Length / 2;
        }

        public static byte[] GetBytes(string hexFormat)
        {
            Check(hexFormat);

            int numberChars = hexFormat.Length;
            var hexAsAsciiBytes = new byte[numberChars / 2];

            for (int inc = 0; inc < numberChars / 2; inc++)
            {
                // Pairs characters by position, with the first character of each pair as the high
                // nibble: "1aFF" gives { 0x1A, 0xFF }.
                hexAsAsciiBytes[inc] = AsciiAsHexToByte(hexFormat[inc * 2], hexFormat[inc * 2 + 1]);
            }

            return hexAsAsciiBytes;
        }

        private static void Check(string hexFormat)
        {
            if (string.IsNullOrEmpty(hexFormat))
                throw new ArgumentNullException();

            // The pattern matches any single non-hex character, so one stray character, such as
            // the space in "1A 2B", rejects the whole string.
            if (Regex.IsMatch(hexFormat, @"[^a-fA-F0-9]")) // just skip the whole string if this is true
                throw new ArgumentException();

            if (hexFormat.Length % 2 != 0)
                throw new ArgumentException();

            if (hexFormat.Length < 2)
                throw new ArgumentException();
        }

        private static byte AsciiAsHexToByte(char firstDigit, char secondDigit)
        {
            return Convert.ToByte(firstDigit.ToString() + secondDigit, 16);
        }

        public static String ToString(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException();
            }

            StringBuilder hexStringFormat = new StringBuilder(bytes.Length*2);
            for (int index = 0; index < bytes.Length; index++)
            {
                // X2 pads each byte to two upper-case digits, e.g. { 0x0A, 0xFF } becomes "0AFF";
                // an empty array gives an empty string.
                hexStringFormat.Append(bytes[index].ToString("X2", NumberFormatInfo.CurrentInfo));
            }

            return hexStringFormat.ToString();
        }

        private static bool InHexFormat(string hexFormat)
        {
            if (Regex.IsMatch(hexFormat, @"[^a-fA-F0-9]")) // just skip the whole string if this is true
                return false;

            return hexFormat.Length % 2 == 0;
        }

        public static bool IsHexDigit(char character) 
        {
            return Regex.IsMatch(character.ToString(), @"[a-fA-F0-9]");
        }

        public static byte AsciiAsHexToByte(string hex) 
        {
            // Convert.ToByte with base 16 accepts one or two digits; a larger value such as "1FF"
            // throws OverflowException.
            return Convert.ToByte(hex, 16);
        }
    }
}
