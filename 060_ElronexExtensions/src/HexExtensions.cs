using System;
using System.Globalization;
using System.Text;

namespace Elronex.Extensions
{
    /// <summary>
    /// .NET Framework extensions for hex values
    /// </summary>
    public static class HexExtensions
    {
        /// <summary>
        /// Indicates if this char is a hex digit
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsHexDigit(this char c)
        {
            try
            {
                string sC = c.ToString(CultureInfo.InvariantCulture);
                // Only 0-9, a-f and A-F parse as a one-character hex number; anything else throws
                // and is reported as false.
                byte.Parse(sC, NumberStyles.HexNumber, new NumberFormatInfo());
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Hex representation of byte
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        /// <example>AE</example>
        public static string ToHex(this byte b)
        {
            // X2 pads to two uppercase digits, so 0x0A gives "0A".
            return b.ToString("X2", NumberFormatInfo.InvariantInfo);
        }
        /// <summary>
        /// Hex string representation of the binary
        /// </summary>
        /// <param name="binary"></param>
        /// <returns></returns>
        /// <example>017FE3</example>
        public static string ToHex(this byte[] binary)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in binary)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hex string representation of the binary
        /// </summary>
        /// <param name="binary"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        /// <example>01-7F-E3</example>
        public static string ToHex(this byte[] binary, char separator)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in binary)
            {
                sb.Append(b.ToString("X2"));
                sb.Append(separator);
            }
            // An empty array leaves the builder empty, and removing its last character would
            // throw.
            if (sb.Length == 0)
            {
                return sb.ToString();
            }
            // Every byte was followed by a separator, so drop the trailing one: "01-7F-" becomes
            // "01-7F".
            return sb.Remove(sb.Length - 1, 1).ToString();
        }


        /// <summary>
        /// Converts ASCII hex string to binary
        /// </summary>
        /// <param name="asciiAsHex"></param>
        /// <returns></returns>
        public static byte[] ToBinary(this String asciiAsHex)
        {
            // Integer division drops an odd final character: "017" gives one byte, 0x01. Fewer
            // than two characters give an empty array.
            Byte[] data = new Byte[asciiAsHex.Length / 2];
            if (data.Length == 0)
            {
                return data;
            }
            int i = 0;
            int d = 0;
            byte v;
            // The body runs before the test, which needs the two characters ensured above; a
            // non-hex pair throws FormatException.
            do
            {
                v = byte.Parse(asciiAsHex.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                Buffer.SetByte(data, d++, v);
                i += 2;
            } while (i <= asciiAsHex.Length - 2);
            return data;
        }
    }
}
