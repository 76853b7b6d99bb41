using VarintEncodingBase;

namespace ELRONEX.Scba.G1
{
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncodingBase", "1.0.38.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class TocEntry:Message
    {
        #region Nested types
        public sealed class TocEntryBuilder:MessageBuilder<TocEntry>
        {
            
            protected override TocEntry Parse(CodedInputStream input)
            {
                return ParseTocEntry(input);
            }
        }
        #endregion
        #region Tags
        public const int CELLADDRESS_FIELD_NUMBER = 1;
        #endregion
        
        #region Properties
        private static readonly object TocEntrySyncLock = new object();
        private bool updated;
                private int memoizedSerializedSize = -1;

        private uint? m_cellAddress;
        public bool HasCellAddress
        {
            get { return m_cellAddress != null; }
        }
        public uint cellAddress
        {
            get { return m_cellAddress ?? 0; }
            set
            {
                if (m_cellAddress != value)
                {
                    lock (TocEntrySyncLock)
                    {
                                            m_cellAddress = value;
                                        updated = true;
                    }
                }
            }
        }
        #endregion
        
        #region Write
        public override void WriteTo(global::System.IO.Stream output)
        {
            lock (TocEntrySyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream output2 = CodedOutputStream.newInstance(output, size);
                Write(output2);

                output2.flush();
            }
        }

        public override void WriteDelimitedTo(global::System.IO.Stream output, int address)
        {
            lock (TocEntrySyncLock)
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
            lock (TocEntrySyncLock)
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
            lock (TocEntrySyncLock)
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
            lock (TocEntrySyncLock)
            {
                                output.writeUInt32(1, (int) cellAddress);
                                WriteUnknownFields(output);
            }
        }
        #endregion

        #region Read
        public static TocEntry ParseTocEntry(byte[] bytes)
        {
            return ParseTocEntry(CodedInputStream.newInstance(bytes));
        }

        public static TocEntry ParseTocEntry(byte[] bytes, int offset, int length)
        {
            return ParseTocEntry(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static TocEntry ParseTocEntry(global::System.IO.Stream stream)
        {
            return ParseTocEntry(CodedInputStream.newInstance(stream));
        }

        private static TocEntry ParseTocEntry(CodedInputStream input)
        {
            var result = new TocEntry();

            int tag;
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                                    case 8:
                    {
                        result.cellAddress = (uint)input.readUInt32();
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

            lock (TocEntrySyncLock)
            {
                size = 0;

                                size += CodedOutputStream.computeUInt32Size(1, (int) cellAddress);
                                
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + unknownFieldsSerializedSize;
        }
    }
}
