/*
 * Encodes protobuf fields into an in-memory buffer and hands them on only when flush is called;
 * nothing reaches the target stream before that. Each field writer emits a tag made from the field
 * number and wire type, then the value. Each size method mirrors one writer, so writeMessage and
 * writeBytes can put the length in front of the body. A message writes itself back through this
 * same object via WriteTo, so nested messages share one buffer. EncodeMessageNoTag runs the whole
 * cycle on a throwaway memory stream to get a message's bytes.
 */
using System.IO;
using System.Text;

namespace VarintEncodingBase
{
    /// <summary>
    /// Writes protobuf wire-format values into a buffer that flush hands to the target stream.
    /// Every computeXSize returns exactly the byte count the matching writeX emits, since length
    /// prefixes are computed from it. uint32 fields arrive as int and are written unsigned.
    /// </summary>
    public sealed class CodedOutputStream
    {
        private readonly Stream output;
        private readonly MemoryStream buffer;

        private CodedOutputStream(Stream output, int bufferSize)
        {
            this.output = output;
            // bufferSize is only the initial capacity; the MemoryStream grows past it. Zero or a
            // negative value means no preallocation.
            this.buffer = new MemoryStream(bufferSize > 0 ? bufferSize : 0);
        }

        public static CodedOutputStream newInstance(Stream output, int bufferSize)
        {
            return new CodedOutputStream(output, bufferSize);
        }

        /// <summary>
        /// Writes what was buffered to the stream; the stream stays open.
        /// </summary>
        public void flush()
        {
            buffer.WriteTo(output);
            // Truncating after WriteTo lets the same object keep writing. Without it, the next
            // flush would send the old bytes again.
            buffer.SetLength(0);
            output.Flush();
        }

        #region Field writers
        public void writeInt32(int fieldNumber, int value)
        {
            writeTag(fieldNumber, WireFormat.WIRETYPE_VARINT);
            writeInt32NoTag(value);
        }

        public void writeUInt32(int fieldNumber, int value)
        {
            writeTag(fieldNumber, WireFormat.WIRETYPE_VARINT);
            writeUInt32NoTag(value);
        }

        public void writeEnum(int fieldNumber, int value)
        {
            // Enums are written as int32, so a negative enum value takes ten bytes.
            writeInt32(fieldNumber, value);
        }

        public void writeSInt32(int fieldNumber, int value)
        {
            writeTag(fieldNumber, WireFormat.WIRETYPE_VARINT);
            // ZigZag maps -1 to 1 and 1 to 2, so small negatives stay one byte. For -1: the left
            // shift gives -2, the right shift gives -1, and -2 ^ -1 is 1.
            writeUInt32NoTag(encodeZigZag32(value));
        }

        public void writeFixed32(int fieldNumber, int value)
        {
            writeTag(fieldNumber, WireFormat.WIRETYPE_FIXED32);
            // Lowest byte first: 0x12345678 goes out as 78 56 34 12.
            writeRawLittleEndian(value, 4);
        }

        public void writeInt64(int fieldNumber, long value)
        {
            writeTag(fieldNumber, WireFormat.WIRETYPE_VARINT);
            writeRawVarint64(value);
        }

        public void writeUInt64(int fieldNumber, long value)
        {
            // uint64 shares the int64 path: the long's bits are written as an unsigned varint, so
            // a negative value takes ten bytes.
            writeInt64(fieldNumber, value);
        }

        public void writeFixed64(int fieldNumber, long value)
        {
            writeTag(fieldNumber, WireFormat.WIRETYPE_FIXED64);
            writeRawLittleEndian(value, 8);
        }

        public void writeDouble(int fieldNumber, double value)
        {
            writeFixed64(fieldNumber, MyBitConverter.DoubleToInt64Bits(value));
        }

        public void writeFloat(int fieldNumber, float value)
        {
            writeFixed32(fieldNumber, MyBitConverter.SingleToInt32Bits(value));
        }

