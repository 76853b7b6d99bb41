/*
 * Turns a struct into a packed byte array and back by reflection, one integer-like field after
 * another. The static field list is built once per struct type and fixes both the order and the
 * offsets. GetPackedSize sums the field sizes from SizeOf, and Serialize widens each field to a
 * ulong with ToRaw and writes its low bytes through BinaryConverter. Deserialize reads the same
 * widths back and narrows them with FromRaw. A field type that SizeOf does not list, such as
 * float, double, char, decimal or any reference type, is rejected with NotSupportedException.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Elronex.Serialization
{
    /// <summary>
    /// Packs a struct's fields in declaration order with no padding, each integer field in the
    /// given byte order. Backing fields of auto-properties are not on the wire.
    /// </summary>
    public class PackedStructMarshaler<T> where T : struct
    {
        /// <summary>
        /// Compiler-generated backing fields are skipped. Sorting by metadata token stands in for
        /// declaration order, and every wire offset depends on that order.
        /// </summary>
        private static readonly FieldInfo[] Fields = typeof(T)
            .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
            .OrderBy(f => f.MetadataToken)
            .ToArray();

        public int GetPackedSize()
        {
            return Fields.Sum(f => SizeOf(f.FieldType));
        }

        public byte[] Serialize(T value, ByteOrder order)
        {
            // Offsets run on from field to field: for fields ushort a; int b; a fills bytes 0-1
            // and b fills bytes 2-5 of a 6-byte array.
            byte[] data = new byte[GetPackedSize()];
            int offset = 0;
            foreach (FieldInfo field in Fields)
            {
                int size = SizeOf(field.FieldType);
                // For an enum field, GetTypeCode gives the underlying type's code, so the matching
                // cast unboxes it. Negative values sign-extend here, and only the low size bytes
                // are written.
                ulong raw = ToRaw(field.GetValue(value));
                Buffer.BlockCopy(BinaryConverter.GetBytes(raw, size, order), 0, data, offset, size);
                offset += size;
            }
            return data;
        }

        public T Deserialize(byte[] data, ByteOrder order)
        {
            return Deserialize(data, 0, order);
        }

        public T Deserialize(byte[] data, int offset, ByteOrder order)
        {
            // SetValue needs one shared boxed copy to write into. Passing an unboxed T would box a
            // fresh copy on every call, and the returned value would keep its defaults.
            object boxed = default(T);
            foreach (FieldInfo field in Fields)
            {
                int size = SizeOf(field.FieldType);
                // Throws ArgumentOutOfRangeException when the data ends before this field's last
                // byte.
                ulong raw = BinaryConverter.ToUInt64(data, offset, size, order);
                field.SetValue(boxed, FromRaw(raw, field.FieldType));
                offset += size;
            }
            return (T) boxed;
        }

        private static ulong ToRaw(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return (bool) value ? 1UL : 0UL;
                case TypeCode.SByte: return (ulong) (sbyte) value;
                case TypeCode.Int16: return (ulong) (short) value;
                case TypeCode.Int32: return (ulong) (int) value;
                case TypeCode.Int64: return (ulong) (long) value;
                default: return Convert.ToUInt64(value);
            }
        }

        private static object FromRaw(ulong raw, Type type)
        {
            Type underlying = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
            object value;
            switch (Type.GetTypeCode(underlying))
            {
                case TypeCode.Boolean: value = raw != 0; break;
                case TypeCode.Byte: value = (byte) raw; break;
                case TypeCode.SByte: value = (sbyte) raw; break;
                case TypeCode.Int16: value = (short) raw; break;
                case TypeCode.UInt16: value = (ushort) raw; break;
                case TypeCode.Int32: value = (int) raw; break;
                case TypeCode.UInt32: value = (uint) raw; break;
                case TypeCode.Int64: value = (long) raw; break;
                default: value = raw; break;
            }
            return type.IsEnum ? Enum.ToObject(type, value) : value;
        }

        private static int SizeOf(Type type)
        {
            Type underlying = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
            switch (Type.GetTypeCode(underlying))
            {
                case TypeCode.Boolean:
                case TypeCode.Byte:
                case TypeCode.SByte: return 1;
                case TypeCode.Int16:
                case TypeCode.UInt16: return 2;
                case TypeCode.Int32:
                case TypeCode.UInt32: return 4;
                case TypeCode.Int64:
                case TypeCode.UInt64: return 8;
                default: throw new NotSupportedException("Field type " + type + " cannot be packed.");
            }
        }
    }
}
