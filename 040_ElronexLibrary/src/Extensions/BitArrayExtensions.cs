/*
 * Packs a BitArray into bytes: 10 bits give two bytes, with bit 0 in the lowest bit of byte 0 and
 * unused high bits left zero.
 */
using System;
using System.Collections;

namespace Elronex.Library.Extensions
{
    public static class BitArrayExtensions
    {
        public static byte[] ToBytes(this BitArray bitArray)
        {
            var bytes = new byte[(int)Math.Ceiling(bitArray.Length / 8d)];
            bitArray.CopyTo(bytes, 0);
            return bytes;
        }
    }
}