        public void writeBool(int fieldNumber, bool value)
        {
            writeTag(fieldNumber, WireFormat.WIRETYPE_VARINT);
            // One byte, matching the 1 that computeBoolSize adds to the tag size.
            buffer.WriteByte(value ? (byte) 1 : (byte) 0);
        }

        public void writeString(int fieldNumber, string value)
        {
            writeBytes(fieldNumber, EncodeStringNoTag(value));
        }

        public void writeBytes(int fieldNumber, byte[] value)
        {
            // A null array is written as an empty field, which matches the length of 0 that
            // computeBytesSize uses.
            value = value ?? new byte[0];
            writeTag(fieldNumber, WireFormat.WIRETYPE_LENGTH_DELIMITED);
            writeUInt32NoTag(value.Length);
            buffer.Write(value, 0, value.Length);
        }

        /// <summary>
        /// A null message is written as an empty one, as EncodeMessageNoTag does.
        /// </summary>
        public void writeMessage(int fieldNumber, Message value)
        {
            writeTag(fieldNumber, WireFormat.WIRETYPE_LENGTH_DELIMITED);
            // GetSerializedSize gives the prefix and WriteTo then writes the body. The two must
            // agree, or the length no longer matches the bytes that follow.
            writeUInt32NoTag(value == null ? 0 : value.GetSerializedSize());
            if (value != null)
            {
                value.WriteTo(this);
            }
        }

        /// <summary>
        /// Negative values are sign-extended to ten bytes, as int64.
        /// </summary>
        public void writeInt32NoTag(int value)
        {
            if (value >= 0)
            {
                writeUInt32NoTag(value);
            }
            else
            {
                // The int widens to long with its sign, so -1 becomes 64 one bits, which is ten
                // varint bytes. computeInt32SizeNoTag returns 10 for every negative value to
                // match.
                writeRawVarint64(value);
            }
        }

        public void writeUInt32NoTag(int value)
        {
            // The cast to uint makes the long nonnegative, so -1 is written as 4294967295 in five
            // bytes, not ten.
            writeRawVarint64((uint) value);
        }
        #endregion

        #region Sizes
        public static int computeInt32Size(int fieldNumber, int value)
        {
            return computeTagSize(fieldNumber) + computeInt32SizeNoTag(value);
        }

        public static int computeUInt32Size(int fieldNumber, int value)
        {
            return computeTagSize(fieldNumber) + computeUInt32SizeNoTag(value);
        }

        public static int computeEnumSize(int fieldNumber, int value)
        {
            return computeInt32Size(fieldNumber, value);
        }

        public static int computeSInt32Size(int fieldNumber, int value)
        {
            // Sizes the zigzagged value, as writeSInt32 writes it, so -1 counts as one byte.
            return computeTagSize(fieldNumber) + computeUInt32SizeNoTag(encodeZigZag32(value));
        }

        /// <summary>
        /// Fixed sizes ignore the value: always the tag plus 4 or 8 bytes.
        /// </summary>
        public static int computeFixed32Size(int fieldNumber, int value)
        {
            return computeTagSize(fieldNumber) + 4;
        }

        public static int computeInt64Size(int fieldNumber, long value)
        {
            return computeTagSize(fieldNumber) + computeRawVarint64Size(value);
        }

        public static int computeUInt64Size(int fieldNumber, long value)
        {
            return computeInt64Size(fieldNumber, value);
        }

        public static int computeFixed64Size(int fieldNumber, long value)
        {
            return computeTagSize(fieldNumber) + 8;
        }

        public static int computeDoubleSize(int fieldNumber, double value)
        {
            return computeTagSize(fieldNumber) + 8;
        }

        public static int computeFloatSize(int fieldNumber, float value)
        {
            return computeTagSize(fieldNumber) + 4;
        }

        public static int computeBoolSize(int fieldNumber, bool value)
        {
            return computeTagSize(fieldNumber) + 1;
        }

