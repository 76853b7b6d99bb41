/*
 * Carries a user configuration made of three optional nested messages: a TicConfiguration, a Date
 * and a UtcTime. Setters and serialization share one static lock across all instances, and any
 * setter that changes a field marks the cached size stale. WriteTo and WriteDelimitedTo compute
 * the size, then Write emits each present field in field-number order followed by unknown fields,
 * and the GetBytes variants copy those outputs into arrays. Parsing walks the tags and builds each
 * nested field through its own type's builder.
 */
using System.Runtime.CompilerServices;
using VarintEncodingBase;
using System.IO;
using ELRONEX;


namespace TIC.Messaging
{
    public class TicUserConfiguration : Message
    {
        /// <summary>
        /// Presence is a null test only. Write and SerializedSize skip every null field, so a
        /// message with nothing set serializes to its unknown fields alone.
        /// </summary>
        public bool HasConfig
        {
            get { return m_config != null; }
        }

        /// <summary>
        /// The setter compares with != before assigning, so assigning a value that is not different
        /// leaves updated clear and the cached size valid.
        /// </summary>
        public TicConfiguration config
        {

            set
            {
                lock (TicUserConfigurationSyncLock)
                {
                    if (m_config != value)
                    {
                        m_config = value;
                        updated = true;
                    }
                }
            }
            get { return this.m_config; }
        }

        public bool HasDate
        {
            get { return m_date != null; }
        }

        public Date date
        {

            set
            {
                lock (TicUserConfigurationSyncLock)
                {
                    if (m_date != value)
                    {
                        m_date = value;
                        updated = true;
                    }
                }
            }
            get { return this.m_date; }
        }

        public bool HasTime
        {
            get { return m_time != null; }
        }

        public UtcTime time
        {

            set
            {
                lock (TicUserConfigurationSyncLock)
                {
                    if (m_time != value)
                    {
                        m_time = value;
                        updated = true;
                    }
                }
            }
            get { return this.m_time; }
        }


        /// <summary>
        /// Sizes the body through SerializedSize before creating the stream, then writes and
        /// flushes. SerializedSize and Write take the same lock again on this thread, which C#
        /// allows.
        /// </summary>
        public override void WriteTo(Stream output)
        {
            lock (TicUserConfigurationSyncLock)
            {
                int serializedSize = SerializedSize();
                CodedOutputStream output2 = CodedOutputStream.newInstance(output, serializedSize);
                Write(output2);
                output2.flush();
            }

        }

        /// <summary>
        /// With a 40-byte body and address 300, the address varint takes 2 bytes and size is 42.
        /// The prefix for 42 takes 1 byte, so 43 bytes are written.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (TicUserConfigurationSyncLock)
            {
                int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int serializedSize = size;
                serializedSize += CodedOutputStream.computeInt32SizeNoTag(size);
                CodedOutputStream output2 = CodedOutputStream.newInstance(output, serializedSize);
                output2.writeInt32NoTag(size);
                output2.writeUInt32NoTag(address);
                Write(output2);
                output2.flush();
            }
        }

        /// <summary>
        /// Writes into a MemoryStream, rewinds it and copies its full length into a new array.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (TicUserConfigurationSyncLock)
            {
                byte[] bytes;
                using (MemoryStream output = new MemoryStream())
                {
                    WriteTo(output);
                    output.Seek(0L, SeekOrigin.Begin);
                    bytes = new byte[output.Length];
                    output.Read(bytes, 0, (int)output.Length);
                }
                return bytes;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (TicUserConfigurationSyncLock)
            {
                byte[] bytes;
                using (MemoryStream output = new MemoryStream())
                {
                    WriteDelimitedTo(output, address);
                    output.Seek(0L, SeekOrigin.Begin);
                    bytes = new byte[output.Length];
                    output.Read(bytes, 0, (int)output.Length);
                }
                return bytes;
            }
        }

