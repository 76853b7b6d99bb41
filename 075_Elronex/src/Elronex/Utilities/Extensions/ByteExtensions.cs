using System.Collections;

namespace Elronex.Utilities.Extensions
{
    /// <summary>
    /// BitTools' byte helpers in extension form.
    /// </summary>
    public static class ByteExtensions
    {
        public static Queue WhichOnes(this byte subject)
        {
            return BitTools.WhichOnes(subject);
        }

        public static void ByteSwap(this byte[] record, int index)
        {
            BitTools.ByteSwap(record, index);
        }
    }
}
