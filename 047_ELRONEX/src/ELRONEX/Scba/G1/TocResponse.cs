using VarintEncodingBase;

namespace ELRONEX.Scba.G1
{
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncodingBase", "1.0.38.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class TocResponse:Message
    {
        #region Nested types
        public sealed class TocResponseBuilder:MessageBuilder<TocResponse>
        {
            
            protected override TocResponse Parse(CodedInputStream input)
            {
                return ParseTocResponse(input);
            }
        }
        #endregion
        #region Tags
        public const int BLOCKSIZE_FIELD_NUMBER = 1;
        public const int TABLEOFCONTENTS_FIELD_NUMBER = 2;
        #endregion
        #region Fields
        private readonly global::System.Collections.Generic.List<TocEntry> m_tableOfContents = new global::System.Collections.Generic.List<TocEntry>();
        #endregion
        #region Properties
        private static readonly object TocResponseSyncLock = new object();
        private bool updated;
                private int memoizedSerializedSize = -1;

        private uint? m_blockSize;
        public bool HasBlockSize
        {
            get { return m_blockSize != null; }
        }
        public uint blockSize
        {
            get { return m_blockSize ?? 0; }
            set
            {
                if (m_blockSize != value)
                {
                    lock (TocResponseSyncLock)
                    {
                                            m_blockSize = value;
                                        updated = true;
                    }
                }
            }
        }
        
        public global::System.Collections.Generic.IEnumerable<TocEntry> tableOfContents
        {
            get { return m_tableOfContents; }
        }
        public bool HasTableOfContents
        {
            get { return m_tableOfContents.Count > 0; }
        }
        public void AddTableOfContentsItem(TocEntry item)
        {
            lock (TocResponseSyncLock)
            {
                            m_tableOfContents.Add(item);
                            updated = true;
            }
        }
        public void RemoveTableOfContentsItem(TocEntry item)
        {
            if (m_tableOfContents.Contains(item))
            {
                lock (TocResponseSyncLock)
                {
                                    m_tableOfContents.Remove(item);
                                    updated = true;
                }
            }
        }
        public TocEntry GetTableOfContentsAtIndex(int index)
        {
            if (m_tableOfContents.Count > index)
            {
                return m_tableOfContents[index];
            }
            throw new global::System.IndexOutOfRangeException();
        }
        public void ClearTableOfContents()
        {
            lock (TocResponseSyncLock)
            {
                            m_tableOfContents.Clear();
                            updated = true;
            }
        }
        #endregion
        
        #region Write
        public override void WriteTo(global::System.IO.Stream output)
        {
            lock (TocResponseSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream output2 = CodedOutputStream.newInstance(output, size);
                Write(output2);

                output2.flush();
            }
        }

        public override void WriteDelimitedTo(global::System.IO.Stream output, int address)
        {
            lock (TocResponseSyncLock)
            {
                int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int totalBufferSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
                CodedOutputStream output2 = CodedOutputStream.newInstance(output, totalBufferSize);

                output2.writeInt32NoTag(size);
                output2.writeUInt32NoTag(address);

                Write(output2);

                output2.flush();
            }
        }

        public override byte[] GetBytes()
        {
            lock (TocResponseSyncLock)
            {
                byte[] arr;

                using (var aStream = new global::System.IO.MemoryStream())
                {
                    WriteTo(aStream);
                    aStream.Seek(0, global::System.IO.SeekOrigin.Begin);
                    arr = new byte[aStream.Length];
                    aStream.Read(arr, 0, (int) aStream.Length);
                }
                
                return arr;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (TocResponseSyncLock)
            {
                byte[] arr;

                using (var aStream = new global::System.IO.MemoryStream())
                {
                    WriteDelimitedTo(aStream, address);
                    aStream.Seek(0, global::System.IO.SeekOrigin.Begin);
                    arr = new byte[aStream.Length];
                    aStream.Read(arr, 0, (int) aStream.Length);
                }
                
                return arr;
            }
        }

        protected override void Write(CodedOutputStream output)
        {
            lock (TocResponseSyncLock)
            {
                                output.writeUInt32(1, (int) blockSize);
                                            foreach (var element in m_tableOfContents)
                        output.writeMessage(2, element);
                                                                WriteUnknownFields(output);
            }
        }
        #endregion

        #region Read
        public static TocResponse ParseTocResponse(byte[] bytes)
        {
            return ParseTocResponse(CodedInputStream.newInstance(bytes));
        }

        public static TocResponse ParseTocResponse(byte[] bytes, int offset, int length)
        {
            return ParseTocResponse(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static TocResponse ParseTocResponse(global::System.IO.Stream stream)
        {
            return ParseTocResponse(CodedInputStream.newInstance(stream));
        }

        private static TocResponse ParseTocResponse(CodedInputStream input)
        {
            var result = new TocResponse();

            int tag;
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                                    case 8:
                    {
                        result.blockSize = (uint)input.readUInt32();
                        break;
                    }
                                        case 18:
                    {
                        result.AddTableOfContentsItem(input.readMessage<TocEntry>(new TocEntry.TocEntryBuilder()));
                        break;
                    }
                                        
                    default:
                    {
                        result.ParseUnknownField(tag, input);
                        break;
                    }
                }
            }

            return result;
        }
        #endregion
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            if (size != -1 && !updated)
                return size + unknownFieldsSerializedSize;

            lock (TocResponseSyncLock)
            {
                size = 0;

                                size += CodedOutputStream.computeUInt32Size(1, (int) blockSize);
                                foreach (var element in m_tableOfContents)
                    size += CodedOutputStream.computeMessageSize(2, element);
                                
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + unknownFieldsSerializedSize;
        }
    }
}