        /// <summary>
        /// Each nested message is written only when non-null, in field order 1 to 3. These checks
        /// must stay identical to those in SerializedSize, because the output stream is created
        /// from that size.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (TicUserConfigurationSyncLock)
            {
                if (HasConfig)
                {
                    output.writeMessage(TicUserConfiguration.CONFIG_FIELD_NUMBER, config);
                }
                if (HasDate)
                {
                    output.writeMessage(TicUserConfiguration.DATE_FIELD_NUMBER, date);
                }
                if (HasTime)
                {
                    output.writeMessage(TicUserConfiguration.TIME_FIELD_NUMBER, time);
                }
                WriteUnknownFields(output);
            }
        }

        /// <summary>
        /// Caches the summed size of the present fields until a setter changes one. The
        /// unknown-fields size is added fresh on every call. The first call always recomputes,
        /// because the cache starts at -1.
        /// </summary>
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = base.UnknownFieldsSerializedSize;
            int memoizedSerializedSize = this.memoizedSerializedSize;
            if (memoizedSerializedSize != -1 && !updated)
            {
                return memoizedSerializedSize + unknownFieldsSerializedSize;
            }
            lock (TicUserConfigurationSyncLock)
            {
                memoizedSerializedSize = 0;
                if (HasConfig)
                {
                    memoizedSerializedSize += CodedOutputStream.computeMessageSize(TicUserConfiguration.CONFIG_FIELD_NUMBER, config);
                }
                if (HasDate)
                {
                    memoizedSerializedSize += CodedOutputStream.computeMessageSize(TicUserConfiguration.DATE_FIELD_NUMBER, date);
                }
                if (HasTime)
                {
                    memoizedSerializedSize += CodedOutputStream.computeMessageSize(TicUserConfiguration.TIME_FIELD_NUMBER, time);
                }
                this.memoizedSerializedSize = memoizedSerializedSize;
                updated = false;
            }
            return memoizedSerializedSize + unknownFieldsSerializedSize;
        }

        public static TicUserConfiguration ParseTicUserConfiguration(byte[] bytes)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes);
            return ParseTicUserConfiguration(input);
        }

        public static TicUserConfiguration ParseTicUserConfiguration(byte[] bytes, int offset, int length)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
            return ParseTicUserConfiguration(input);
        }

        public static TicUserConfiguration ParseTicUserConfiguration(Stream stream)
        {
            CodedInputStream input = CodedInputStream.newInstance(stream);
            return ParseTicUserConfiguration(input);
        }

        /// <summary>
        /// All three fields are embedded messages, so each tag is its field number shifted left
        /// three bits plus wire type 2: 10, 18 and 26. A new builder of the field's type parses
        /// each nested value, and a repeated tag replaces the earlier value. Other tags go to
        /// ParseUnknownField, and the loop stops when readTag returns 0.
        /// </summary>
        private static TicUserConfiguration ParseTicUserConfiguration(CodedInputStream input)
        {
            TicUserConfiguration configuration = new TicUserConfiguration();
            for (int i = input.readTag(); i != 0; i = input.readTag())
            {
                switch (i)
                {
                    case 10:
                        configuration.config = input.readMessage<TicConfiguration>(new TicConfiguration.TicConfigurationBuilder());
                        continue;

                    case 18:
                        configuration.date = input.readMessage<Date>(new Date.DateBuilder());
                        continue;

                    case 26:
                        configuration.time = input.readMessage<UtcTime>(new UtcTime.UtcTimeBuilder());
                        continue;
                }
                configuration.ParseUnknownField(i, input);
            }
            return configuration;
        }

        /// <summary>
        /// Exposes the private tag loop through MessageBuilder, so readMessage&lt;T&gt; can read
        /// this type as an embedded message.
        /// </summary>
        public sealed class TicUserConfigurationBuilder : MessageBuilder<TicUserConfiguration>
        {
            protected override TicUserConfiguration Parse(CodedInputStream input)
            {
                return ParseTicUserConfiguration(input);
            }
        }
        /// <summary>
        /// Because the lock is shared by every instance, work on two separate configurations still
        /// runs one at a time.
        /// </summary>
        private static readonly object TicUserConfigurationSyncLock = new object();
        public const int CONFIG_FIELD_NUMBER = 1;

        public const int DATE_FIELD_NUMBER = 2;

        public const int TIME_FIELD_NUMBER = 3;

        /// <summary>
        /// The value -1 means no size has been computed yet, and updated records whether a field
        /// changed after the last computation.
        /// </summary>
        private int memoizedSerializedSize = -1;
        private bool updated;
        private TicConfiguration m_config = null;
        private Date m_date = null;
        private UtcTime m_time = null;
    }
}
