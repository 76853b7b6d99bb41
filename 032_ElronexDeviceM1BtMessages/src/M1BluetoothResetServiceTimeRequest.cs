/*
 * Wraps a single embedded M1BluetoothDevice message as field 1 and encodes or decodes it in a
 * varint tag format. Assigning a different device sets the updated flag under a static lock.
 * SerializedSize memoizes the encoded length until the next such assignment, and WriteTo,
 * WriteDelimitedTo and the GetBytes methods size their output from it before Write runs. The
 * parser reads field 1 by passing the nested bytes to M1BluetoothDevice's builder.
 */
using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages
{
    public class M1BluetoothResetServiceTimeRequest : Message
    {
        private bool updated;

        public const int DEVICE_FIELD_NUMBER = 1;
        /// <summary>
        /// The getter has no fallback, so it returns null when no device has been set.
        /// </summary>
        private M1BluetoothDevice m_device;

        public bool HasDevice
        {
            get { return m_device != null; }
        }

        public M1BluetoothDevice device
        {
            get { return m_device; }
            set
            {
                // Only assigning a different device sets updated; the memoized size does not
                // follow changes made inside the device object itself.
                if (m_device != value)
                {
                    lock (M1BluetoothResetServiceTimeRequestSyncLock)
                    {
                        m_device = value;
                        updated = true;
                    }
                }
            }
        }

        public override void WriteTo(System.IO.Stream output)
        {
            lock (M1BluetoothResetServiceTimeRequestSyncLock)
            {
                var size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        /// <summary>
        /// The frame is a length prefix, the address varint, then the body, and the prefix counts
        /// address and body. With address 300 the address takes two varint bytes, so a 12-byte body
        /// gives messageSize 14.
        /// </summary>
        public override void WriteDelimitedTo(System.IO.Stream output, int address)
        {
            lock (M1BluetoothResetServiceTimeRequestSyncLock)
            {
                var messageSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                var bufferSize = messageSize;
                bufferSize += CodedOutputStream.computeInt32SizeNoTag(messageSize);
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, bufferSize);
                codedOutput.writeInt32NoTag((int)messageSize);
                codedOutput.writeUInt32NoTag(address);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        /// <summary>
        /// Copies the whole MemoryStream after WriteTo, giving the bare encoding with no prefix or
        /// address.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (M1BluetoothResetServiceTimeRequestSyncLock)
            {
                byte[] resultBytes;
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    WriteTo(stream);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    resultBytes = new byte[stream.Length];
                    stream.Read(resultBytes, 0, (int)stream.Length);
                }
                return resultBytes;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (M1BluetoothResetServiceTimeRequestSyncLock)
            {
                byte[] resultBytes;
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    WriteDelimitedTo(stream, address);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    resultBytes = new byte[stream.Length];
                    stream.Read(resultBytes, 0, (int)stream.Length);
                }
                return resultBytes;
            }
        }

        /// <summary>
        /// device is written as length-delimited field 1 without checking HasDevice; this must stay
        /// in step with SerializedSize, which sizes the buffer.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (M1BluetoothResetServiceTimeRequestSyncLock)
            {
                output.writeMessage(1, device);
                WriteUnknownFields(output);
            }
        }

        /// <summary>
        /// -1 means no size has been computed yet.
        /// </summary>
        private int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int unknownFieldsSize = memoizedSerializedSize;

            // Fast path read without the lock; the recompute below runs under it and clears
            // updated.
            if (unknownFieldsSize != -1 && !updated)
            {
                return unknownFieldsSize + unknownFieldsSerializedSize;
            }

            lock (M1BluetoothResetServiceTimeRequestSyncLock)
            {
                unknownFieldsSize = 0;
                // In standard encoding this covers the tag, the nested length prefix and the
                // device's own encoded size.
                unknownFieldsSize += CodedOutputStream.computeMessageSize(1, device);
                memoizedSerializedSize = unknownFieldsSize;

                updated = false;
            }
            return unknownFieldsSize + unknownFieldsSerializedSize;
        }

        public static M1BluetoothResetServiceTimeRequest ParseM1BluetoothResetServiceTimeRequest(byte[] bytes)
        {
            return ParseM1BluetoothResetServiceTimeRequest(CodedInputStream.newInstance(bytes));
        }
        public static M1BluetoothResetServiceTimeRequest ParseM1BluetoothResetServiceTimeRequest(byte[] bytes, int offset, int length)
        {
            return ParseM1BluetoothResetServiceTimeRequest(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static M1BluetoothResetServiceTimeRequest ParseM1BluetoothResetServiceTimeRequest(System.IO.Stream stream)
        {
            return ParseM1BluetoothResetServiceTimeRequest(CodedInputStream.newInstance(stream));
        }

        private static M1BluetoothResetServiceTimeRequest ParseM1BluetoothResetServiceTimeRequest(CodedInputStream input)
        {
            M1BluetoothResetServiceTimeRequest returnObject = new M1BluetoothResetServiceTimeRequest();

            // Loops until readTag returns 0 at end of input; a repeated tag overwrites the earlier
            // device.
            int tag = input.readTag();
            while (tag != 0)
            {
                switch (tag)
                {
                    // Tag 10 is field 1 with the length-delimited wire type: 1 × 8 + 2.
                    case 10:
                        {
                            // A new builder is passed so readMessage can parse the embedded bytes
                            // as an M1BluetoothDevice.
                            returnObject.device = input.readMessage<M1BluetoothDevice>(new M1BluetoothDevice.M1BluetoothDeviceBuilder());
                            break;
                        }
                    // Tags other than 10, including field 1 sent with another wire type, go to
                    // ParseUnknownField.
                    default:
                        {
                            returnObject.ParseUnknownField(tag, input);
                            break;
                        }
                }
                tag = input.readTag();
            }

            return returnObject;
        }
        /// <summary>
        /// Static, so every instance of this class shares this one lock.
        /// </summary>
        private static readonly object M1BluetoothResetServiceTimeRequestSyncLock = new object();

        #region M1BluetoothResetServiceTimeRequestBuilder
        /// <summary>
        /// Gives generic code such as readMessage&lt;T&gt; access to the private parser for
        /// embedding this type.
        /// </summary>
        public sealed class M1BluetoothResetServiceTimeRequestBuilder : MessageBuilder<M1BluetoothResetServiceTimeRequest>
        {
            protected override M1BluetoothResetServiceTimeRequest Parse(CodedInputStream input)
            {
                return ParseM1BluetoothResetServiceTimeRequest(input);
            }
        }
        #endregion
    }
}