        public static int computeStringSize(int fieldNumber, string value)
        {
            // The string is encoded here only to count its bytes; writeString encodes it again.
            // The prefix holds the UTF-8 byte count, not the char count, so é counts 2.
            return computeBytesSize(fieldNumber, EncodeStringNoTag(value));
        }

        public static int computeBytesSize(int fieldNumber, byte[] value)
        {
            int length = value == null ? 0 : value.Length;
            // For 200 bytes under field 1: 1 tag byte, 2 length bytes and 200 data bytes, 203 in
            // all.
            return computeTagSize(fieldNumber) + computeUInt32SizeNoTag(length) + length;
        }

        public static int computeMessageSize(int fieldNumber, Message value)
        {
            int size = value == null ? 0 : value.GetSerializedSize();
            // For a 5-byte sub-message under field 2: 1 + 1 + 5 = 7.
            return computeTagSize(fieldNumber) + computeUInt32SizeNoTag(size) + size;
        }

        public static int computeInt32SizeNoTag(int value)
        {
            // 10 is the length of any sign-extended negative; nonnegative values use the unsigned
            // count.
            return value >= 0 ? computeUInt32SizeNoTag(value) : 10;
        }

        public static int computeUInt32SizeNoTag(int value)
        {
            return computeRawVarint64Size((uint) value);
        }
        #endregion

        /// <summary>
        /// Bare UTF-8 bytes; a null string gives an empty array.
        /// </summary>
        public static byte[] EncodeStringNoTag(string value)
        {
            return Encoding.UTF8.GetBytes(value ?? string.Empty);
        }

        /// <summary>
        /// The bare message body without tag or length; null gives an empty array.
        /// </summary>
        public static byte[] EncodeMessageNoTag(Message value)
        {
            if (value == null)
            {
                return new byte[0];
            }
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The initial capacity is the message size, so the buffer does not need to grow
                // when the sizes agree.
                CodedOutputStream codedOutput = newInstance(memoryStream, value.GetSerializedSize());
                value.WriteTo(codedOutput);
                // Without flush the bytes stay in the internal buffer, and ToArray on the memory
                // stream would return nothing.
                codedOutput.flush();
                return memoryStream.ToArray();
            }
        }

        private void writeTag(int fieldNumber, int wireType)
        {
            writeUInt32NoTag(WireFormat.makeTag(fieldNumber, wireType));
        }

        private void writeRawVarint64(long value)
        {
            ulong v = (ulong) value;
            // Seven bits per byte, lowest group first, with the top bit set on every byte but the
            // last. For example, 300 gives AC 02.
            while (v > 0x7F)
            {
                buffer.WriteByte((byte) ((v & 0x7F) | 0x80));
                v >>= 7;
            }
            buffer.WriteByte((byte) v);
        }

        private void writeRawLittleEndian(long value, int byteCount)
        {
            for (int i = 0; i < byteCount; i++)
            {
                buffer.WriteByte((byte) (value >> (8 * i)));
            }
        }

        private static int computeTagSize(int fieldNumber)
        {
            // In the protobuf tag layout the wire type sits in the low three bits. It never
            // changes the varint length, so 0 serves for every kind.
            return computeUInt32SizeNoTag(WireFormat.makeTag(fieldNumber, 0));
        }

        private static int computeRawVarint64Size(long value)
        {
            ulong v = (ulong) value;
            // Uses the same loop condition as writeRawVarint64, so it counts the same bytes: 127
            // takes 1, 128 takes 2, and any negative long takes 10.
            int size = 1;
            while (v > 0x7F)
            {
                v >>= 7;
                size++;
            }
            return size;
        }

        private static int encodeZigZag32(int n)
        {
            // n >> 31 is 0 for a nonnegative n and all ones for a negative n, so 2 gives 4 and -2
            // gives 3.
            return (n << 1) ^ (n >> 31);
        }
    }
}
