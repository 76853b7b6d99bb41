/*
 * Wraps one optional unsigned 32-bit value, time, and converts it to and from a protobuf-style
 * tagged varint form through the VarintEncodingBase coded streams. A nullable backing field tracks
 * presence and ClearTime resets it. Each change sets updated so SerializedSize rebuilds the size
 * that WriteTo and WriteDelimitedTo use to size their buffers before Write runs. ParseUtcTimeUnix
 * accepts bytes, a slice or a stream and fills a new instance, and one static lock is shared by
 * every instance.
 */
using System.Net.Sockets;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX
{
    public class UtcTimeUnix : Message
    {
        #region Properties

        /// <summary>
        /// Shared across all instances and re-entered on the same thread when GetBytes calls
        /// WriteTo, which calls SerializedSize and Write.
        /// </summary>
        private static readonly object UtcTimeUnixSyncLock = new object();
        public const int TIME_FIELD_NUMBER = 1;
        private bool updated = false;
        private uint? m_time;
        public bool HasTime
        {
            get
            {
                return m_time != null;
            }
        }

        /// <summary>
        /// Sets updated as well, so the cached size loses the field's bytes on the next
        /// SerializedSize call.
        /// </summary>
        public void ClearTime()
        {
            lock (UtcTimeUnixSyncLock)
            {
                m_time = null;
                updated = true;
            }
        }
        public uint time
        {
            get
            {
                // An absent time reads as 0, but only a set value, 0 included, is written.
                return m_time ?? 0;
            }
            set
            {
                // The null check makes the first assignment mark the field present even when the
                // value is 0.
                if (m_time == null || (uint)m_time != value)
                {
                    lock (UtcTimeUnixSyncLock)
                    {
                        m_time = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region Methods

        public override void WriteTo(Stream output)
        {
            lock (UtcTimeUnixSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        /// <summary>
        /// The frame is a varint length of address plus body, then the varint address, then the
        /// body. With time 100 and address 2, the body is 2 bytes, the length is 3 and the buffer
        /// is 4 bytes.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (UtcTimeUnixSyncLock)
            {
                int serializedSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int bufferSize = serializedSize;
                bufferSize += CodedOutputStream.computeInt32SizeNoTag(serializedSize);
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, bufferSize);
                codedOutput.writeInt32NoTag(serializedSize);
                codedOutput.writeUInt32NoTag(address);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        public override byte[] GetBytes()
        {
            lock (UtcTimeUnixSyncLock)
            {
                byte[] messageBytes = null;
                using (var stream = new MemoryStream())
                {
                    this.WriteTo(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    messageBytes = new byte[stream.Length];
                    stream.Read(messageBytes, 0, (int)stream.Length);
                }
                return messageBytes;
            }
        }
        public override byte[] GetBytesDelimited(int address)
        {
            lock (UtcTimeUnixSyncLock)
            {
                byte[] messageBytes = null;
                using (var stream = new MemoryStream())
                {
                    this.WriteDelimitedTo(stream, address);
                    stream.Seek(0, SeekOrigin.Begin);
                    messageBytes = new byte[stream.Length];
                    stream.Read(messageBytes, 0, (int)stream.Length);
                }
                return messageBytes;
            }
        }

        /// <summary>
        /// The (int) cast keeps the 32-bit pattern in C#'s default unchecked context, so values
        /// above int.MaxValue reach writeUInt32 as negative ints. SerializedSize applies the same
        /// cast, which keeps the computed size and the output consistent.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (UtcTimeUnixSyncLock)
            {
                if (this.HasTime)
                {
                    output.writeUInt32(1, (int)this.time);
                }
                WriteUnknownFields(output);
            }
        }

        private int memoizedSerializedSize = -1;
        /// <summary>
        /// The cached size covers only the time field; unknown fields are added on each call, and
        /// an unchanged instance returns without locking.
        /// </summary>
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = this.UnknownFieldsSerializedSize;
            int size = this.memoizedSerializedSize;
            if ((size != -1) && (updated == false))
                return (size + unknownFieldsSerializedSize);

            lock (UtcTimeUnixSyncLock)
            {
                size = 0;
                if (this.HasTime)
                {
                    size += CodedOutputStream.computeUInt32Size(1, (int)this.time);
                }
                memoizedSerializedSize = size;
                updated = false;
            }
            return (size + unknownFieldsSerializedSize);
        }
        #endregion

        #region Static Methods

        public static UtcTimeUnix ParseUtcTimeUnix(byte[] bytes)
        {
            return ParseUtcTimeUnix(CodedInputStream.newInstance(bytes));
        }
        public static UtcTimeUnix ParseUtcTimeUnix(byte[] bytes, int offset, int length)
        {
            return ParseUtcTimeUnix(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static UtcTimeUnix ParseUtcTimeUnix(Stream stream)
        {
            return ParseUtcTimeUnix(CodedInputStream.newInstance(stream));
        }
        /// <summary>
        /// Tag 8 is field 1 with varint wire type, and its value is cast back from the reader's
        /// result to uint. Any other tag is kept as an unknown field, and a repeated tag 8 keeps
        /// the last value.
        /// </summary>
        private static UtcTimeUnix ParseUtcTimeUnix(CodedInputStream input)
        {
            UtcTimeUnix thiss = new UtcTimeUnix();
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    default:
                        {
                            thiss.ParseUnknownField(tag, input);
                            continue;
                        }
                    case 8:
                        {
                            thiss.time = (uint)input.readUInt32();
                            continue;
                        }
                }
            }
            return thiss;
        }
        #endregion


        #region Lifecycle

        /// <summary>
        /// Nested inside UtcTimeUnix, so Parse can reach the private CodedInputStream overload of
        /// ParseUtcTimeUnix.
        /// </summary>
        public sealed class UtcTimeUnixBuilder : MessageBuilder<UtcTimeUnix>
        {
            #region Builder overrides

            protected override UtcTimeUnix Parse(CodedInputStream input)
            {
                return UtcTimeUnix.ParseUtcTimeUnix(input);
            }

            #endregion
        }

        #endregion
    }
}
