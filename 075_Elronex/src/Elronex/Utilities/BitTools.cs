using System;
using System.Collections;
using System.Collections.Generic;

namespace Elronex.Utilities
{
    public static class BitTools
    {
        /// <summary>
        /// Bit 0 is the least significant. For byte, ushort and uint the shift is done on int,
        /// which uses only the low five bits of the count, so index 32 tests bit 0 again. The ulong
        /// overload uses the low six bits.
        /// </summary>
        public static bool TestBit(byte value, int zeroBasedIndex)
        {
            return (value & (1 << zeroBasedIndex)) != 0;
        }

        public static bool TestBit(this ushort value, int zeroBasedIndex)
        {
            return (value & (1 << zeroBasedIndex)) != 0;
        }

        public static bool TestBit(uint value, int zeroBasedIndex)
        {
            return (value & (1 << zeroBasedIndex)) != 0;
        }

        public static bool TestBit(ulong value, int zeroBasedIndex)
        {
            return (value & (1UL << zeroBasedIndex)) != 0;
        }

        /// <summary>
        ///     Flip or Set the bit to were you want it for a one-liner bit operation avoiding both the Zero|One bit portions.
        /// </summary>
        /// <param name="pageFlags"></param>
        /// <param name="zeroBasedIndex"></param>
        /// <param name="flipTo"></param>
        /// <returns></returns>
        public static byte ChangeBit(byte pageFlags, int zeroBasedIndex, bool flipTo)
        {
            // The narrowing cast drops any bit set beyond the type's width, so an index past the
            // width leaves the value as it was. For example, ChangeBit((byte)0, 9, true) returns
            // 0.
            return (byte) ChangeBit((ulong) pageFlags, zeroBasedIndex, flipTo);
        }

        /// <summary>
        ///     Flip or Set the bit to were you want it for a one-liner bit operation avoiding both the Zero|One bit portions.
        /// </summary>
        /// <param name="pageFlags"></param>
        /// <param name="zeroBasedIndex"></param>
        /// <param name="flipTo"></param>
        /// <returns></returns>
        public static ushort ChangeBit(this ushort pageFlags, int zeroBasedIndex, bool flipTo)
        {
            return (ushort) ChangeBit((ulong) pageFlags, zeroBasedIndex, flipTo);
        }

        /// <summary>
        ///     Flip or Set the bit to were you want it for a one-liner bit operation avoiding both the Zero|One bit portions.
        /// </summary>
        /// <param name="pageFlags"></param>
        /// <param name="zeroBasedIndex"></param>
        /// <param name="flipTo"></param>
        /// <returns></returns>
        public static uint ChangeBit(uint pageFlags, int zeroBasedIndex, bool flipTo)
        {
            return (uint) ChangeBit((ulong) pageFlags, zeroBasedIndex, flipTo);
        }

        /// <summary>
        ///     Flip or Set the bit to were you want it for a one-liner bit operation avoiding both the Zero|One bit portions.
        /// </summary>
        /// <param name="pageFlags"></param>
        /// <param name="zeroBasedIndex"></param>
        /// <param name="flipTo"></param>
        /// <returns></returns>
        public static ulong ChangeBit(ulong pageFlags, int zeroBasedIndex, bool flipTo)
        {
            // For example, ChangeBit(0x05UL, 1, true) gives 0x07, and ChangeBit(0x07UL, 0, false)
            // gives 0x06.
            return flipTo ? OneBit(pageFlags, zeroBasedIndex) : ZeroBit(pageFlags, zeroBasedIndex);
        }

        public static ulong ZeroBit(ulong value, int zeroBasedIndex)
        {
            return (value) & ~(1UL << zeroBasedIndex);
        }

        public static ulong OneBit(ulong value, int zeroBasedIndex)
        {
            return (value) | (1UL << zeroBasedIndex);
        }

        /// <summary>
        /// Swaps the element at startIndex with the next one, so {0x12, 0x34} becomes {0x34, 0x12}.
        /// A startIndex at Count - 1 or below zero also throws ArgumentOutOfRangeException, from
        /// the list indexer.
        /// </summary>
        public static void ByteSwap(List<byte> listToSwap, int startIndex)
        {
            if (startIndex >= listToSwap.Count)
                throw new ArgumentOutOfRangeException();

            byte swizzle = listToSwap[startIndex];
            listToSwap[startIndex] = listToSwap[startIndex + 1];
            listToSwap[startIndex + 1] = swizzle;
        }

        /// <summary>
        /// Same swap for arrays. An index at the last element or outside the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void ByteSwap(byte[] record, int index)
        {
            byte swizzle = record[index];
            record[index] = record[index + 1];
            record[index + 1] = swizzle;
        }

        /// <summary>
        /// Holds the 1-based positions of set bits, lowest first, as boxed int values. 0x05 gives 1
        /// then 3, and 0 gives an empty queue.
        /// </summary>
        public static Queue WhichOnes(byte subject)
        {
            Queue returningQueue = new Queue();

            for (short index = 0; index < 8; index++)
                if ((subject >> index & 1) == 1)
                {
                    returningQueue.Enqueue(index + 1);
                }

            return returningQueue;
        }

        /// <summary>
        /// Null counts as zero set bits; 0xFF gives 8.
        /// </summary>
        public static int CountOnes(byte? subject)
        {
            if (!subject.HasValue) return 0;

            int count = 0;
            for (int index = 0; index < 8; index++)
            {
                if ((subject >> index & 1) == 1)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
