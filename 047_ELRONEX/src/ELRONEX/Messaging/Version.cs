/*
 * Represents a version made of optional major, minor and build numbers and a comment string, and
 * encodes it as a tagged varint message. Setters and clear methods mark the object updated under a
 * lock shared by all instances. That flag makes SerializedSize recompute and cache the encoded
 * length that WriteTo and WriteDelimitedTo use before Write emits the present fields in field
 * order. ParseVersion reads tags until readTag returns 0, assigns each known field through its
 * setter and passes the rest to ParseUnknownField.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Messaging
{
    public class Version : Message
    {
        /// <summary>
        /// Static, so every Version instance contends for this one lock.
        /// </summary>
        private static readonly object VersionSyncLock = new object();
        /// <summary>
        /// True after any change since the encoded size was last cached.
        /// </summary>
        private bool updated;

        public const int MAJOR_FIELD_NUMBER = 1;
        private uint? m_major;
        public const int MINOR_FIELD_NUMBER = 2;
        private uint? m_minor;
        public const int BUILD_FIELD_NUMBER = 3;
        private uint? m_build;
        public const int COMMENT_FIELD_NUMBER = 4;
        private string m_comment;

        public bool HasMajor { get { return m_major != null; } }
        public void ClearMajor() { lock (VersionSyncLock) { m_major = null; updated = true; } }
        /// <summary>
        /// An unset major reads as 0, but an explicit 0 still makes HasMajor true and is written.
        /// So 1.0.0 with all three numbers set encodes longer than a major of 1 with minor and
        /// build left unset.
        /// </summary>
        public uint major { get { return m_major ?? 0; } set { if (m_major != value) { lock (VersionSyncLock) { m_major = value; updated = true; } } } }
        public bool HasMinor { get { return m_minor != null; } }
        public void ClearMinor() { lock (VersionSyncLock) { m_minor = null; updated = true; } }
        public uint minor { get { return m_minor ?? 0; } set { if (m_minor != value) { lock (VersionSyncLock) { m_minor = value; updated = true; } } } }
        public bool HasBuild { get { return m_build != null; } }
        public void ClearBuild() { lock (VersionSyncLock) { m_build = null; updated = true; } }
        public uint build { get { return m_build ?? 0; } set { if (m_build != value) { lock (VersionSyncLock) { m_build = value; updated = true; } } } }
        /// <summary>
        /// Null and empty comments both count as absent, so an empty comment produces the same
        /// output as an unset one.
        /// </summary>
        public bool HasComment { get { return !string.IsNullOrEmpty(m_comment); } }
        public string comment { get { return m_comment ?? string.Empty; } set { if (m_comment != value) { lock (VersionSyncLock) { m_comment = value; updated = true; } } } }

        #region Stream I/O
        /// <summary>
        /// Lets generic readMessage callers decode a Version by delegating to the private parser.
        /// </summary>
        public sealed class VersionBuilder : MessageBuilder<Version>
        {
            protected override Version Parse(CodedInputStream input)
            {
                return ParseVersion(input);
            }
        }

        public override void WriteTo(Stream output)
        {
            lock (VersionSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        /// <summary>
        /// The length prefix covers the address varint plus the body but not itself. Example:
        /// address 300 needs a 2-byte varint, so a 6-byte body gives a payloadSize of 8 and 9 bytes
        /// overall.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (VersionSyncLock)
            {
                int payloadSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int size = payloadSize + CodedOutputStream.computeInt32SizeNoTag(payloadSize);
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                codedOutput.writeInt32NoTag(payloadSize);
                codedOutput.writeUInt32NoTag(address);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        /// <summary>
        /// The Seek is required because, after writing, the stream position sits at the end, where
        /// Read would return nothing.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (VersionSyncLock)
            {
                byte[] rv;
                using (MemoryStream outputStream = new MemoryStream())
                {
                    WriteTo(outputStream);
                    outputStream.Seek(0, SeekOrigin.Begin);
                    rv = new byte[outputStream.Length];
                    outputStream.Read(rv, 0, (int)outputStream.Length);
                }
                return rv;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (VersionSyncLock)
            {
                byte[] rv;
                using (MemoryStream outputStream = new MemoryStream())
                {
                    WriteDelimitedTo(outputStream, address);
                    outputStream.Seek(0, SeekOrigin.Begin);
                    rv = new byte[outputStream.Length];
                    outputStream.Read(rv, 0, (int)outputStream.Length);
                }
                return rv;
            }
        }

        /// <summary>
        /// Fields 1 to 3 are written as varints and field 4 as a length-delimited string, each only
        /// when present.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (VersionSyncLock)
            {
                if (HasMajor)
                {
                    output.writeUInt32(1, (int)major);
                }
                if (HasMinor)
                {
                    output.writeUInt32(2, (int)minor);
                }
                if (HasBuild)
                {
                    output.writeUInt32(3, (int)build);
                }
                if (HasComment)
                {
                    output.writeString(4, comment);
                }
                WriteUnknownFields(output);
            }
        }
        #endregion

        #region Serialization
        private int memoizedSerializedSize = -1;

        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // Only the known-field sum is cached; unknown-field size is added on every call.
            if (size != -1 && !updated) return size + unknownFieldsSerializedSize;

            lock (VersionSyncLock)
            {
                size = 0;
                // Example: major 1, minor 2 and build 3 with no comment cost 2 bytes each (a tag
                // byte plus a one-byte varint), 6 in all. A build of 300 needs a two-byte varint,
                // raising the total to 7.
                if (HasMajor)
                {
                    size += CodedOutputStream.computeUInt32Size(1, (int)major);
                }
                if (HasMinor)
                {
                    size += CodedOutputStream.computeUInt32Size(2, (int)minor);
                }
                if (HasBuild)
                {
                    size += CodedOutputStream.computeUInt32Size(3, (int)build);
                }
                if (HasComment)
                {
                    size += CodedOutputStream.computeStringSize(4, comment);
                }
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + unknownFieldsSerializedSize;
        }

        public static Version ParseVersion(byte[] bytes)
        {
            return ParseVersion(CodedInputStream.newInstance(bytes));
        }

        public static Version ParseVersion(byte[] bytes, int offset, int length)
        {
            return ParseVersion(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static Version ParseVersion(Stream stream)
        {
            return ParseVersion(CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// 0x8, 0x10 and 0x18 are fields 1 to 3 with the varint wire type (field number times 8),
        /// and 0x22 is field 4 length-delimited (4 times 8 plus 2).
        /// </summary>
        private static Version ParseVersion(CodedInputStream input)
        {
            Version rv = new Version();
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    case 0x8:
                        {
                            // The read value is cast to uint before the setter; a repeated tag
                            // overwrites the earlier value, marking updated again.
                            rv.major = (uint)input.readUInt32();
                            break;
                        }
                    case 0x10:
                        {
                            rv.minor = (uint)input.readUInt32();
                            break;                        
                        }
                    case 0x18:
                        {
                            rv.build = (uint)input.readUInt32();
                            break;
                        }
                    case 0x22:
                        {
                            rv.comment = input.readString();
                            break;
                        }
                    default:
                        {
                            // Tags for other fields, or for known fields with a different wire
                            // type, are handed to the base class.
                            rv.ParseUnknownField(tag, input);
                            break;
                        }
                }
            }

            return rv;
        }
        #endregion
    }
}
