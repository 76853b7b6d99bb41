/*
 * Encodes and decodes a reply holding an OperationStatus enum as field 1 and an optional error
 * string as field 2, in the coded stream format of VarintEncodingBase. Setters flag the instance
 * as changed, and SerializedSize recounts and memoizes the body size. WriteTo and WriteDelimitedTo
 * size their coded output from that before Write emits the fields and any unknown fields. GetBytes
 * and GetBytesDelimited collect that output through a memory stream. The public parse overloads
 * and the nested builder share one tag loop, and one static lock guards all instances.
 */
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    public class G1BluetoothWriteConfigResponse : Message
    {
        private bool updated;

        public const int STATUS_FIELD_NUMBER = 1;
        /// <summary>
        /// Null until a status is assigned, so HasStatus can tell an unset status from one holding
        /// the enum's zero value.
        /// </summary>
        private OperationStatus? m_status;

        public const int ERRORMESSAGE_FIELD_NUMBER = 2;
        private string m_errorMessage;

        public bool HasStatus
        {
            get { return m_status != null; }
        }

        public OperationStatus status
        {
            // Unset reads as default(OperationStatus), which is numeric 0.
            get { return m_status.GetValueOrDefault(); }
            set
            {
                // Assigning the same status keeps the memoized size; a first assignment of any
                // value, even the default, marks it stale.
                if (m_status != value)
                {
                    lock (G1BluetoothWriteConfigResponseSyncLock)
                    {
                        m_status = value;
                        updated = true;
                    }
                }
            }
        }

        public bool HasErrorMessage
        {
            // An empty string counts as absent, the same as null, so an empty message is never
            // written.
            get { return (!string.IsNullOrEmpty(m_errorMessage)); }
        }

        public string errorMessage
        {
            get { if (!string.IsNullOrEmpty(m_errorMessage)) { return m_errorMessage; } return string.Empty; }
            set
            {
                // Setting an empty string on a null field still marks the size stale, though
                // HasErrorMessage stays false and the recounted size does not change.
                if (m_errorMessage != value)
                {
                    lock (G1BluetoothWriteConfigResponseSyncLock)
                    {
                        m_errorMessage = value;
                        updated = true;
                    }
                }
            }
        }

        public override void WriteTo(System.IO.Stream output)
        {
            lock (G1BluetoothWriteConfigResponseSyncLock)
            {
                var size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override void WriteDelimitedTo(System.IO.Stream output, int address)
        {
            lock (G1BluetoothWriteConfigResponseSyncLock)
            {
                // The prefix counts the address varint along with the body. Example: status 1 and
                // no error message give a 2-byte body; address 200 needs 2 varint bytes, so
                // messageSize is 4, and 5 bytes go out: length, address, body.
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
            lock (G1BluetoothWriteConfigResponseSyncLock)
            {
                byte[] resultBytes;
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    WriteTo(stream);
                    // Rewound since WriteTo leaves the position at the end of what it wrote.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    resultBytes = new byte[stream.Length];
                    stream.Read(resultBytes, 0, (int)stream.Length);
                }
                return resultBytes;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothWriteConfigResponseSyncLock)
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
            lock (G1BluetoothWriteConfigResponseSyncLock)
            {
                // Field 1 goes out on every call, whether set or not; an unset status is written
                // as 0.
                output.writeEnum(1, (int)status);
                if (HasErrorMessage)
                {
                    output.writeString(2, errorMessage);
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

            lock (G1BluetoothWriteConfigResponseSyncLock)
            {
                unknownFieldsSize = 0;
                // Mirrors Write term for term, with field 1 always and field 2 only when
                // non-empty, so the precomputed buffer size matches the bytes written; despite its
                // name, unknownFieldsSize holds the declared fields.
                unknownFieldsSize += CodedOutputStream.computeEnumSize(1, (int)status);
                if (HasErrorMessage)
                {
                    unknownFieldsSize += CodedOutputStream.computeStringSize(2, errorMessage);
                }
                memoizedSerializedSize = unknownFieldsSize;

                updated = false;
            }
            return unknownFieldsSize + unknownFieldsSerializedSize;
        }

        public static G1BluetoothWriteConfigResponse ParseG1BluetoothWriteConfigResponse(byte[] bytes)
        {
            return ParseG1BluetoothWriteConfigResponse(CodedInputStream.newInstance(bytes));
        }
        public static G1BluetoothWriteConfigResponse ParseG1BluetoothWriteConfigResponse(byte[] bytes, int offset, int length)
        {
            return ParseG1BluetoothWriteConfigResponse(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static G1BluetoothWriteConfigResponse ParseG1BluetoothWriteConfigResponse(System.IO.Stream stream)
        {
            return ParseG1BluetoothWriteConfigResponse(CodedInputStream.newInstance(stream));
        }

        private static G1BluetoothWriteConfigResponse ParseG1BluetoothWriteConfigResponse(CodedInputStream input)
        {
            G1BluetoothWriteConfigResponse returnObject = new G1BluetoothWriteConfigResponse();

            // Tag 8 is field 1 as a varint, and tag 18 is field 2 as a length-delimited string;
            // other tags go to ParseUnknownField. A zero tag ends the loop, and a repeated tag
            // keeps the last value.
            int tag = input.readTag();
            while (tag != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            // The cast accepts any integer read, including values that match no
                            // named OperationStatus member.
                            returnObject.status = (OperationStatus)input.readEnum();
                            break;
                        }
                    case 18:
                        {
                            returnObject.errorMessage = input.readString();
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
        /// Static and re-entrant: it is shared by all instances, and WriteTo and Write take it
        /// again while GetBytes already holds it.
        /// </summary>
        private static readonly object G1BluetoothWriteConfigResponseSyncLock = new object();

        #region G1BluetoothWriteConfigResponseBuilder
        /// <summary>
        /// Gives MessageBuilder-based callers the same tag loop as the static parse methods.
        /// </summary>
        public sealed class G1BluetoothWriteConfigResponseBuilder : MessageBuilder<G1BluetoothWriteConfigResponse>
        {
            protected override G1BluetoothWriteConfigResponse Parse(CodedInputStream input)
            {
                return ParseG1BluetoothWriteConfigResponse(input);
            }
        }
        #endregion
    }
}
