/*
 * Carries a byte-array request identifier and a nested M1BluetoothDevice message, encoded as
 * fields 1 and 2. The nested message is written as an embedded message and parsed through that
 * type's own builder, so its encoding is handled by M1BluetoothDevice. Setters mark changes under
 * a static lock shared by all instances, which makes SerializedSize recompute its cached field
 * size. Writers compute the size before emitting fields, and the GetBytes methods collect that
 * output from a MemoryStream.
 */
using System.IO;
using VarintEncodingBase;
using static VarintEncodingBase.CodedOutputStream;

namespace Elronex.Device.M1.Bt.Messages
{
    public class M1BluetoothLogRequest
        : Message
    {
        private bool updated = false;
        /// <summary>
        /// One lock serves every instance of the class. Nested calls, such as GetBytes to WriteTo
        /// to SerializedSize, re-enter it on the same thread.
        /// </summary>
        private static readonly object M1BluetoothLogRequestSyncLock = new object();
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public bool HasRequestId
        {
            get { return m_requestId != null; }
        }
        public byte[] requestId
        {
            // Unset reads as a fresh empty array, so an empty field 1 is still emitted.
            get { return m_requestId ?? new byte[0]; }
            set
            {
                // Reference comparison: the flag changes only when a different array object is
                // assigned.
                if (m_requestId != value)
                {
                    lock (M1BluetoothLogRequestSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        public const int DEVICE_FIELD_NUMBER = 2;
        /// <summary>
        /// Null until a device is assigned, and HasDevice reports whether it has been.
        /// </summary>
        private M1BluetoothDevice m_device = null;
        public bool HasDevice
        {
            get { return m_device != null; }
        }
        public M1BluetoothDevice device
        {
            // Unlike requestId, there is no fallback: an unset device is returned as null, and
            // that null is what Write and SerializedSize receive.
            get { return m_device; }
            set
            {
                // Compares by reference unless M1BluetoothDevice overloads the operator. Changes
                // made inside the same device object do not set updated, so the cached size is not
                // refreshed by them.
                if (m_device != value)
                {
                    lock (M1BluetoothLogRequestSyncLock)
                    {
                        m_device = value;
                        updated = true;
                    }
                }
            }
        }
        public override void WriteTo(Stream output)
        {
            lock (M1BluetoothLogRequestSyncLock)
            {
                var size = SerializedSize();
                var messageStream = newInstance(output, size);
                this.Write(messageStream);

                messageStream.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (M1BluetoothLogRequestSyncLock)
            {
                // Example: a 12-byte body and address 2 give size 13, since the address takes one
                // varint byte, and the prefix brings the buffer to 14 bytes.
                int size = SerializedSize() + computeUInt32SizeNoTag(address);

                var messageStream = newInstance(output, size + computeInt32SizeNoTag(size));

                // Length first, then address, each as a varint without a tag, then the message
                // fields.
                messageStream.writeInt32NoTag(size);
                messageStream.writeUInt32NoTag(address);

                Write(messageStream);

                messageStream.flush();
            }
        }

        public override byte[] GetBytes()
        {
            lock (M1BluetoothLogRequestSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteTo(stream);

                    // WriteTo leaves the stream positioned at its end, so it is rewound before the
                    // copy.
                    stream.Seek(0, SeekOrigin.Begin);

                    payload = new byte[stream.Length];
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (M1BluetoothLogRequestSyncLock)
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
            lock (M1BluetoothLogRequestSyncLock)
            {
                output.writeBytes(1, this.requestId);
                // The device is written as field 2 in embedded-message form. Its own bytes come
                // from the M1BluetoothDevice object.
                output.writeMessage(2, this.device);
                WriteUnknownFields(output);
            }
        }


        int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            int unknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // The cached size is reused only while no setter of this object has run since it was
            // stored.
            if (size != -1 && !updated) return size + unknownFieldsSize;

            lock (M1BluetoothLogRequestSyncLock)
            {
                size = 0;

                size += computeBytesSize(1, this.requestId);
                // The nested message's size is recomputed here each time this object's cache is
                // rebuilt.
                size += computeMessageSize(2, this.device);
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + unknownFieldsSize;
        }

        #endregion
        public sealed class M1BluetoothLogRequestBuilder : MessageBuilder<M1BluetoothLogRequest>
        {
            protected override M1BluetoothLogRequest Parse(CodedInputStream input)
            { return ParseM1BluetoothLogRequest(input); }
        }

        public static M1BluetoothLogRequest ParseM1BluetoothLogRequest(byte[] bytes)
        {
            return ParseM1BluetoothLogRequest(CodedInputStream.newInstance(bytes));
        }

        public static M1BluetoothLogRequest ParseM1BluetoothLogRequest(byte[] bytes, int offset, int length)
        {
            return ParseM1BluetoothLogRequest(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static M1BluetoothLogRequest ParseM1BluetoothLogRequest(Stream stream)
        {
            return ParseM1BluetoothLogRequest(CodedInputStream.newInstance(stream));
        }

        private static M1BluetoothLogRequest ParseM1BluetoothLogRequest(CodedInputStream input)
        {
            M1BluetoothLogRequest message = new M1BluetoothLogRequest();

            int tag;
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                    // Tag 10 = (1 << 3) | 2: field 1 as length-delimited bytes.
                    case 10:
                        message.requestId = input.readBytes();
                        break;
                    // Tag 18 = (2 << 3) | 2: field 2 as a length-delimited embedded message,
                    // decoded by a new M1BluetoothDevice builder.
                    case 18:
                        {
                            message.device = input.readMessage(new M1BluetoothDevice.M1BluetoothDeviceBuilder());
                            break;
                        }
                    default:
                        {
                            // Tags other than 10 and 18 go to the base class as unknown fields and
                            // are re-emitted when the message is written.
                            message.ParseUnknownField(tag, input);
                            break;
                        }
                }
            }

            return message;
        }
    }
}
