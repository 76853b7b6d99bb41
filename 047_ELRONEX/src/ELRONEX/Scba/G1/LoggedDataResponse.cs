/*
 * Holds a response carrying a cell address and a block of cell data, and converts it to and from a
 * protobuf-style wire form through CodedOutputStream and CodedInputStream. The property setters
 * flag the message as changed, which makes SerializedSize recompute and cache the body size.
 * WriteTo and WriteDelimitedTo size their buffer from that value, then Write emits the two fields
 * followed by any unknown fields. All the public parse overloads funnel into one reader that fills
 * a new instance field by field. All instances share one static lock, and the nested calls between
 * these methods rely on C# locks being re-entrant on the same thread.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Scba.G1
{
    public class LoggedDataResponse : Message
    {
        /// <summary>
        /// Set by either setter and cleared only when SerializedSize recomputes; a cached size of
        /// -1 forces recomputation even while this is false.
        /// </summary>
        private Boolean updated;

        /// <summary>
        /// Static, so an update or write on one instance blocks every other instance as well.
        /// </summary>
        private static readonly Object LoggedDataResponseSyncLock = new Object();

        #region fields
        public const int CELLADDRESS_FIELD_NUMBER = 2;
        private uint? m_cellAddress = null;

        public const int CELLDATA_FIELD_NUMBER = 3;
        private byte[] m_cellData = null;
        #endregion

        #region properties
        public Boolean HasCellAddress { get { return m_cellAddress.HasValue; } }
        public uint cellAddress
        {
            // An absent address reads as 0, so Write and SerializedSize still emit field 2 when
            // HasCellAddress is false.
            get { return m_cellAddress ?? 0; }
            set
            {
                if (m_cellAddress != value)
                {
                    lock( LoggedDataResponseSyncLock )
                    {
                        m_cellAddress = value;
                        updated = true;
                    }
                }
        
            }
        }

        public Boolean HasCellData { get { return (m_cellData != null); } }
        public byte[] cellData
        {
            // Null reads as an empty array, so field 3 is written in every case, with zero length
            // when unset.
            get { return m_cellData ?? new byte[0]; }
            set
            {
                // Compares array references, not contents, so assigning a new array holding the
                // same bytes still sets updated.
                if (m_cellData != value)
                {
                    lock( LoggedDataResponseSyncLock )
                    {
                        m_cellData = value;
                        updated = true;
                    }
                }
        
            }
        }
        #endregion

        public override void WriteTo(Stream output)
        {
            lock (LoggedDataResponseSyncLock)
            {
                // The size covers the known fields plus the unknown fields, so the coded stream's
                // buffer fits the whole message.
                var size = SerializedSize();
                CodedOutputStream codedstream = CodedOutputStream.newInstance(output, size);
                Write(codedstream);
                codedstream.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (LoggedDataResponseSyncLock)
            {
                var msgSize = SerializedSize();
                // Example: a 10-byte body and address 5, which takes one varint byte, give outSize
                // 11; the prefix for 11 also takes one byte, so bufferLength is 12.
                var outSize = msgSize +
                          CodedOutputStream.computeUInt32SizeNoTag(address);
                var bufferLength = outSize +
                          CodedOutputStream.computeInt32SizeNoTag(outSize);

                var codedOutput = CodedOutputStream.newInstance(output, bufferLength);

                // The length prefix counts the address varint as well as the body, so a reader
                // finds the address inside the delimited frame.
                codedOutput.writeInt32NoTag(outSize);
                codedOutput.writeUInt32NoTag(address);
                Write(codedOutput);

                codedOutput.flush();
            }
        }

        public override byte[] GetBytes()
        {
            lock (LoggedDataResponseSyncLock)
            {
                byte[] arr;
                using (MemoryStream ms = new MemoryStream())
                {
                    WriteTo(ms);
                    // Rewinds before reading, since WriteTo leaves the stream position at the end.
                    ms.Seek(0, SeekOrigin.Begin);
                    arr = new byte[ms.Length];
                    ms.Read(arr, 0, (int)ms.Length);
                }
                return arr;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (LoggedDataResponseSyncLock)
            {
                byte[] arr;
                using (MemoryStream ms = new MemoryStream())
                {
                    WriteDelimitedTo(ms, address);
                    ms.Seek(0, SeekOrigin.Begin);
                    arr = new byte[ms.Length];
                    ms.Read(arr, 0, (int)ms.Length);
                }
                return arr;
            }
        }

        protected override void Write(CodedOutputStream output)
        {
            lock (LoggedDataResponseSyncLock)
            {
                output.writeUInt32(CELLADDRESS_FIELD_NUMBER, (int)cellAddress);
                output.writeBytes(CELLDATA_FIELD_NUMBER, cellData);
                WriteUnknownFields(output);
            }
        }

        private int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int machineSerializedSize = memoizedSerializedSize;
            // This fast path reads the cache without taking the lock; the unknown-field size is
            // added on every call because it is never part of the cache.
            if ((machineSerializedSize != -1) && !updated) return machineSerializedSize + unknownFieldsSerializedSize;

            lock (LoggedDataResponseSyncLock)
            {
                machineSerializedSize = 0;
                machineSerializedSize += CodedOutputStream.computeUInt32Size(CELLADDRESS_FIELD_NUMBER, (int)cellAddress);
                machineSerializedSize += CodedOutputStream.computeBytesSize(CELLDATA_FIELD_NUMBER, cellData);
                memoizedSerializedSize = machineSerializedSize;
                updated = false;
            }

            return machineSerializedSize + unknownFieldsSerializedSize;
        }

        public static LoggedDataResponse ParseLoggedDataResponse(byte[] bytes)
        {
            return ParseLoggedDataResponse(CodedInputStream.newInstance(bytes));
        }

        public static LoggedDataResponse ParseLoggedDataResponse(byte[] bytes, int offset, int length)
        {
            return ParseLoggedDataResponse(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static LoggedDataResponse ParseLoggedDataResponse(Stream stream)
        {
            return ParseLoggedDataResponse(CodedInputStream.newInstance(stream));
        }

        private static LoggedDataResponse ParseLoggedDataResponse(CodedInputStream input)
        {
            LoggedDataResponse messageParsed = new LoggedDataResponse();
            int tag_value;
            // readTag returns 0 at the end of input, which ends the loop.
            while ((tag_value = input.readTag()) != 0)
            {
                switch (tag_value)
                {
                    // 16 is field 2 with the varint wire type (2 << 3 | 0).
                    case 16:
                    {
                        // Going through the setter sets updated, so the first SerializedSize call
                        // on a parsed message recomputes the size.
                        messageParsed.cellAddress = (uint)input.readUInt32();
                        break;
                    }
                    // 26 is field 3 with the length-delimited wire type (3 << 3 | 2).
                    case 26:
                    {
                        messageParsed.cellData = input.readBytes();
                        break;
                    }
                    default:
                    {
                        // Any other tag goes to the base class's ParseUnknownField instead of
                        // stopping the parse.
                        messageParsed.ParseUnknownField(tag_value, input);
                        break;
                    }
                }
            }
            return messageParsed;
        }

        /// <summary>
        /// Lets generic MessageBuilder code build this type through the private CodedInputStream
        /// parser.
        /// </summary>
        public sealed class LoggedDataResponseBuilder : MessageBuilder<LoggedDataResponse>
        {
            protected override LoggedDataResponse Parse(CodedInputStream input)
            {
                return LoggedDataResponse.ParseLoggedDataResponse(input);
            }
        }
    }
}
