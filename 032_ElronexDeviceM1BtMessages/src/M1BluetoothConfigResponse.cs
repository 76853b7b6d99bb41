/*
 * Holds a status, two opaque byte payloads, an hour count and an optional error text, and converts
 * them to and from a varint tag-based wire format. Setters store values under one static lock
 * shared by every instance of the class and raise the updated flag. SerializedSize recomputes and
 * memoizes the encoded length only while that flag is set, then clears it. WriteTo and
 * WriteDelimitedTo take that length to size their output before Write emits the fields in
 * field-number order, and the GetBytes methods run them over a MemoryStream. Parsing goes the
 * other way: a tag loop maps each wire tag onto a setter.
 */
using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages
{
    public class M1BluetoothConfigResponse : Message
    {
        /// <summary>
        /// Set by every setter and cleared by SerializedSize; while it is false and a size has been
        /// memoized, SerializedSize skips recomputing.
        /// </summary>
        private bool updated;

        /// <summary>
        /// Field numbers match the literals passed to Write and SerializedSize, and times eight
        /// plus the wire type they give the tags the parser switches on: field 1 as a varint is tag
        /// 8.
        /// </summary>
        public const int STATUS_FIELD_NUMBER = 1;
        /// <summary>
        /// Nullable so HasStatus can tell an unset status from one explicitly set to the enum's
        /// zero value; the getter falls back to that zero value.
        /// </summary>
        private OperationStatus? m_status;

        public const int SERIALIZEDCONFIGPROTO_FIELD_NUMBER = 2;
        /// <summary>
        /// A null reference marks the payload absent; the getter substitutes a fresh empty array,
        /// so Write never receives null here.
        /// </summary>
        private byte[] m_serializedConfigProto;

        public const int SERIALIZEDTIMEPROTO_FIELD_NUMBER = 3;
        private byte[] m_serializedTimeProto;

        public const int HOURSUNDERPRESSURE_FIELD_NUMBER = 4;
        private int? m_hoursUnderPressure;

        private double? m_systemPressureAlarm;

        public const int ERRORMESSAGE_FIELD_NUMBER = 5;
        private string m_errorMessage;

        public bool HasStatus
        {
            get { return m_status != null; }
        }

        public OperationStatus status
        {
            get { return m_status.GetValueOrDefault(); }
            set
            {
                // Compared before taking the lock, so assigning the current status leaves updated
                // false and keeps the memoized size.
                if (m_status != value)
                {
                    lock (M1BluetoothConfigResponseSyncLock)
                    {
                        m_status = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasSerializedConfigProto
        {
            get { return m_serializedConfigProto != null; }
        }

        public byte[] serializedConfigProto
        {
            get { return m_serializedConfigProto ?? new byte[0]; }
            set
            {
                // For arrays this is a reference comparison: a different array holding the same
                // bytes still sets updated and forces a size recompute.
                if (m_serializedConfigProto != value)
                {
                    lock (M1BluetoothConfigResponseSyncLock)
                    {
                        m_serializedConfigProto = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasSerializedTimeProto
        {
            get { return m_serializedTimeProto != null; }
        }

        public byte[] serializedTimeProto
        {
            get { return m_serializedTimeProto ?? new byte[0]; }
            set
            {
                if (m_serializedTimeProto != value)
                {
                    lock (M1BluetoothConfigResponseSyncLock)
                    {
                        m_serializedTimeProto = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasHoursUnderPressure
        {
            get { return m_hoursUnderPressure != null; }
        }

        public int hoursUnderPressure
        {
            get { return m_hoursUnderPressure ?? 0; }
            set
            {
                // int? against int uses lifted equality, so the first assignment of 0 to an unset
                // field still counts as a change and makes HasHoursUnderPressure true.
                if (m_hoursUnderPressure != value)
                {
                    lock (M1BluetoothConfigResponseSyncLock)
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
                    lock (M1BluetoothConfigResponseSyncLock)
                    {
                        m_systemPressureAlarm = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasErrorMessage
        {
            // An empty string counts as absent, so setting errorMessage to "" keeps field 5 out of
            // the encoding.
            get { return (!string.IsNullOrEmpty(m_errorMessage)); }
        }

        public string errorMessage
        {
            get { if (!string.IsNullOrEmpty(m_errorMessage)) { return m_errorMessage; } return string.Empty; }
            set
            {
                if (m_errorMessage != value)
                {
                    lock (M1BluetoothConfigResponseSyncLock)
                    {
                        m_errorMessage = value;
                        updated = true;
                    }
                }
            }
        }

        /// <summary>
        /// SerializedSize runs first and its result sizes the CodedOutputStream buffer; the locks
        /// inside SerializedSize and Write re-enter the monitor this thread already holds, which C#
        /// lock allows.
        /// </summary>
        public override void WriteTo(System.IO.Stream output)
        {
            lock (M1BluetoothConfigResponseSyncLock)
            {
                var size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        /// <summary>
        /// The frame is a length prefix, the address as a varint, then the body; the prefix counts
        /// the address and body but not itself. Example: an 8-byte body with address 3 gives
        /// messageSize 9, a one-byte prefix and a 10-byte buffer.
        /// </summary>
        public override void WriteDelimitedTo(System.IO.Stream output, int address)
        {
            lock (M1BluetoothConfigResponseSyncLock)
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
        /// Encodes into a MemoryStream through WriteTo, rewinds it and copies its whole length out,
        /// giving the bare encoding with no prefix or address.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (M1BluetoothConfigResponseSyncLock)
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
            lock (M1BluetoothConfigResponseSyncLock)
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
        /// Status, both payloads and the hour count are written even when unset, using the getters'
        /// defaults, so parsing the output calls each of their setters; only an empty error text is
        /// skipped. Any field added here needs the same condition in SerializedSize, or the
        /// precomputed buffer size will not match.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (M1BluetoothConfigResponseSyncLock)
            {
                output.writeEnum(1, (int)status);
                output.writeBytes(2, serializedConfigProto);
                output.writeBytes(3, serializedTimeProto);
                output.writeInt32(4, hoursUnderPressure);
                if (HasErrorMessage)
                {
                    output.writeString(5, errorMessage);
                }
                WriteUnknownFields(output);
            }
        }

        /// <summary>
        /// -1 means no size has been computed yet.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Returns the memoized declared-field size plus UnknownFieldsSerializedSize, which is read
        /// fresh on every call. The fast path reads the memo and updated without the lock; the slow
        /// path recomputes under the lock, stores the result and clears updated.
        /// </summary>
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int unknownFieldsSize = memoizedSerializedSize;

            if (unknownFieldsSize != -1 && !updated)
            {
                return unknownFieldsSize + unknownFieldsSerializedSize;
            }

            lock (M1BluetoothConfigResponseSyncLock)
            {
                // unknownFieldsSize collects only the declared fields here; the unknown ones are
                // added at return. In standard varint encoding an all-default message costs 8
                // bytes: a tag and one value byte for status and hours, a tag and a zero length
                // byte for each payload.
                unknownFieldsSize = 0;
                unknownFieldsSize += CodedOutputStream.computeEnumSize(1, (int)status);
                unknownFieldsSize += CodedOutputStream.computeBytesSize(2, serializedConfigProto);
                unknownFieldsSize += CodedOutputStream.computeBytesSize(3, serializedTimeProto);
                // A value of 0 to 127 takes one byte after the tag; a negative hour count is
                // sign-extended to ten bytes in standard int32 varint encoding.
                unknownFieldsSize += CodedOutputStream.computeInt32Size(4, hoursUnderPressure);
                if (HasErrorMessage)
                {
                    unknownFieldsSize += CodedOutputStream.computeStringSize(5, errorMessage);
                }
                memoizedSerializedSize = unknownFieldsSize;

                updated = false;
            }
            return unknownFieldsSize + unknownFieldsSerializedSize;
        }

        /// <summary>
        /// Each public overload wraps its source in a CodedInputStream and shares the private tag
        /// loop; the offset and length form reads only that slice of the array.
        /// </summary>
        public static M1BluetoothConfigResponse ParseM1BluetoothConfigResponse(byte[] bytes)
        {
            return ParseM1BluetoothConfigResponse(CodedInputStream.newInstance(bytes));
        }
        public static M1BluetoothConfigResponse ParseM1BluetoothConfigResponse(byte[] bytes, int offset, int length)
        {
            return ParseM1BluetoothConfigResponse(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static M1BluetoothConfigResponse ParseM1BluetoothConfigResponse(System.IO.Stream stream)
        {
            return ParseM1BluetoothConfigResponse(CodedInputStream.newInstance(stream));
        }

        private static M1BluetoothConfigResponse ParseM1BluetoothConfigResponse(CodedInputStream input)
        {
            M1BluetoothConfigResponse returnObject = new M1BluetoothConfigResponse();

            // readTag returning 0 ends the loop at end of input. A tag that appears twice
            // overwrites the earlier value, so the last occurrence wins.
            int tag = input.readTag();
            while (tag != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            // The C# enum cast does not validate, so a number OperationStatus does
                            // not list is stored as is.
                            returnObject.status = (OperationStatus)input.readEnum();
                            break;
                        }
                    case 18:
                        {
                            returnObject.serializedConfigProto = input.readBytes();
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
                    case 42:
                        {
                            returnObject.errorMessage = input.readString();
                            break;
                        }
                    // Any other tag goes here, including a known field number with an unexpected
                    // wire type, such as field 1 arriving as tag 10.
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
        /// Static, so one lock serializes setters and encoding across all instances of this class,
        /// not per object.
        /// </summary>
        private static readonly object M1BluetoothConfigResponseSyncLock = new object();

        #region M1BluetoothConfigResponseBuilder
        /// <summary>
        /// Gives generic code such as another message's readMessage&lt;T&gt; access to the private
        /// parser, so this type can be read as an embedded field.
        /// </summary>
        public sealed class M1BluetoothConfigResponseBuilder : MessageBuilder<M1BluetoothConfigResponse>
        {
            protected override M1BluetoothConfigResponse Parse(CodedInputStream input)
            {
                return ParseM1BluetoothConfigResponse(input);
            }
        }
        #endregion
    }
}
