/*
 * Reinterprets float and double values as their raw 32- and 64-bit integer bit patterns and back,
 * by writing the value to bytes with BitConverter and reading those bytes as the other type.
 */
using System;

namespace VarintEncodingBase
{
    internal static class MyBitConverter
    {
        public static int SingleToInt32Bits(float value)
        {
            return BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        }

        public static float Int32BitsToSingle(int value)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(value), 0);
        }

        public static long DoubleToInt64Bits(double value)
        {
            return BitConverter.ToInt64(BitConverter.GetBytes(value), 0);
        }

        public static double Int64BitsToDouble(long value)
        {
            return BitConverter.ToDouble(BitConverter.GetBytes(value), 0);
        }
    }
}
