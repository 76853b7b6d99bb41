/*
 * Holds four integer fields named hours, minutes, seconds and milliseconds, and converts them to
 * and from a protobuf-style tagged varint form through the VarintEncodingBase coded streams.
 * Unlike the Has properties, which track presence, Write and SerializedSize emit all four fields
 * on every call and send an unset one as 0. As a result, a parsed copy of any written instance
 * reports every Has property as true. Setters flag updated so the size cached by SerializedSize is
 * recomputed before WriteTo or WriteDelimitedTo size their buffers. The ParseUtcTime overloads
 * feed one tag loop, and a single static lock is shared by all instances.
 */
using System.Net.Sockets;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX
{
    public class UtcTime : Message
    {
        #region Properties

        /// <summary>
        /// One lock for all UtcTime instances. Its re-entrancy lets GetBytes, WriteTo,
        /// SerializedSize and Write nest their locks on one thread.
        /// </summary>
        private static readonly object UtcTimeSyncLock = new object();
        public const int HOURS_FIELD_NUMBER = 1;
        private bool updated = false;
        /// <summary>
        /// Null means never set. HasHours checks this, though Write sends the field either way.
        /// </summary>
        private int? m_hours;
        public bool HasHours
        {
            get
            {
                return m_hours != null;
            }
        }
        public int hours
        {
            get
            {
                // An unset field reads as 0, which is the same value Write then sends.
                return m_hours ?? 0;
            }
            set
            {
                // There is no range check, so any int, negative or beyond a clock's usual range,
                // is stored and later written unchanged.
                if (m_hours == null || (int)m_hours != value)
                {
                    lock (UtcTimeSyncLock)
                    {
                        m_hours = value;
                        updated = true;
                    }
                }
            }
        }
        public const int MINUTES_FIELD_NUMBER = 2;
        private int? m_minutes;
        public bool HasMinutes
        {
            get
            {
                return m_minutes != null;
            }
        }
        public int minutes
        {
            get
            {
                return m_minutes ?? 0;
            }
            set
            {
                if (m_minutes == null || (int)m_minutes != value)
                {
                    lock (UtcTimeSyncLock)
                    {
                        m_minutes = value;
                        updated = true;
                    }
                }
            }
        }
        public const int SECONDS_FIELD_NUMBER = 3;
        private int? m_seconds;
        public bool HasSeconds
        {
            get
            {
                return m_seconds != null;
            }
        }
        public int seconds
        {
            get
            {
                return m_seconds ?? 0;
            }
            set
            {
                if (m_seconds == null || (int)m_seconds != value)
                {
                    lock (UtcTimeSyncLock)
                    {
                        m_seconds = value;
                        updated = true;
                    }
                }
            }
        }
        public const int MILLISECONDS_FIELD_NUMBER = 4;
        private int? m_milliseconds;
        public bool HasMilliseconds
        {
            get
            {
                return m_milliseconds != null;
            }
        }
        public int milliseconds
        {
            get
            {
                return m_milliseconds ?? 0;
            }
            set
            {
                if (m_milliseconds == null || (int)m_milliseconds != value)
                {
                    lock (UtcTimeSyncLock)
                    {
                        m_milliseconds = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region Methods

        public override void WriteTo(Stream output)
        {
            lock (UtcTimeSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        /// <summary>
        /// The frame is a varint length of address plus body, then the varint address, then the
        /// body. With address 1 and a 9-byte body, the length is 10 and the buffer is 11 bytes.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (UtcTimeSyncLock)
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
        /// <summary>
        /// Because Write always emits four fields, a fresh instance with no unknown fields already
        /// yields eight bytes: each of the four one-byte tags followed by a single zero byte.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (UtcTimeSyncLock)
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
            lock (UtcTimeSyncLock)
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
        /// Writes every field regardless of presence, in field order 1 to 4. This must stay in step
        /// with the four sizes summed in SerializedSize, since WriteTo sizes its buffer from them.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (UtcTimeSyncLock)
            {
                output.writeInt32(1, this.hours);
                output.writeInt32(2, this.minutes);
                output.writeInt32(3, this.seconds);
                output.writeInt32(4, this.milliseconds);
                WriteUnknownFields(output);
            }
        }

        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: hours 13, minutes 5, seconds 0 and milliseconds 250 give 2 + 2 + 2 + 3 = 9
        /// bytes, as each tag is one byte and 250 needs a two-byte varint. The unknown-field size
        /// is added outside the cache on every call.
        /// </summary>
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = this.UnknownFieldsSerializedSize;
            int size = this.memoizedSerializedSize;
            if ((size != -1) && (updated == false))
                return (size + unknownFieldsSerializedSize);

            lock (UtcTimeSyncLock)
            {
                size = 0;
                size += CodedOutputStream.computeInt32Size(1, this.hours);
                size += CodedOutputStream.computeInt32Size(2, this.minutes);
                size += CodedOutputStream.computeInt32Size(3, this.seconds);
                size += CodedOutputStream.computeInt32Size(4, this.milliseconds);
                memoizedSerializedSize = size;
                updated = false;
            }
            return (size + unknownFieldsSerializedSize);
        }
        #endregion

        #region Static Methods

        public static UtcTime ParseUtcTime(byte[] bytes)
        {
            return ParseUtcTime(CodedInputStream.newInstance(bytes));
        }
        public static UtcTime ParseUtcTime(byte[] bytes, int offset, int length)
        {
            return ParseUtcTime(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static UtcTime ParseUtcTime(Stream stream)
        {
            return ParseUtcTime(CodedInputStream.newInstance(stream));
        }
        /// <summary>
        /// Tags 8, 16, 24 and 32 are fields 1 to 4 with varint wire type. A field missing from the
        /// input stays null, though Write still sends it as 0. Other tags are kept as unknown
        /// fields, and a repeated field keeps its last value.
        /// </summary>
        private static UtcTime ParseUtcTime(CodedInputStream input)
        {
            UtcTime thiss = new UtcTime();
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
                            thiss.hours = input.readInt32();
                            continue;
                        }
                    case 16:
                        {
                            thiss.minutes = input.readInt32();
                            continue;
                        }
                    case 24:
                        {
                            thiss.seconds = input.readInt32();
                            continue;
                        }
                    case 32:
                        {
                            thiss.milliseconds = input.readInt32();
                            continue;
                        }
                }
            }
            return thiss;
        }
        #endregion


        #region Lifecycle

        /// <summary>
        /// Nested inside UtcTime, so Parse can call the private CodedInputStream overload of
        /// ParseUtcTime.
        /// </summary>
        public sealed class UtcTimeBuilder : MessageBuilder<UtcTime>
        {
            #region Builder overrides

            protected override UtcTime Parse(CodedInputStream input)
            {
                return UtcTime.ParseUtcTime(input);
            }

            #endregion
        }

        #endregion
    }
}
