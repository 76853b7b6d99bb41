/*
 * Carries a byte-array request identifier and an OperationStatus value, and converts both to and
 * from a tag-and-varint encoding. Each setter raises the updated flag under the class-wide static
 * lock, and SerializedSize uses that flag to decide whether its cached field size is stale.
 * Writing always computes the size first and then emits field 1 followed by field 2, then any
 * unknown fields kept from parsing. The parse overloads wrap bytes, a slice or a stream in a
 * CodedInputStream and share one tag loop.
 */
using System.IO;
using VarintEncodingBase;
using static VarintEncodingBase.CodedOutputStream;

namespace Elronex.Device.M1.Bt.Messages
{
    public class M1BluetoothLogCompleted
        : Message
    {
        private bool updated = false;
        /// <summary>
        /// One lock object is shared by all instances. It is re-entered when GetBytes calls
        /// WriteTo, which calls SerializedSize and Write.
        /// </summary>
        private static readonly object M1BluetoothLogCompletedSyncLock = new object();
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public bool HasRequestId
        {
            get { return m_requestId != null; }
        }
        public byte[] requestId
        {
            // An unset identifier reads as a new empty array, so it is still written as field 1
            // with no bytes.
            get { return m_requestId ?? new byte[0]; }
            set
            {
                // This is a reference comparison: putting new contents into the same array does
                // not set updated.
                if (m_requestId != value)
                {
                    lock (M1BluetoothLogCompletedSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        public const int STATUS_FIELD_NUMBER = 2;
        /// <summary>
        /// The status is nullable, so "never set" can be told apart from "set to the enum's default
        /// value".
        /// </summary>
        private OperationStatus? m_status = null;
        public bool HasStatus
        {
            get { return m_status != null; }
        }
        public OperationStatus status
        {
            // When the status is unset, the getter yields default(OperationStatus), the member
            // whose value is 0, and that value is still serialized as field 2.
            get { return m_status ?? default(OperationStatus); }
            set
            {
                // A null status differs from every enum value, so even the first assignment of the
                // default value marks the object as updated.
                if (m_status != value)
                {
                    lock (M1BluetoothLogCompletedSyncLock)
                    {
                        m_status = value;
                        updated = true;
                    }
                }
            }
        }
        public override void WriteTo(Stream output)
        {
            lock (M1BluetoothLogCompletedSyncLock)
            {
                var size = SerializedSize();
                var messageStream = newInstance(output, size);
                this.Write(messageStream);

                messageStream.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (M1BluetoothLogCompletedSyncLock)
            {
                // The address varint is counted inside the length. With an 8-byte body and address
                // 200, which takes two varint bytes, size is 10, and the total buffer is 11 bytes.
                int size = SerializedSize() + computeUInt32SizeNoTag(address);

                var messageStream = newInstance(output, size + computeInt32SizeNoTag(size));

                // The length is written as a signed varint and the address as an unsigned varint,
                // both without a field tag.
                messageStream.writeInt32NoTag(size);
                messageStream.writeUInt32NoTag(address);

                Write(messageStream);

                messageStream.flush();
            }
        }

        public override byte[] GetBytes()
        {
            lock (M1BluetoothLogCompletedSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteTo(stream);

                    // The stream is rewound because WriteTo left the position at its end, and Read
                    // copies from the current position.
                    stream.Seek(0, SeekOrigin.Begin);

                    payload = new byte[stream.Length];
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (M1BluetoothLogCompletedSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteDelimitedTo(stream, address);

                    stream.Seek(0, SeekOrigin.Begin);

                    payload = new byte[stream.Length];
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }




        #region Standard Message Implementation...
        protected override void Write(CodedOutputStream output)
        {
            lock (M1BluetoothLogCompletedSyncLock)
            {
                output.writeBytes(1, this.requestId);
                // The enum is cast to its integer value, and the parser casts it back the same
                // way.
                output.writeEnum(2, (int)this.status);
                WriteUnknownFields(output);
            }
        }


        int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            int unknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // The cached value is reused only if a size was already computed and no setter has run
            // since. Unknown-field bytes are always added fresh.
            if (size != -1 && !updated) return size + unknownFieldsSize;

            lock (M1BluetoothLogCompletedSyncLock)
            {
                size = 0;

                size += computeBytesSize(1, this.requestId);
                // This must use the same field number and cast as Write, or the precomputed count
                // will not match the bytes written.
                size += computeEnumSize(2, (int)this.status);
                memoizedSerializedSize = size;
                // The flag is cleared only after the new size is stored, so a later call can take
                // the fast path.
                updated = false;
            }
            return size + unknownFieldsSize;
        }

        #endregion
        public sealed class M1BluetoothLogCompletedBuilder : MessageBuilder<M1BluetoothLogCompleted>
        {
            protected override M1BluetoothLogCompleted Parse(CodedInputStream input)
            { return ParseM1BluetoothLogCompleted(input); }
        }

        public static M1BluetoothLogCompleted ParseM1BluetoothLogCompleted(byte[] bytes)
        {
            return ParseM1BluetoothLogCompleted(CodedInputStream.newInstance(bytes));
        }

        public static M1BluetoothLogCompleted ParseM1BluetoothLogCompleted(byte[] bytes, int offset, int length)
        {
            return ParseM1BluetoothLogCompleted(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static M1BluetoothLogCompleted ParseM1BluetoothLogCompleted(Stream stream)
        {
            return ParseM1BluetoothLogCompleted(CodedInputStream.newInstance(stream));
        }

        private static M1BluetoothLogCompleted ParseM1BluetoothLogCompleted(CodedInputStream input)
        {
            M1BluetoothLogCompleted message = new M1BluetoothLogCompleted();

            int tag;
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                    // Tag 10 is (1 << 3) | 2: field 1 as length-delimited bytes.
                    case 10:
                        message.requestId = input.readBytes();
                        break;
                    // Tag 16 is (2 << 3) | 0: field 2 as a varint, read as an enum number. A
                    // number with no named OperationStatus member is still stored, because the C#
                    // cast does not check it.
                    case 16:
                        message.status = (OperationStatus)input.readEnum();
                        break;
                    default:
                        {
                            message.ParseUnknownField(tag, input);
                            break;
                        }
                }
            }

            return message;
        }
    }
}
