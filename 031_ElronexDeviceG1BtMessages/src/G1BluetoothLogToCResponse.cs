/*
 * Reports, for a log request, how many pages there are and the size of each, alongside a
 * byte-array request id, and turns this to and from protobuf wire bytes. Setters flag the object
 * updated so SerializedSize rebuilds its cached size. WriteTo and WriteDelimitedTo size first and
 * then call Write, the GetBytes methods lift the result out of a MemoryStream, and parsing fills a
 * new instance through the setters. A single static lock guards mutation and writing for all
 * instances.
 */
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    ///<summary> to be sent after log transfer over uart</summary>
    public class G1BluetoothLogToCResponse : Message
    {
        #region REQUESTID
        /// <summary>
        /// Length-delimited field 1, with wire tag 10.
        /// </summary>
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public bool HasRequestId { get { return m_requestId != null; } }
        public byte[] requestId
        {
            // An unset id reads as a fresh empty array on each call; HasRequestId separates unset
            // from empty.
            get { return m_requestId ?? new byte[0]; }
            set
            {
                // Uses reference comparison: an equal copy still sets updated, and edits inside
                // the held array do not.
                if (m_requestId != value)
                {
                    lock (G1BluetoothLogToCResponseSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        #region NUMBEROFPAGES
        /// <summary>
        /// Varint field 2, with wire tag 16.
        /// </summary>
        public const int NUMBEROFPAGES_FIELD_NUMBER = 2;
        private uint? m_numberOfPages = null;
        public bool HasNumberOfPages { get { return m_numberOfPages != null; } }
        public uint numberOfPages
        {
            // An unset page count reads as 0; HasNumberOfPages distinguishes that from a real 0.
            get { return m_numberOfPages ?? default(uint); }
            set
            {
                if (m_numberOfPages != value)
                {
                    lock (G1BluetoothLogToCResponseSyncLock)
                    {
                        m_numberOfPages = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        #region PAGESIZE
        /// <summary>
        /// Varint field 3, with wire tag 3 &lt;&lt; 3 | 0 = 24.
        /// </summary>
        public const int PAGESIZE_FIELD_NUMBER = 3;
        private uint? m_pageSize = null;
        public bool HasPageSize { get { return m_pageSize != null; } }
        public uint pageSize
        {
            // An unset page size also reads as 0, indistinguishable without HasPageSize.
            get { return m_pageSize ?? default(uint); }
            set
            {
                if (m_pageSize != value)
                {
                    lock (G1BluetoothLogToCResponseSyncLock)
                    {
                        m_pageSize = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        public override void WriteTo(Stream output)
        {
            lock (G1BluetoothLogToCResponseSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (G1BluetoothLogToCResponseSyncLock)
            {
                // The frame is a length varint, then an address varint, then the body, with the
                // length counting the address; a 7-byte body and address 300 give size 7 + 2 = 9
                // and messageSize 10.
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
            lock (G1BluetoothLogToCResponseSyncLock)
            {
                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteTo(ms);
                    ms.Seek(0, SeekOrigin.Begin);
                    // Rewinds first so Read copies the stream from byte 0; the array takes the
                    // full stream length.
                    data = new byte[ms.Length];
                    ms.Read(data, 0, (int)ms.Length);
                }
                return data;
            }
        }
        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothLogToCResponseSyncLock)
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
            lock (G1BluetoothLogToCResponseSyncLock)
            {
                // Fields are written even when unset, as an empty id and two zeros; the casts hand
                // each uint's 32 bits to the coded stream as an int.
                output.writeBytes(1, requestId);
                output.writeUInt32(2, (int)numberOfPages);
                output.writeUInt32(3, (int)pageSize);
                WriteUnknownFields(output);
            }
        }
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int serialized = memoizedSerializedSize;
            // -1 means no size is cached; the cache holds until a setter sets updated. The
            // unknown-field size is added again on each call.
            if ((serialized != -1) & !updated)
            {
                return serialized + unknownFieldsSerializedSize;
            }
            lock (G1BluetoothLogToCResponseSyncLock)
            {
                serialized = 0;
                serialized += CodedOutputStream.computeBytesSize(1, requestId);
                serialized += CodedOutputStream.computeUInt32Size(2, (int)numberOfPages);
                // Example: an unset id costs 2, 10 pages cost 2, and page size 256 costs 1 tag
                // byte + 2 varint bytes = 3, so the total is 7.
                serialized += CodedOutputStream.computeUInt32Size(3, (int)pageSize);
                memoizedSerializedSize = serialized;
                updated = false;
            }
            return serialized + unknownFieldsSerializedSize;
        }

        public static G1BluetoothLogToCResponse ParseG1BluetoothLogToCResponse(
            byte[] bytes)
        {
            return ParseG1BluetoothLogToCResponse(CodedInputStream.newInstance(bytes));
        }
        public static G1BluetoothLogToCResponse ParseG1BluetoothLogToCResponse(
            byte[] bytes,
            int offset,
            int length)
        {
            return ParseG1BluetoothLogToCResponse(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static G1BluetoothLogToCResponse ParseG1BluetoothLogToCResponse(Stream stream)
        {
            return ParseG1BluetoothLogToCResponse(CodedInputStream.newInstance(stream));
        }
        private static G1BluetoothLogToCResponse ParseG1BluetoothLogToCResponse(
            CodedInputStream input)
        {
            G1BluetoothLogToCResponse tempRequestId = new G1BluetoothLogToCResponse();
            // Stops when readTag returns 0; if a tag repeats, the last value wins.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    case 10:
                        tempRequestId.requestId = input.readBytes();
                        continue;
                    case 16:
                        tempRequestId.numberOfPages = (uint)input.readUInt32();
                        continue;
                    case 24:
                        // Cast back to uint after the varint read.
                        tempRequestId.pageSize = (uint)input.readUInt32();
                        continue;
                    default:
                        // Any other tag goes to ParseUnknownField, and break ends only the switch,
                        // so the loop goes on.
                        tempRequestId.ParseUnknownField(tag, input);
                        break;
                }
            }
            return tempRequestId;
        }
        /// <summary>
        /// Routes MessageBuilder parsing to the private static parser so generic readers can create
        /// this type.
        /// </summary>
        public sealed class G1BluetoothLogToCResponseBuilder : MessageBuilder<G1BluetoothLogToCResponse>
        {
            protected override G1BluetoothLogToCResponse Parse(CodedInputStream input)
            {
                return ParseG1BluetoothLogToCResponse(input);
            }
        }
        /// <summary>
        /// Static, so all instances share it; C# locks are reentrant, so GetBytes calling WriteTo
        /// calling SerializedSize on one thread does not block.
        /// </summary>
        private static readonly object G1BluetoothLogToCResponseSyncLock = new object();
        private int memoizedSerializedSize = -1;
        bool updated;
    }
}
