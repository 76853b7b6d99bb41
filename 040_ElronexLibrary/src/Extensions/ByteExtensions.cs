namespace Elronex.Library.Extensions
{
    public static class ByteExtensions
    {
        public static string ToHex(this byte value)
        {
            return string.Format("{0:x2}", value);
        }

        /// <summary>
        /// Encode to binary coded decimal
        /// </summary>
        /// <param name="value">Only value between 0 - 99 is valid for conversion</param>
        /// <returns></returns>
        public static byte ToBcd(this byte value)
        {
            // Example: 42 becomes 0x42. Values over 99 give a high nibble above 9, and 160 or more
            // overflow the byte.
            return (byte)(value % 10 + ((value / 10) << 4));
        }

        /// <summary>
        /// Decode from binary coded decimal
        /// </summary>
        /// <param name="value">Only value between 0 - 99 is valid for conversion</param>
        /// <returns></returns>
        public static byte FromBcd(this byte value)
        {
            // Example: 0x42 becomes 42. Nibbles above 9 are not rejected.
            return (byte)((value & 15) + 10 * (value >> 4));
        }
    }
}
