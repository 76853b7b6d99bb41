namespace Elronex.ErrorDetection
{
    /// <summary>
    /// Byte-wise XOR checksum, as the Stellar instrument frames carry in their last byte.
    /// </summary>
    public static class XorChecksum
    {
        /// <summary>
        /// XOR of the first count bytes of the buffer (0 for none).
        /// </summary>
        public static byte Calculate(byte[] buffer, int count)
        {
            byte checksum = 0;
            for (var i = 0; i < count; i++)
            {
                checksum ^= buffer[i];
            }
            return checksum;
        }
    }
}
