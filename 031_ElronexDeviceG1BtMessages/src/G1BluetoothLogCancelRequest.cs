/*
 * Holds a request to cancel a log transfer, keyed by one opaque byte-array request id, and
 * converts it to and from protobuf wire bytes. The setter marks the object updated so
 * SerializedSize recomputes. The writers size first and then call Write, the GetBytes methods
 * collect their output from a MemoryStream, and parsing fills a new instance through the setter.
 * Mutation and writing share one static lock across all instances.
 */
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    ///<summary>To be send to PTS to cancel log request from BMS </summary>
    public class G1BluetoothLogCancelRequest : Message
    {
        #region REQUESTID
        /// <summary>
        /// Field 1 is length-delimited, so its wire tag is 1 &lt;&lt; 3 | 2 = 10.
        /// </summary>
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public bool HasRequestId { get { return m_requestId != null; } }
        public byte[] requestId
        {
            // Null means never set; the getter then hands back a new empty array on each call.
            get { return m_requestId ?? new byte[0]; }
            set
            {
                // Compares array references, not contents: a different array with the same bytes
                // still sets updated, and editing the held array in place does not.
                if (m_requestId != value)
                {
                    lock (G1BluetoothLogCancelRequestSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        public override void WriteTo(Stream output)
        {
            lock (G1BluetoothLogCancelRequestSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (G1BluetoothLogCancelRequestSyncLock)
            {
                // The frame is a length varint, then an address varint, then the body, with the
                // address counted in the length; a 6-byte body with address 200 gives size 6 + 2 =
                // 8 and messageSize 9.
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
            lock (G1BluetoothLogCancelRequestSyncLock)
            {
                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteTo(ms);
                    // Returns to the start so the whole written stream is copied into the array.
                    ms.Seek(0, SeekOrigin.Begin);
                    data = new byte[ms.Length];
                    ms.Read(data, 0, (int)ms.Length);
                }
                return data;
            }
        }
        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothLogCancelRequestSyncLock)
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
            lock (G1BluetoothLogCancelRequestSyncLock)
            {
                // The id is written even when unset, as an empty byte string, which costs two
                // bytes: tag 10 and length 0.
                output.writeBytes(1, requestId);
                WriteUnknownFields(output);
            }
        }
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int serialized = memoizedSerializedSize;
            // -1 marks that no size is cached; a 4-byte id caches 1 tag + 1 length + 4 = 6, which
            // is reused until updated is set. Unknown fields are measured again on each call.
            if ((serialized != -1) & !updated)
            {
                return serialized + unknownFieldsSerializedSize;
            }
            lock (G1BluetoothLogCancelRequestSyncLock)
            {
                serialized = 0;
                serialized += CodedOutputStream.computeBytesSize(1, requestId);
                memoizedSerializedSize = serialized;
                updated = false;
            }
            return serialized + unknownFieldsSerializedSize;
        }

        public static G1BluetoothLogCancelRequest ParseG1BluetoothLogCancelRequest(
            byte[] bytes)
        {
            return ParseG1BluetoothLogCancelRequest(CodedInputStream.newInstance(bytes));
        }
        public static G1BluetoothLogCancelRequest ParseG1BluetoothLogCancelRequest(
            byte[] bytes,
            int offset,
            int length)
        {
            return ParseG1BluetoothLogCancelRequest(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static G1BluetoothLogCancelRequest ParseG1BluetoothLogCancelRequest(Stream stream)
        {
            return ParseG1BluetoothLogCancelRequest(CodedInputStream.newInstance(stream));
        }
        private static G1BluetoothLogCancelRequest ParseG1BluetoothLogCancelRequest(
            CodedInputStream input)
        {
            G1BluetoothLogCancelRequest tempRequestId = new G1BluetoothLogCancelRequest();
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                // A repeated tag 10 replaces the id, so the last one wins; every other tag goes to
                // ParseUnknownField.
                if (tag == 10)
                {
                    tempRequestId.requestId = input.readBytes();
                }
                else
                {
                    tempRequestId.ParseUnknownField(tag, input);
                }
            }
            return tempRequestId;
        }
        /// <summary>
        /// Routes MessageBuilder parsing to the private static parser so generic readers can create
        /// this type.
        /// </summary>
        public sealed class G1BluetoothLogCancelRequestBuilder : MessageBuilder<G1BluetoothLogCancelRequest>
        {
            protected override G1BluetoothLogCancelRequest Parse(CodedInputStream input)
            {
                return ParseG1BluetoothLogCancelRequest(input);
            }
        }
        /// <summary>
        /// Static, so one lock serialises all instances; since C# locks are reentrant, nested calls
        /// such as GetBytes into WriteTo into SerializedSize do not deadlock.
        /// </summary>
        private static readonly object G1BluetoothLogCancelRequestSyncLock = new object();
        private int memoizedSerializedSize = -1;
        bool updated;
    }
}
