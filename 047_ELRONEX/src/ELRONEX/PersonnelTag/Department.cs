/*
 * Holds two optional text fields and converts them to and from a protobuf-style tagged byte form
 * through the VarintEncodingBase coded streams. The setters mark the instance as changed, so
 * SerializedSize recomputes its cached size. WriteTo and WriteDelimitedTo size their output buffer
 * from that value before Write emits the fields, and GetBytes and GetBytesDelimited capture those
 * writes in memory. The public ParseDepartment overloads wrap bytes, a slice or a stream in a
 * CodedInputStream and fill a new instance tag by tag, keeping unrecognised fields so they are
 * written back out. One static lock object is shared by every instance, so serializing two
 * different instances also contends on it.
 */
using System.Net.Sockets;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.PersonnelTag
{
    public class Department : Message
    {
        #region Properties

        /// <summary>
        /// Static, so a single lock covers all Department instances. Monitor locks are re-entrant,
        /// which lets GetBytes hold it while WriteTo, SerializedSize and Write each take it again
        /// on the same thread.
        /// </summary>
        private static readonly object DepartmentSyncLock = new object();
        public const int IDENTIFIER_FIELD_NUMBER = 1;
        /// <summary>
        /// Either setter sets this when its value actually changes, and SerializedSize clears it
        /// after recomputing. While it is false, the memoized size is reused as is.
        /// </summary>
        private bool updated = false;
        private string m_identifier;
        /// <summary>
        /// An empty string counts as absent, so a field set to "" is neither written by Write nor
        /// counted by SerializedSize.
        /// </summary>
        public bool HasIdentifier
        {
            get
            {
                return !string.IsNullOrEmpty(m_identifier);
            }
        }
        public string identifier
        {
            get
            {
                // An unset field reads as empty, so callers never receive null from this getter
                // even though the backing field may be null.
                return m_identifier ?? string.Empty;
            }
            set
            {
                // String equality is by value, so assigning the same text again leaves updated
                // false and keeps the cached size valid.
                if (m_identifier != value)
                {
                    lock (DepartmentSyncLock)
                    {
                        m_identifier = value;
                        updated = true;
                    }
                }
            }
        }
        public const int STATIONIDENTIFIER_FIELD_NUMBER = 2;
        private string m_stationIdentifier;
        public bool HasStationIdentifier
        {
            get
            {
                return !string.IsNullOrEmpty(m_stationIdentifier);
            }
        }
        public string stationIdentifier
        {
            get
            {
                return m_stationIdentifier ?? string.Empty;
            }
            set
            {
                if (m_stationIdentifier != value)
                {
                    lock (DepartmentSyncLock)
                    {
                        m_stationIdentifier = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region Methods

        public override void WriteTo(Stream output)
        {
            lock (DepartmentSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        /// <summary>
        /// The frame is a varint length, then the address as a varint, then the body. The length
        /// counts the address plus the body but not itself. For example, a 5-byte body with address
        /// 3 gives serializedSize 5 + 1 = 6, and with the one-byte length prefix the buffer is 7
        /// bytes.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (DepartmentSyncLock)
            {
                int serializedSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int bufferSize = serializedSize;
                bufferSize += CodedOutputStream.computeInt32SizeNoTag(serializedSize);
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, bufferSize);
                codedOutput.writeInt32NoTag(serializedSize);
                codedOutput.writeUInt32NoTag(address);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        /// <summary>
        /// Serializes into a MemoryStream, rewinds it to the start and copies its whole length into
        /// a new array. An instance with no fields set and no unknown fields yields an empty array.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (DepartmentSyncLock)
            {
                byte[] messageBytes = null;
                using (var stream = new MemoryStream())
                {
                    this.WriteTo(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    messageBytes = new byte[stream.Length];
                    stream.Read(messageBytes, 0, (int)stream.Length);
                }
                return messageBytes;
            }
        }
        public override byte[] GetBytesDelimited(int address)
        {
            lock (DepartmentSyncLock)
            {
                byte[] messageBytes = null;
                using (var stream = new MemoryStream())
                {
                    this.WriteDelimitedTo(stream, address);
                    stream.Seek(0, SeekOrigin.Begin);
                    messageBytes = new byte[stream.Length];
                    stream.Read(messageBytes, 0, (int)stream.Length);
                }
                return messageBytes;
            }
        }

        /// <summary>
        /// The field order and presence checks here must match the sizes summed in SerializedSize,
        /// because WriteTo sizes the CodedOutputStream from that sum. Unknown fields kept from
        /// parsing are appended after the known ones.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (DepartmentSyncLock)
            {
                if (this.HasIdentifier)
                {
                    output.writeString(1, this.identifier);
                }
                if (this.HasStationIdentifier)
                {
                    output.writeString(2, this.stationIdentifier);
                }
                WriteUnknownFields(output);
            }
        }

        private int memoizedSerializedSize = -1;
        /// <summary>
        /// The cached value covers only the known fields; the unknown-field size is re-read and
        /// added on every call. The first check runs outside the lock, so an unchanged instance
        /// returns its cached result without taking it.
        /// </summary>
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = this.UnknownFieldsSerializedSize;
            int size = this.memoizedSerializedSize;
            if ((size != -1) && (updated == false))
                return (size + unknownFieldsSerializedSize);

            lock (DepartmentSyncLock)
            {
                size = 0;
                if (this.HasIdentifier)
                {
                    size += CodedOutputStream.computeStringSize(1, this.identifier);
                }
                if (this.HasStationIdentifier)
                {
                    size += CodedOutputStream.computeStringSize(2, this.stationIdentifier);
                }
                memoizedSerializedSize = size;
                updated = false;
            }
            return (size + unknownFieldsSerializedSize);
        }
        #endregion

        #region Static Methods

        public static Department ParseDepartment(byte[] bytes)
        {
            return ParseDepartment(CodedInputStream.newInstance(bytes));
        }
        public static Department ParseDepartment(byte[] bytes, int offset, int length)
        {
            return ParseDepartment(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static Department ParseDepartment(Stream stream)
        {
            return ParseDepartment(CodedInputStream.newInstance(stream));
        }
        /// <summary>
        /// Reads tags until the input yields 0. A tag is the field number shifted left three bits
        /// plus the wire type, so 10 is field 1 with wire type 2 (length-delimited) and 18 is field
        /// 2 with wire type 2. A repeated field overwrites the earlier value. Any other tag,
        /// including a known field number with another wire type, goes to ParseUnknownField.
        /// </summary>
        private static Department ParseDepartment(CodedInputStream input)
        {
            Department thiss = new Department();
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    default:
                        {
                            thiss.ParseUnknownField(tag, input);
                            continue;
                        }
                    case 10:
                        {
                            thiss.identifier = input.readString();
                            continue;
                        }
                    case 18:
                        {
                            thiss.stationIdentifier = input.readString();
                            continue;
                        }
                }
            }
            return thiss;
        }
        #endregion


        #region Lifecycle

        /// <summary>
        /// Nested inside Department, so its Parse override can reach the private ParseDepartment
        /// overload that takes a CodedInputStream.
        /// </summary>
        public sealed class DepartmentBuilder : MessageBuilder<Department>
        {
            #region Builder overrides

            protected override Department Parse(CodedInputStream input)
            {
                return Department.ParseDepartment(input);
            }

            #endregion
        }

        #endregion
    }
}
