/*
 * Turns integers of every width into bytes and back in a chosen byte order, whatever the machine's
 * own order. Each typed public method forwards to one of two internal workers, which handle any
 * width from one to eight bytes through a ulong. GetBytes writes the value's low size bytes,
 * ToUInt64 reads them back, and the typed readers cast the result down to their width. Signed
 * values round-trip: the cast to ulong sign-extends, and the cast back keeps only the low bytes,
 * so FE FF little-endian reads back as (short) -2.
 */
using System;

namespace Elronex.Serialization
{
    /// <summary>
    /// Converts integers to and from bytes in a given byte order, whatever the machine's order.
    /// </summary>
    public static class BinaryConverter
    {
        public static byte[] GetBytes(short value, ByteOrder order)
        {
            return GetBytes((ulong) value, 2, order);
        }

        public static byte[] GetBytes(ushort value, ByteOrder order)
        {
            return GetBytes(value, 2, order);
        }

        public static byte[] GetBytes(int value, ByteOrder order)
        {
            return GetBytes((ulong) value, 4, order);
        }

        public static byte[] GetBytes(uint value, ByteOrder order)
        {
            return GetBytes(value, 4, order);
        }

        public static byte[] GetBytes(long value, ByteOrder order)
        {
            return GetBytes((ulong) value, 8, order);
        }

        public static byte[] GetBytes(ulong value, ByteOrder order)
        {
            return GetBytes(value, 8, order);
        }

        public static short ToInt16(byte[] data, int offset, ByteOrder order)
        {
            return (short) ToUInt64(data, offset, 2, order);
        }

        public static ushort ToUInt16(byte[] data, int offset, ByteOrder order)
        {
            return (ushort) ToUInt64(data, offset, 2, order);
        }

        public static int ToInt32(byte[] data, int offset, ByteOrder order)
        {
            return (int) ToUInt64(data, offset, 4, order);
        }

        public static uint ToUInt32(byte[] data, int offset, ByteOrder order)
        {
            return (uint) ToUInt64(data, offset, 4, order);
        }

        public static long ToInt64(byte[] data, int offset, ByteOrder order)
        {
            return (long) ToUInt64(data, offset, 8, order);
        }

        public static ulong ToUInt64(byte[] data, int offset, ByteOrder order)
        {
            return ToUInt64(data, offset, 8, order);
        }

        internal static byte[] GetBytes(ulong value, int size, ByteOrder order)
        {
            byte[] bytes = new byte[size];
            for (int i = 0; i < size; i++)
            {
                // Byte i of the value (bits 8i to 8i+7) goes to slot i for little-endian and to
                // the mirrored slot for big-endian. For example, 0x1234 with size 2 gives 34 12
                // little-endian and 12 34 big-endian.
                int index = order == ByteOrder.LittleEndian ? i : size - 1 - i;
                bytes[index] = (byte) (value >> (8 * i));
            }
            return bytes;
        }

        internal static ulong ToUInt64(byte[] data, int offset, int size, ByteOrder order)
        {
            if (offset < 0 || offset + size > data.Length)
            {
                throw new ArgumentOutOfRangeException("offset");
            }
            ulong value = 0;
            for (int i = 0; i < size; i++)
            {
                // Bytes are shifted in most significant first, so little-endian reads from the
                // end. For 34 12 little-endian, the first step gives 0x12 and the second gives
                // 0x1234.
                int index = order == ByteOrder.LittleEndian ? size - 1 - i : i;
                value = (value << 8) | data[offset + index];
            }
            return value;
        }
    }
}
