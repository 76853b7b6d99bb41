/*
 * Reports the end of a log transfer as a byte-array request id plus an OperationStatus, and
 * converts it to and from protobuf wire bytes. Setters mark the object updated so the cached size
 * in SerializedSize is rebuilt. WriteTo and WriteDelimitedTo size first and then call Write, the
 * GetBytes methods copy their output out of a MemoryStream, and parsing builds a new instance
 * through the setters. One static lock guards mutation and writing for all instances.
 */
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    ///<summary> to be sent when log transfer completes</summary>
    public class G1BluetoothLogCompleted : Message
    {
        #region REQUESTID
        /// <summary>
        /// The wire tag for this length-delimited field is 1 &lt;&lt; 3 | 2 = 10.
        /// </summary>
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public bool HasRequestId { get { return m_requestId != null; } }
        public byte[] requestId
        {
            // An unset id reads back as a new empty array each time; only HasRequestId tells unset
            // apart from empty.
            get { return m_requestId ?? new byte[0]; }
            set
            {
                // Uses reference comparison: replacing the array with an equal copy still marks
                // updated, while changing bytes inside the held array does not.
                if (m_requestId != value)
                {
                    lock (G1BluetoothLogCompletedSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        #region STATUS
        /// <summary>
        /// Status is a varint field with wire tag 2 &lt;&lt; 3 | 0 = 16.
        /// </summary>
        public const int STATUS_FIELD_NUMBER = 2;
        private OperationStatus? m_status = null;
        public bool HasStatus { get { return m_status != null; } }
        public OperationStatus status
        {
            // An unset status reads as None (0).
            get { return m_status ?? OperationStatus.None; }
            set
            {
                if (m_status != value)
                {
                    lock (G1BluetoothLogCompletedSyncLock)
                    {
                        m_status = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        public override void WriteTo(Stream output)
        {
            lock (G1BluetoothLogCompletedSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (G1BluetoothLogCompletedSyncLock)
            {
                // The frame is a length varint, then an address varint, then the body, and the
                // length covers both address and body. With an 8-byte body and address 1, size is
                // 9 and messageSize is 10.
                int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int messageSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, messageSize);
                codedOutput.writeInt32NoTag(size);
                codedOutput.writeUInt32NoTag(address);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        public override byte[] GetBytes()
        {
            lock (G1BluetoothLogCompletedSyncLock)
            {
                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteTo(ms);
                    // Seeks back to the start so Read copies every written byte.
                    ms.Seek(0, SeekOrigin.Begin);
                    data = new byte[ms.Length];
                    ms.Read(data, 0, (int)ms.Length);
                }
                return data;
            }
        }
        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothLogCompletedSyncLock)
            {
                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteDelimitedTo(ms, address);
                    ms.Seek(0, SeekOrigin.Begin);
                    data = new byte[ms.Length];
                    ms.Read(data, 0, (int)ms.Length);
                }
                return data;
            }
        }
        protected override void Write(CodedOutputStream output)
        {
            lock (G1BluetoothLogCompletedSyncLock)
            {
                // Both fields are always emitted, id first and then status, so unset values appear
                // as an empty id and None; unknown fields parsed earlier come last.
                output.writeBytes(1, requestId);
                output.writeEnum(2, (int)status);
                WriteUnknownFields(output);
            }
        }
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int serialized = memoizedSerializedSize;
            // -1 means nothing is cached; the cache holds until a setter sets updated. The
            // unknown-field size is added fresh on each call.
            if ((serialized != -1) & !updated)
            {
                return serialized + unknownFieldsSerializedSize;
            }
            lock (G1BluetoothLogCompletedSyncLock)
            {
                serialized = 0;
                serialized += CodedOutputStream.computeBytesSize(1, requestId);
                // A Failed status (3) costs 2 bytes: one tag byte and one value byte.
                serialized += CodedOutputStream.computeEnumSize(2, (int)status);
                memoizedSerializedSize = serialized;
                updated = false;
            }
            return serialized + unknownFieldsSerializedSize;
        }

        public static G1BluetoothLogCompleted ParseG1BluetoothLogCompleted(
            byte[] bytes)
        {
            return ParseG1BluetoothLogCompleted(CodedInputStream.newInstance(bytes));
        }
        public static G1BluetoothLogCompleted ParseG1BluetoothLogCompleted(
            byte[] bytes,
            int offset,
            int length)
        {
            return ParseG1BluetoothLogCompleted(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static G1BluetoothLogCompleted ParseG1BluetoothLogCompleted(Stream stream)
        {
            return ParseG1BluetoothLogCompleted(CodedInputStream.newInstance(stream));
        }
        private static G1BluetoothLogCompleted ParseG1BluetoothLogCompleted(
            CodedInputStream input)
        {
            G1BluetoothLogCompleted tempRequestId = new G1BluetoothLogCompleted();
            // A duplicated tag overwrites the earlier value, so the last occurrence wins; the loop
            // stops when readTag returns 0.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    case 10:
                        tempRequestId.requestId = input.readBytes();
                        continue;
                    case 16:
                        tempRequestId.status = (OperationStatus)input.readEnum();
                        continue;
                    default:
                        // Any tag other than 10 or 16 is handed to ParseUnknownField; break exits
                        // just the switch, not the loop.
                        tempRequestId.ParseUnknownField(tag, input);
                        break;
                }
            }
            return tempRequestId;
        }
        /// <summary>
        /// Exposes the private parser to MessageBuilder so generic readers can yield this type.
        /// </summary>
        public sealed class G1BluetoothLogCompletedBuilder : MessageBuilder<G1BluetoothLogCompleted>
        {
            protected override G1BluetoothLogCompleted Parse(CodedInputStream input)
            {
                return ParseG1BluetoothLogCompleted(input);
            }
        }
        /// <summary>
        /// Shared by every instance because it is static; the same thread may lock it again, so
        /// WriteTo calling SerializedSize and Write under it does not block.
        /// </summary>
        private static readonly object G1BluetoothLogCompletedSyncLock = new object();
        private int memoizedSerializedSize = -1;
        bool updated;
    }
}
