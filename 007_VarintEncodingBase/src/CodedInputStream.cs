/*
 * Decodes protobuf wire-format values from an in-memory array. readTag drives the field loops, and
 * each typed reader decodes one value. readMessage nests a sub-message by narrowing the readable
 * range with pushLimit and restoring it with popLimit. Every read goes through readRawByte or
 * readRawBytes, which check against End, so no read crosses the array end or the active limit.
 * position only moves forward, and limits are absolute indexes into the array.
 */
using System;
using System.IO;
using System.Text;

namespace VarintEncodingBase
{
    /// <summary>
    /// Reads protobuf wire-format values from a byte array. readTag returns 0 at the end of the
    /// input or at the current limit set by pushLimit, which ends every parse loop.
    /// </summary>
    public sealed class CodedInputStream
    {
        private readonly byte[] buffer;
        /// <summary>
        /// Absolute index just past the last usable byte, which is offset plus length, not length
        /// alone.
        /// </summary>
        private readonly int bufferEnd;
        private int position;
        /// <summary>
        /// Absolute position the current (nested) message ends at; int.MaxValue when none is set.
        /// </summary>
        private int currentLimit = int.MaxValue;

        private CodedInputStream(byte[] buffer, int offset, int length)
        {
            this.buffer = buffer;
            this.position = offset;
            this.bufferEnd = offset + length;
        }

        public static CodedInputStream newInstance(byte[] buf)
        {
            return newInstance(buf, 0, buf.Length);
        }

        public static CodedInputStream newInstance(byte[] buf, int offset, int length)
        {
            return new CodedInputStream(buf, offset, length);
        }

        /// <summary>
        /// Reads the stream to its end; the bytes read form the whole message.
        /// </summary>
        public static CodedInputStream newInstance(Stream input)
        {
            // The whole stream is copied into memory before parsing, so it must come to an end.
            // The input stream is not disposed here.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                input.CopyTo(memoryStream);
                return newInstance(memoryStream.ToArray());
            }
        }

        private int End
        {
            // With an array end of 100 and a nested limit at 40, End is 40. Once the limit is
            // popped back to int.MaxValue, End is 100 again.
            get { return Math.Min(bufferEnd, currentLimit); }
        }

        public int readTag()
        {
            if (position >= End)
            {
                return 0;
            }
            int tag = readRawVarint32();
            // Field number 0 is never valid, so a tag with it means corrupt input, not the end of
            // the input.
            if (WireFormat.getTagFieldNumber(tag) == 0)
            {
                throw new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
            }
            return tag;
        }

        public int readInt32()
        {
            return readRawVarint32();
        }

        public int readUInt32()
        {
            return readRawVarint32();
        }

        public int readEnum()
        {
            return readRawVarint32();
        }

        public int readSInt32()
        {
            int n = readRawVarint32();
            // ZigZag decoding maps 0, 1, 2, 3 to 0, -1, 1, -2. For 3: the shift gives 1, -(3 & 1)
            // is -1 (all bits set), and 1 ^ -1 is -2.
            return (int) ((uint) n >> 1) ^ -(n & 1);
        }

        public int readFixed32()
        {
            byte[] b = readRawBytes(4);
            // Little-endian: bytes 01 00 00 80 give 0x80000001, which is a negative int.
            return b[0] | (b[1] << 8) | (b[2] << 16) | (b[3] << 24);
        }

        public long readInt64()
        {
            return readRawVarint64();
        }

        public long readUInt64()
        {
            return readRawVarint64();
        }

        public long readFixed64()
        {
            byte[] b = readRawBytes(8);
            long result = 0;
            // Built from the last byte down, so byte 0 ends up in the lowest eight bits.
            for (int i = 7; i >= 0; i--)
            {
                result = (result << 8) | b[i];
            }
            return result;
        }

        public double readDouble()
        {
            return MyBitConverter.Int64BitsToDouble(readFixed64());
        }

        public float readFloat()
        {
            return MyBitConverter.Int32BitsToSingle(readFixed32());
        }

        public bool readBool()
        {
            // Read as 64 bits, so any nonzero varint counts as true, even one whose low 32 bits
            // are zero.
            return readRawVarint64() != 0;
        }

        public string readString()
        {
            return Encoding.UTF8.GetString(readBytes());
        }

        public byte[] readBytes()
        {
            // A huge length comes out negative after truncation to 32 bits, and readRawBytes
            // rejects it.
            return readRawBytes(readRawVarint32());
        }

        public T readMessage<T>(MessageBuilder<T> builder) where T : IMessage
        {
            // The limit is pushed before the builder parses, so the builder's readTag loop sees 0
            // at the sub-message's end. popLimit then restores the outer limit.
            int length = readRawVarint32();
            int oldLimit = pushLimit(length);
            T result = builder.ParseFrom(this);
            popLimit(oldLimit);
            return result;
        }

        /// <summary>
        /// Values longer than 32 bits (negative int32 are sent as 10 bytes) keep their low 32 bits.
        /// </summary>
        public int readRawVarint32()
        {
            return (int) readRawVarint64();
        }

        private long readRawVarint64()
        {
            long result = 0;
            // Shifts 0, 7, ..., 63 allow ten bytes, and an eleventh continuation byte is
            // malformed. At shift 63 only the lowest bit of the byte survives.
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = readRawByte();
                // The bytes 96 01 give 0x16 plus 1 shifted left by 7, that is 22 + 128 = 150.
                result |= (long) (b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }
            throw new InvalidProtocolBufferException("Protocol message contained a malformed varint.");
        }

        private byte readRawByte()
        {
            if (position >= End)
            {
                throw Truncated();
            }
            return buffer[position++];
        }

        private byte[] readRawBytes(int size)
        {
            if (size < 0)
            {
                throw new InvalidProtocolBufferException("Protocol message had a negative length.");
            }
            // Comparing against End - position, not position + size, avoids int overflow for large
            // sizes.
            if (size > End - position)
            {
                throw Truncated();
            }
            byte[] result = new byte[size];
            Buffer.BlockCopy(buffer, position, result, 0, size);
            position += size;
            return result;
        }

        /// <summary>
        /// Limits reading to the next byteLimit bytes; returns the old limit for popLimit.
        /// </summary>
        public int pushLimit(int byteLimit)
        {
            if (byteLimit < 0)
            {
                throw new InvalidProtocolBufferException("Protocol message had a negative length.");
            }
            // The new limit may exceed neither the enclosing limit nor the array end, so a nested
            // message cannot claim bytes beyond its parent.
            int newLimit = position + byteLimit;
            if (newLimit > currentLimit || newLimit > bufferEnd)
            {
                throw Truncated();
            }
            int oldLimit = currentLimit;
            currentLimit = newLimit;
            return oldLimit;
        }

        public void popLimit(int oldLimit)
        {
            // Callers must pass back exactly the value pushLimit returned, popping in the reverse
            // order of pushing.
            currentLimit = oldLimit;
        }

        public int getBytesUntilLimit()
        {
            // -1 when no limit is active; otherwise the bytes left between position and the limit.
            return currentLimit == int.MaxValue ? -1 : currentLimit - position;
        }

        private static InvalidProtocolBufferException Truncated()
        {
            return new InvalidProtocolBufferException("While parsing a protocol message, the input ended unexpectedly.");
        }
    }
}
