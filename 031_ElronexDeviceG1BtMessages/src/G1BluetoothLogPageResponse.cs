/*
 * Carries one page of a log transfer, made of a byte-array request id, a page number and the page
 * bytes, converted to and from protobuf wire bytes. Each setter marks the object updated so
 * SerializedSize recomputes instead of reusing its cache. The writers size first and then call
 * Write, the GetBytes methods read their result back out of a MemoryStream, and the parser fills a
 * new instance through the setters. One static lock is shared by all instances for mutation and
 * writing.
 */
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    ///<summary>to be sent when GAT receives log page over bt  </summary>
    public class G1BluetoothLogPageResponse : Message
    {
        #region REQUESTID
        /// <summary>
        /// Wire tag 10: field 1, length-delimited.
        /// </summary>
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public bool HasRequestId { get { return m_requestId != null; } }
        public byte[] requestId
        {
            get { return m_requestId ?? new byte[0]; }
            set
            {
                // Compares references, so an equal but different array still marks updated, and
                // in-place edits do not.
                if (m_requestId != value)
                {
                    lock (G1BluetoothLogPageResponseSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        #region PAGENUMBER
        /// <summary>
        /// Varint field 2, with wire tag 16.
        /// </summary>
        public const int PAGENUMBER_FIELD_NUMBER = 2;
        private uint? m_pageNumber = null;
        public bool HasPageNumber { get { return m_pageNumber != null; } }
        public uint pageNumber
        {
            // An unset page number reads as 0, the same as page 0; HasPageNumber tells the two
            // apart.
            get { return m_pageNumber ?? default(uint); }
            set
            {
                if (m_pageNumber != value)
                {
                    lock (G1BluetoothLogPageResponseSyncLock)
                    {
                        m_pageNumber = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        #region DATA
        /// <summary>
        /// Field 3, length-delimited, with wire tag 3 &lt;&lt; 3 | 2 = 26.
        /// </summary>
        public const int DATA_FIELD_NUMBER = 3;
        private byte[] m_data = null;
        public bool HasData { get { return m_data != null; } }
        public byte[] data
        {
            // An unset payload reads as a new empty array on every call.
            get { return m_data ?? new byte[0]; }
            set
            {
                if (m_data != value)
                {
                    lock (G1BluetoothLogPageResponseSyncLock)
                    {
                        m_data = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        public override void WriteTo(Stream output)
        {
            lock (G1BluetoothLogPageResponseSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (G1BluetoothLogPageResponseSyncLock)
            {
                // The frame is a length varint, then an address varint, then the body, with the
                // length counting the address; a 111-byte body and address 5 give size 112 and
                // messageSize 113.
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
            lock (G1BluetoothLogPageResponseSyncLock)
            {
                // Inside this method, data is the local array, which hides the data property.
                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteTo(ms);
                    // Rewinds so the full stream is copied into the array.
                    ms.Seek(0, SeekOrigin.Begin);
                    data = new byte[ms.Length];
                    ms.Read(data, 0, (int)ms.Length);
                }
                return data;
            }
        }
        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothLogPageResponseSyncLock)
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
            lock (G1BluetoothLogPageResponseSyncLock)
            {
                // All three fields are written even when unset, as empty bytes, 0 and empty bytes;
                // the cast passes the page number's 32 bits as the int the coded stream takes.
                output.writeBytes(1, requestId);
                output.writeUInt32(2, (int)pageNumber);
                output.writeBytes(3, data);
                WriteUnknownFields(output);
            }
        }
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int serialized = memoizedSerializedSize;
            // -1 means no size is cached; the cache is reused until updated is set. The
            // unknown-field size is added on each call and never cached.
            if ((serialized != -1) & !updated)
            {
                return serialized + unknownFieldsSerializedSize;
            }
            lock (G1BluetoothLogPageResponseSyncLock)
            {
                serialized = 0;
                serialized += CodedOutputStream.computeBytesSize(1, requestId);
                // Example: a 4-byte id costs 1 + 1 + 4 = 6, page 300 costs 1 tag byte + 2 varint
                // bytes = 3, and 100 data bytes cost 1 + 1 + 100 = 102, so the total is 111.
                serialized += CodedOutputStream.computeUInt32Size(2, (int)pageNumber);
                serialized += CodedOutputStream.computeBytesSize(3, data);
                memoizedSerializedSize = serialized;
                updated = false;
            }
            return serialized + unknownFieldsSerializedSize;
        }

        public static G1BluetoothLogPageResponse ParseG1BluetoothLogPageResponse(
            byte[] bytes)
        {
            return ParseG1BluetoothLogPageResponse(CodedInputStream.newInstance(bytes));
        }
        public static G1BluetoothLogPageResponse ParseG1BluetoothLogPageResponse(
            byte[] bytes,
            int offset,
            int length)
        {
            return ParseG1BluetoothLogPageResponse(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static G1BluetoothLogPageResponse ParseG1BluetoothLogPageResponse(Stream stream)
        {
            return ParseG1BluetoothLogPageResponse(CodedInputStream.newInstance(stream));
        }
        private static G1BluetoothLogPageResponse ParseG1BluetoothLogPageResponse(
            CodedInputStream input)
        {
            G1BluetoothLogPageResponse tempRequestId = new G1BluetoothLogPageResponse();
            // The loop ends when readTag returns 0; repeated tags overwrite, so the last value of
            // each field wins.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    case 10:
                        tempRequestId.requestId = input.readBytes();
                        continue;
                    case 16:
                        // Cast back to uint; the field tags are 10, 16 and 26 for id, page and
                        // data.
                        tempRequestId.pageNumber = (uint)input.readUInt32();
                        continue;
                    case 26:
                        tempRequestId.data = input.readBytes();
                        continue;
                    default:
                        // Other tags go to ParseUnknownField; break leaves the switch only, so
                        // reading continues.
                        tempRequestId.ParseUnknownField(tag, input);
                        break;
                }
            }
            return tempRequestId;
        }
        /// <summary>
        /// Gives MessageBuilder a route into the private static parser so generic readers can build
        /// this type.
        /// </summary>
        public sealed class G1BluetoothLogPageResponseBuilder : MessageBuilder<G1BluetoothLogPageResponse>
        {
            protected override G1BluetoothLogPageResponse Parse(CodedInputStream input)
            {
                return ParseG1BluetoothLogPageResponse(input);
            }
        }
        /// <summary>
        /// Static, so every instance locks the same object, and reentrancy lets the nested locks in
        /// the writers and SerializedSize proceed on one thread.
        /// </summary>
        private static readonly object G1BluetoothLogPageResponseSyncLock = new object();
        private int memoizedSerializedSize = -1;
        bool updated;
    }
}
