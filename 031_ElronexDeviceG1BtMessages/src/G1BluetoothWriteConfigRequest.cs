/*
 * Encodes and decodes a request made of a nested G1BluetoothDevice message (field 1), two byte
 * payloads (fields 2 and 3) and an int32 (field 4) in the coded stream format of
 * VarintEncodingBase. Setters and clear methods flag the instance as changed, SerializedSize
 * recounts and memoizes the body size, and WriteTo or WriteDelimitedTo size the coded output from
 * it before Write emits the fields and any unknown fields. GetBytes and GetBytesDelimited route
 * those writers through a memory stream. Parsing from bytes, a slice or a stream, or through the
 * nested builder, ends in one tag loop that fills a new instance via the setters, and a single
 * static lock guards every instance.
 */
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    public class G1BluetoothWriteConfigRequest : Message
    {
        /// <summary>
        /// Set by each setter or clear method that changes something, and cleared once
        /// SerializedSize recounts; while false, the memoized size is reused.
        /// </summary>
        private bool updated;

        public const int DEVICE_FIELD_NUMBER = 1;
        private G1BluetoothDevice m_device;

        public const int SERIALIZEDPROTO_FIELD_NUMBER = 2;
        private byte[] m_serializedProto;

        public const int SERIALIZEDTIMEPROTO_FIELD_NUMBER = 3;
        private byte[] m_serializedTimeProto;

        public const int HOURSUNDERPRESSURE_FIELD_NUMBER = 4;
        private int? m_hoursUnderPressure;

        private double? m_systemPressureAlarm;

        /// <summary>
        /// Only a null reference counts as absent; the getter hands back the stored reference, null
        /// included.
        /// </summary>
        public bool HasDevice
        {
            get { return m_device != null; }
        }

        public G1BluetoothDevice device
        {
            get { return m_device; }
            // Compared by reference, so only assigning a different object marks the size stale;
            // the memoized size reflects the device as it was when last counted.
            set
            {
                if (m_device != value)
                {
                    lock (G1BluetoothWriteConfigRequestSyncLock)
                    {
                        m_device = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasSerializedProto
        {
            get { return m_serializedProto != null; }
        }

        public byte[] serializedProto
        {
            // An unset payload reads as a new empty array on each call, never null, and this is
            // what Write and SerializedSize see for field 2.
            get { return m_serializedProto ?? new byte[0]; }
            set
            {
                // Also a reference comparison: editing the stored array in place leaves the
                // memoized size as it was, so a new array must be assigned to mark it stale.
                if (m_serializedProto != value)
                {
                    lock (G1BluetoothWriteConfigRequestSyncLock)
                    {
                        m_serializedProto = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasSerializedTimeProto
        {
            get { return m_serializedTimeProto != null; }
        }

        /// <summary>
        /// After clearing, field 3 is left out of both Write and SerializedSize; the size is marked
        /// stale unconditionally.
        /// </summary>
        public void ClearSerializedTimeProto()
        {
            lock (G1BluetoothWriteConfigRequestSyncLock)
            {
                m_serializedTimeProto = null;
                updated = true;
            }
        }
        public byte[] serializedTimeProto
        {
            get { return m_serializedTimeProto ?? new byte[0]; }
            set
            {
                if (m_serializedTimeProto != value)
                {
                    lock (G1BluetoothWriteConfigRequestSyncLock)
                    {
                        m_serializedTimeProto = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasHoursUnderPressure
        {
            get { return m_hoursUnderPressure.HasValue; }
        }

        public void ClearHoursUnderPressure()
        {
            lock (G1BluetoothWriteConfigRequestSyncLock)
            {
                m_hoursUnderPressure = null;
                updated = true;
            }
        }
        public int hoursUnderPressure
        {
            // Reads 0 when unset. HasHoursUnderPressure tells an unset value from a stored 0, and
            // setting 0 on an unset field still marks the size stale.
            get { return m_hoursUnderPressure ?? 0; }
            set
            {
                if (m_hoursUnderPressure != value)
                {
                    lock (G1BluetoothWriteConfigRequestSyncLock)
                    {
                        m_hoursUnderPressure = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasSystemPressureAlarm
        {
            get { return m_systemPressureAlarm != null; }
        }

        public double systemPressureAlarm
        {
            get { return m_systemPressureAlarm ?? 0; }
            set
            {
                if (m_systemPressureAlarm != value)
                {
                    lock (G1BluetoothWriteConfigRequestSyncLock)
                    {
                        m_systemPressureAlarm = value;
                        updated = true;
                    }
                }
            }
        }

        public override void WriteTo(System.IO.Stream output)
        {
            lock (G1BluetoothWriteConfigRequestSyncLock)
            {
                // Sized first so the coded stream's buffer matches the output exactly.
                var size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override void WriteDelimitedTo(System.IO.Stream output, int address)
        {
            lock (G1BluetoothWriteConfigRequestSyncLock)
            {
                // The length prefix covers the address varint plus the body. Example: a 20-byte
                // body and address 300 (a two-byte varint) give messageSize 22; its own prefix
                // adds 1 byte, so 23 bytes are written as length, address, body.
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

        public override byte[] GetBytes()
        {
            lock (G1BluetoothWriteConfigRequestSyncLock)
            {
                byte[] resultBytes;
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    WriteTo(stream);
                    // Rewound because WriteTo leaves the position at the end.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    resultBytes = new byte[stream.Length];
                    stream.Read(resultBytes, 0, (int)stream.Length);
                }
                return resultBytes;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothWriteConfigRequestSyncLock)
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

        protected override void Write(CodedOutputStream output)
        {
            lock (G1BluetoothWriteConfigRequestSyncLock)
            {
                // Fields 1 and 2 are written on every call, while 3 and 4 depend on their Has
                // checks; an unset serializedProto goes out as tag 18 with zero length.
                output.writeMessage(1, device);
                output.writeBytes(2, serializedProto);
                if (HasSerializedTimeProto)
                {
                    output.writeBytes(3, serializedTimeProto);
                }
                if (HasHoursUnderPressure)
                {
                    output.writeInt32(4, hoursUnderPressure);
                }
                WriteUnknownFields(output);
            }
        }

        private int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int unknownFieldsSize = memoizedSerializedSize;

            if (unknownFieldsSize != -1 && !updated)
            {
                return unknownFieldsSize + unknownFieldsSerializedSize;
            }

            lock (G1BluetoothWriteConfigRequestSyncLock)
            {
                // Despite its name, unknownFieldsSize accumulates the declared fields, and the
                // unknown-fields total is added separately at the end. Each term mirrors one write
                // in Write under the same condition, so the buffer size matches what is written.
                unknownFieldsSize = 0;
                unknownFieldsSize += CodedOutputStream.computeMessageSize(1, device);
                unknownFieldsSize += CodedOutputStream.computeBytesSize(2, serializedProto);
                if (HasSerializedTimeProto)
                {
                    unknownFieldsSize += CodedOutputStream.computeBytesSize(3, serializedTimeProto);
                }
                if (HasHoursUnderPressure)
                {
                    unknownFieldsSize += CodedOutputStream.computeInt32Size(4, hoursUnderPressure);
                }
                memoizedSerializedSize = unknownFieldsSize;

                updated = false;
            }
            return unknownFieldsSize + unknownFieldsSerializedSize;
        }

        public static G1BluetoothWriteConfigRequest ParseG1BluetoothWriteConfigRequest(byte[] bytes)
        {
            return ParseG1BluetoothWriteConfigRequest(CodedInputStream.newInstance(bytes));
        }
        public static G1BluetoothWriteConfigRequest ParseG1BluetoothWriteConfigRequest(byte[] bytes, int offset, int length)
        {
            return ParseG1BluetoothWriteConfigRequest(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static G1BluetoothWriteConfigRequest ParseG1BluetoothWriteConfigRequest(System.IO.Stream stream)
        {
            return ParseG1BluetoothWriteConfigRequest(CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Tag 10 is field 1 length-delimited and is read as a nested G1BluetoothDevice; 18, 26 and
        /// 32 are fields 2 to 4. Other tags are kept as unknown fields so they can be written back
        /// out.
        /// </summary>
        private static G1BluetoothWriteConfigRequest ParseG1BluetoothWriteConfigRequest(CodedInputStream input)
        {
            G1BluetoothWriteConfigRequest returnObject = new G1BluetoothWriteConfigRequest();

            // A zero tag ends the loop. Each case assigns through a setter, so a repeated field
            // keeps its last value and marks the instance changed.
            int tag = input.readTag();
            while (tag != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            // Each occurrence of tag 10 builds a new device object through a fresh
                            // G1BluetoothDevice builder and replaces any earlier one.
                            returnObject.device = input.readMessage<G1BluetoothDevice>(new G1BluetoothDevice.G1BluetoothDeviceBuilder());
                            break;
                        }
                    case 18:
                        {
                            returnObject.serializedProto = input.readBytes();
                            break;
                        }
                    case 26:
                        {
                            returnObject.serializedTimeProto = input.readBytes();
                            break;
                        }
                    case 32:
                        {
                            returnObject.hoursUnderPressure = input.readInt32();
                            break;
                        }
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
        /// Static and shared by every instance. It is re-entrant, so GetBytes can hold it while
        /// WriteTo, SerializedSize and Write lock again.
        /// </summary>
        private static readonly object G1BluetoothWriteConfigRequestSyncLock = new object();

        #region G1BluetoothWriteConfigRequestBuilder
        /// <summary>
        /// Exposes the private tag loop to generic code that decodes through a MessageBuilder.
        /// </summary>
        public sealed class G1BluetoothWriteConfigRequestBuilder : MessageBuilder<G1BluetoothWriteConfigRequest>
        {
            protected override G1BluetoothWriteConfigRequest Parse(CodedInputStream input)
            {
                return ParseG1BluetoothWriteConfigRequest(input);
            }
        }
        #endregion
    }
}
