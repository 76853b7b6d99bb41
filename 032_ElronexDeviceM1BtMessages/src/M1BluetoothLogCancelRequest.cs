/*
 * Holds one byte-array request identifier and converts it to and from the tag-and-varint encoding
 * of VarintEncodingBase. Setting the property marks the object as changed, so the next
 * SerializedSize call recomputes its cached byte count. WriteTo and WriteDelimitedTo call
 * SerializedSize first and then Write, and the GetBytes pair runs those writers into a
 * MemoryStream. A single static lock is shared by every instance, and methods take it again while
 * already holding it, which C# monitors allow because they are reentrant.
 */
using System.IO;
using VarintEncodingBase;
using static VarintEncodingBase.CodedOutputStream;

namespace Elronex.Device.M1.Bt.Messages
{
    public class M1BluetoothLogCancelRequest
        : Message
    {
        private bool updated = false;
        /// <summary>
        /// Static, so every instance of this class locks on the same object, not only the instance
        /// being changed.
        /// </summary>
        private static readonly object M1BluetoothLogCancelRequestSyncLock = new object();
        public const int REQUESTID_FIELD_NUMBER = 1;
        /// <summary>
        /// Null means the field was never assigned, and HasRequestId reports exactly that.
        /// </summary>
        private byte[] m_requestId = null;
        public bool HasRequestId
        {
            get { return m_requestId != null; }
        }
        public byte[] requestId
        {
            // When the field is unset, each read returns a fresh empty array, so Write and
            // SerializedSize encode an empty value rather than skipping field 1.
            get { return m_requestId ?? new byte[0]; }
            set
            {
                // Arrays compare by reference here, so only assigning a different array instance
                // sets updated and causes the size to be recomputed.
                if (m_requestId != value)
                {
                    lock (M1BluetoothLogCancelRequestSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        public override void WriteTo(Stream output)
        {
            lock (M1BluetoothLogCancelRequestSyncLock)
            {
                // The byte count is computed before the stream exists because newInstance takes it
                // as an argument.
                var size = SerializedSize();
                var messageStream = newInstance(output, size);
                this.Write(messageStream);

                messageStream.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (M1BluetoothLogCancelRequestSyncLock)
            {
                // The length prefix counts the address varint plus the body. For example, a 4-byte
                // body and address 5 (one varint byte) give size 5, and the buffer gets one more
                // byte for the prefix, 6 in total.
                int size = SerializedSize() + computeUInt32SizeNoTag(address);

                var messageStream = newInstance(output, size + computeInt32SizeNoTag(size));

                // The frame order is length, then address, then fields, so a reader must consume
                // them in that order.
                messageStream.writeInt32NoTag(size);
                messageStream.writeUInt32NoTag(address);

                Write(messageStream);

                messageStream.flush();
            }
        }

        public override byte[] GetBytes()
        {
            lock (M1BluetoothLogCancelRequestSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteTo(stream);

                    // WriteTo leaves the position at the end, so the stream is rewound before the
                    // bytes are copied out.
                    stream.Seek(0, SeekOrigin.Begin);

                    payload = new byte[stream.Length];
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (M1BluetoothLogCancelRequestSyncLock)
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
            lock (M1BluetoothLogCancelRequestSyncLock)
            {
                output.writeBytes(1, this.requestId);
                WriteUnknownFields(output);
            }
        }


        /// <summary>
        /// A value of -1 means no size has been cached yet.
        /// </summary>
        int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            // Unknown-field bytes are added on every call and are never cached, so the memo covers
            // only the declared field.
            int unknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // This fast path reads the cache and the flag without taking the lock.
            if (size != -1 && !updated) return size + unknownFieldsSize;

            lock (M1BluetoothLogCancelRequestSyncLock)
            {
                size = 0;

                size += computeBytesSize(1, this.requestId);
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + unknownFieldsSize;
        }

        #endregion
        /// <summary>
        /// Lets a generic MessageBuilder, such as the one readMessage takes, parse this type by
        /// forwarding to the private parser.
        /// </summary>
        public sealed class M1BluetoothLogCancelRequestBuilder : MessageBuilder<M1BluetoothLogCancelRequest>
        {
            protected override M1BluetoothLogCancelRequest Parse(CodedInputStream input)
            { return ParseM1BluetoothLogCancelRequest(input); }
        }

        public static M1BluetoothLogCancelRequest ParseM1BluetoothLogCancelRequest(byte[] bytes)
        {
            return ParseM1BluetoothLogCancelRequest(CodedInputStream.newInstance(bytes));
        }

        public static M1BluetoothLogCancelRequest ParseM1BluetoothLogCancelRequest(byte[] bytes, int offset, int length)
        {
            return ParseM1BluetoothLogCancelRequest(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static M1BluetoothLogCancelRequest ParseM1BluetoothLogCancelRequest(Stream stream)
        {
            return ParseM1BluetoothLogCancelRequest(CodedInputStream.newInstance(stream));
        }

        private static M1BluetoothLogCancelRequest ParseM1BluetoothLogCancelRequest(CodedInputStream input)
        {
            M1BluetoothLogCancelRequest message = new M1BluetoothLogCancelRequest();

            int tag;
            // The loop reads tags until readTag yields 0. If a field repeats, its later value
            // replaces the earlier one through the setter.
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                    // Tag 10 is (field 1 << 3) | 2, meaning field 1 carries a length-delimited
                    // byte value.
                    case 10:
                        message.requestId = input.readBytes();
                        break;
                    default:
                        {
                            // Tags this class does not declare are handed to the base class.
                            // WriteUnknownFields writes them back out, and
                            // UnknownFieldsSerializedSize counts them.
                            message.ParseUnknownField(tag, input);
                            break;
                        }
                }
            }

            return message;
        }
    }
}
