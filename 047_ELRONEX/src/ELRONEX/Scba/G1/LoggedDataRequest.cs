using VarintEncodingBase;

namespace ELRONEX.Scba.G1
{
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VarintEncodingBase", "1.0.38.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class LoggedDataRequest:Message
    {
        #region Nested types
        public sealed class LoggedDataRequestBuilder:MessageBuilder<LoggedDataRequest>
        {
            
            protected override LoggedDataRequest Parse(CodedInputStream input)
            {
                return ParseLoggedDataRequest(input);
            }
        }
        #endregion
        #region Tags
        public const int CELLADDRESS_FIELD_NUMBER = 1;
        #endregion
        
        #region Properties
        private static readonly object LoggedDataRequestSyncLock = new object();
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
                    lock (LoggedDataRequestSyncLock)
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
            lock (LoggedDataRequestSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream output2 = CodedOutputStream.newInstance(output, size);
                Write(output2);

                output2.flush();
            }
        }

        public override void WriteDelimitedTo(global::System.IO.Stream output, int address)
        {
            lock (LoggedDataRequestSyncLock)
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
            lock (LoggedDataRequestSyncLock)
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
            lock (LoggedDataRequestSyncLock)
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
            lock (LoggedDataRequestSyncLock)
            {
                                output.writeUInt32(1, (int) cellAddress);
                                            WriteUnknownFields(output);
            }
        }
        #endregion

        #region Read
        public static LoggedDataRequest ParseLoggedDataRequest(byte[] bytes)
        {
            return ParseLoggedDataRequest(CodedInputStream.newInstance(bytes));
        }

        public static LoggedDataRequest ParseLoggedDataRequest(byte[] bytes, int offset, int length)
        {
            return ParseLoggedDataRequest(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static LoggedDataRequest ParseLoggedDataRequest(global::System.IO.Stream stream)
        {
            return ParseLoggedDataRequest(CodedInputStream.newInstance(stream));
        }

        private static LoggedDataRequest ParseLoggedDataRequest(CodedInputStream input)
        {
            var result = new LoggedDataRequest();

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

            lock (LoggedDataRequestSyncLock)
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
