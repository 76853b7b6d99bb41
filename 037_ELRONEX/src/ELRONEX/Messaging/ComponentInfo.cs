/*
 * Holds an int index, a string, three unsigned numbers and three nested Version messages, and
 * converts them to and from the varint wire format. Setters that change a value raise the updated
 * flag, and SerializedSize recomputes its cached size only when that flag is set. WriteTo,
 * WriteDelimitedTo and the GetBytes methods size their output from that value before Write emits
 * the fields. ParseComponentInfo maps each wire tag to a setter and reads nested versions through
 * Version.VersionBuilder. Unlike every other field, index is written whether or not it was set. A
 * single static lock shared by all instances guards field changes and serialization.
 */
namespace ELRONEX.Messaging
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using VarintEncodingBase;


    #region ComponentInfo

    public class ComponentInfo : Message
    {
        public ComponentInfo() { }
        /// <summary>
        /// Static, so it serializes work across every ComponentInfo instance rather than per
        /// object. Re-entry from GetBytes into WriteTo, SerializedSize and Write is allowed because
        /// C# locks are re-entrant on the owning thread.
        /// </summary>
        private static readonly object ComponentInfoSyncLock = new object();

        /// <summary>
        /// Marks the cached size as stale. It is raised by a setter or Clear method that changes a
        /// field, and lowered only at the end of a recompute in SerializedSize.
        /// </summary>
        private bool updated;

        #region INDEX

        public const int INDEX_FIELD_NUMBER = 1;

        /// <summary>
        /// Null until set, and there is no Clear method for it. Write and SerializedSize ignore
        /// HasIndex and always emit field 1, writing 0 when it was never set.
        /// </summary>
        private int? m_index;

        public bool HasIndex
        {
            get { return m_index.HasValue; }
        }

        public int index
        {
            get { return m_index.GetValueOrDefault(); }

            set
            {

                // Equal values skip the lock and leave the cached size valid. The first
                // assignment, even of 0, marks the field present.
                if (!m_index.HasValue || m_index.Value != value)
                {
                    lock (ComponentInfoSyncLock)
                    {
                        m_index = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region modelName

        public const int MODELNAME_FIELD_NUMBER = 4;

        /// <summary>
        /// Plain string with no separate presence flag; presence is inferred from its content.
        /// </summary>
        private string m_modelName;

        public bool HasModelName
        {
            get
            {
                // Null and empty both count as absent, so an empty model name is never written and
                // is not present after a round trip.
                return !string.IsNullOrEmpty(m_modelName);
            }
        }

        public string modelName
        {
            get
            {
                // Turns null into "", so this getter never returns null even when the field holds
                // null.
                return !string.IsNullOrEmpty(m_modelName) ? m_modelName : "";
            }
            set
            {
                // String != compares contents, so reassigning equal text leaves the size cache
                // valid. Switching between null and "" does set updated, even though both count as
                // absent.
                if (m_modelName != value)
                {
                    lock (ComponentInfoSyncLock)
                    {
                        m_modelName = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region modelNumber

        /// <summary>
        /// modelNumber, serialNumber and targetID share one pattern: nullable uint storage, a Has
        /// check, a Clear method that always sets updated, and a setter that does so only on a real
        /// change.
        /// </summary>
        public const int MODELNUMBER_FIELD_NUMBER = 5;

        private uint? m_modelNumber;

        public bool HasModelNumber
        {
            get { return m_modelNumber.HasValue; }
        }

        public void ClearModelNumber()
        {
            lock (ComponentInfoSyncLock)
            {
                m_modelNumber = null;
                updated = true;
            }
        }

        public uint modelNumber
        {
            get { return m_modelNumber.GetValueOrDefault(); }

            set
            {

                if (!m_modelNumber.HasValue || m_modelNumber.Value != value)
                {
                    lock (ComponentInfoSyncLock)
                    {
                        m_modelNumber = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region SerialNumber

        public const int SERIALNUMBER_FIELD_NUMBER = 6;

        private uint? m_serialNumber;

        public bool HasSerialNumber
        {
            get { return m_serialNumber.HasValue; }
        }

        public void ClearSerialNumber()
        {
            lock (ComponentInfoSyncLock)
            {
                m_serialNumber = null;
                updated = true;
            }
        }

        public uint serialNumber
        {
            get { return m_serialNumber.GetValueOrDefault(); }

            set
            {

                if (!m_serialNumber.HasValue || m_serialNumber.Value != value)
                {
                    lock (ComponentInfoSyncLock)
                    {
                        m_serialNumber = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region targetID

        public const int TARGETID_FIELD_NUMBER = 7;

        private uint? m_targetID;

        public bool HasTargetID
        {
            get { return m_targetID.HasValue; }
        }

        public void ClearTargetID()
        {
            lock (ComponentInfoSyncLock)
            {
                m_targetID = null;
                updated = true;
            }
        }

        public uint targetID
        {
            get { return m_targetID.GetValueOrDefault(); }

            set
            {

                if (!m_targetID.HasValue || m_targetID.Value != value)
                {
                    lock (ComponentInfoSyncLock)
                    {
                        m_targetID = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region softwareVersion

        public const int SOFTWAREVERSION_FIELD_NUMBER = 8;

        /// <summary>
        /// There is no Clear method, and the same holds for the hardware and bootloader versions
        /// below. Assigning null removes the version, since the Has check is only a null test.
        /// </summary>
        private Version m_softwareVersion;

        public bool HasSoftwareVersion
        {
            get { return (m_softwareVersion != null); }
        }

        public Version softwareVersion
        {
            get { return m_softwareVersion; }
            set
            {
                if (m_softwareVersion != value)
                {
                    lock (ComponentInfoSyncLock)
                    {
                        m_softwareVersion = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region hardwareVersion

        public const int HARDWAREVERSION_FIELD_NUMBER = 9;

        private Version m_hardwareVersion;

        public bool HasHardwareVersion
        {
            get { return (m_hardwareVersion != null); }
        }

        public Version hardwareVersion
        {
            get { return m_hardwareVersion; }
            set
            {
                if (m_hardwareVersion != value)
                {
                    lock (ComponentInfoSyncLock)
                    {
                        m_hardwareVersion = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region BootloaderVersion

        public const int BOOTLOADERVERSION_FIELD_NUMBER = 10;

        private Version m_bootloaderVersion;

        public bool HasBootloaderVersion
        {
            get { return (m_bootloaderVersion != null); }
        }

        public Version bootloaderVersion
        {
            get { return m_bootloaderVersion; }
            set
            {
                if (m_bootloaderVersion != value)
                {
                    lock (ComponentInfoSyncLock)
                    {
                        m_bootloaderVersion = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Lets code that takes a MessageBuilder construct a ComponentInfo, in the same way
        /// Version.VersionBuilder is passed to readMessage during parsing.
        /// </summary>
        public sealed class ComponentInfoBuilder : MessageBuilder<ComponentInfo>
        {

            protected override ComponentInfo Parse(CodedInputStream input)
            {
                return ParseComponentInfo(input);

            }
        }

        #region Methods

        public override void WriteTo(Stream output)
        {
            lock (ComponentInfoSyncLock)
            {
                // The stream is created for exactly the SerializedSize result, so Write and
                // SerializedSize must cover the same fields under the same conditions.
                int _size = this.SerializedSize();
                var _output = CodedOutputStream.newInstance(output, _size);
                this.Write(_output);
                _output.flush();
            }
        }
        /// <summary>
        /// Write delimited data (variable length coded size, originates from newer Google library)
        /// </summary>
        /// <param name="output"></param>
        /// <param name="address"></param>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            // Frame is a varint length of address plus body, then the address as an unsigned
            // varint, then the body. Example: index 1 and model name "AB" give a body of 2 + 4 = 6
            // bytes; with address 5 the length is 6 + 1 = 7, which is one byte, so 8 bytes go out.
            lock (ComponentInfoSyncLock)
            {
                // get the non-overhead size
                int _overheadsize = this.SerializedSize() +
                    CodedOutputStream.computeUInt32SizeNoTag(address);
                // get the size + overhead
                int _size = _overheadsize;
                // get the size of the overall message
                _size += CodedOutputStream.computeInt32SizeNoTag(_overheadsize);
                var _output = CodedOutputStream.newInstance(output, _size);
                // write the message size
                _output.writeInt32NoTag(_overheadsize);
                // the message address is the next field
                _output.writeUInt32NoTag(address);
                // write the message
                this.Write(_output);
                // write the data
                _output.flush();
            }
        }

        /// <summary>
        /// Returns a byte array serialisation of the message's current values
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBytes()
        {
            lock (ComponentInfoSyncLock)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteTo(ms);
                    // copy the memory stream to a new byte array
                    ms.Seek(0, SeekOrigin.Begin);
                    // After WriteTo, the stream is rewound and read in full, giving an array as
                    // long as the output. With no unknown fields the smallest result is 2 bytes,
                    // because index is always written.
                    byte[] _b = new byte[ms.Length];
                    ms.Read(_b, 0, (int)ms.Length);
                    return _b;
                }
            }
        }

        /// <summary>
        /// Serializes the message with varying length encoding size, returns a delimited by message
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public override byte[] GetBytesDelimited(int address)
        {
            lock (ComponentInfoSyncLock)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The result starts with the length prefix and address, so ParseComponentInfo
                    // needs them skipped first; the offset and length overload can then take the
                    // remaining slice.
                    WriteDelimitedTo(ms, address);
                    // copy the memory stream to a new byte array
                    ms.Seek(0, SeekOrigin.Begin);
                    byte[] _b = new byte[ms.Length];
                    ms.Read(_b, 0, (int)ms.Length);
                    return _b;
                }
            }
        }

        /// <summary>
        /// Size of the known fields only, -1 until first computed. Unknown fields are added on
        /// every SerializedSize call.
        /// </summary>
        private int memoizedSerializedSize = -1;


        #endregion

        #region Serialization
        protected override void Write(CodedOutputStream output)
        {
            lock (ComponentInfoSyncLock)
            {
                // Uses literal field numbers that match the *_FIELD_NUMBER constants. Changing a
                // number means changing it here, in SerializedSize, and in the tag cases of
                // ParseComponentInfo.
                output.writeInt32(1, (int)this.index);
                if (this.HasModelName)
                {
                    output.writeString(4, this.modelName);
                }
                if (this.HasModelNumber)
                {
                    // The uint is cast to int for writeUInt32; ParseComponentInfo casts the
                    // readUInt32 result back to uint.
                    output.writeUInt32(5, (int)this.modelNumber);
                }
                if (this.HasSerialNumber)
                {
                    output.writeUInt32(6, (int)this.serialNumber);
                }
                if (this.HasTargetID)
                {
                    output.writeUInt32(7, (int)this.targetID);
                }
                if (this.HasSoftwareVersion)
                {
                    // Each Version is written as a nested, length-delimited message, with its own
                    // size encoded ahead of its bytes.
                    output.writeMessage(8, this.softwareVersion);
                }
                if (this.HasHardwareVersion)
                {
                    output.writeMessage(9, this.hardwareVersion);
                }
                if (this.HasBootloaderVersion)
                {
                    output.writeMessage(10, this.bootloaderVersion);
                }
                this.WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize()
        {
            int _unknownFieldsSize = this.UnknownFieldsSerializedSize;

            int _memoizedsize = memoizedSerializedSize;
            // This fast path reads the cache and the flag without the lock; only a recompute takes
            // it.
            if (_memoizedsize != -1 && !updated)
            {
                return _memoizedsize + _unknownFieldsSize;
            }
            lock (ComponentInfoSyncLock)
            {
                _memoizedsize = 0;
                // Always counted, mirroring the unconditional write of index. The two must stay in
                // step because WriteTo sizes its stream from this total.
                _memoizedsize += CodedOutputStream.computeInt32Size(1, (int)this.index);

                if (this.HasModelName)
                {
                    // Covers the tag, the length varint and the string bytes; "AB" costs 1 + 1 + 2
                    // = 4.
                    _memoizedsize += CodedOutputStream.computeStringSize(4, this.modelName);
                }
                if (this.HasModelNumber)
                {
                    _memoizedsize += CodedOutputStream.computeUInt32Size(5, (int)this.modelNumber);
                }
                if (this.HasSerialNumber)
                {
                    _memoizedsize += CodedOutputStream.computeUInt32Size(6, (int)this.serialNumber);
                }
                if (this.HasTargetID)
                {
                    _memoizedsize += CodedOutputStream.computeUInt32Size(7, (int)this.targetID);
                }
                if (this.HasSoftwareVersion)
                {
                    // Nested versions add a tag, a length prefix and the Version's own serialized
                    // size.
                    _memoizedsize += CodedOutputStream.computeMessageSize(8, this.softwareVersion);
                }
                if (this.HasHardwareVersion)
                {
                    _memoizedsize += CodedOutputStream.computeMessageSize(9, this.hardwareVersion);
                }
                if (this.HasBootloaderVersion)
                {
                    _memoizedsize += CodedOutputStream.computeMessageSize(10, this.bootloaderVersion);
                }
                memoizedSerializedSize = _memoizedsize;
                // Cleared together with the cache write under the lock, so the fast path sees a
                // consistent pair.
                updated = false;
            }
            return _memoizedsize + _unknownFieldsSize;
        }
        #endregion
        #region DeSerialisation
        public static ComponentInfo ParseComponentInfo(byte[] bytes)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes);
            return ParseComponentInfo(input); // here in case we need to do something
        }

        /// <summary>
        /// Offset and length pick a slice of the array, so a body that follows a delimited prefix
        /// can be parsed without copying.
        /// </summary>
        public static ComponentInfo ParseComponentInfo(byte[] bytes, int offset, int length)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
            return ParseComponentInfo(input); // here in case we need to do something
        }



        public static ComponentInfo ParseComponentInfo(Stream stream)
        {
            CodedInputStream input = CodedInputStream.newInstance(stream);
            return ParseComponentInfo(input); // here in case we need to do something
        }
        static ComponentInfo ParseComponentInfo(CodedInputStream input)
        {
            // Begins empty, so absent fields stay absent. An unset index still reads 0 and is
            // still written.
            ComponentInfo message = new ComponentInfo();
            // Each tag is (field number << 3) | wire type. So 8, 40, 48 and 56 are fields 1, 5, 6
            // and 7 as varints, while 34, 66, 74 and 82 are fields 4, 8, 9 and 10 as
            // length-delimited values. A tag of 0 ends the loop.
            for (int _tag = input.readTag(); _tag != 0; _tag = input.readTag())
            {
                int _field = _tag;
                switch (_field)
                {
                    case 8:
                        {
                            message.index = input.readInt32();
                            continue;
                        }
                    case 34:
                        {
                            // An empty string read here leaves HasModelName false; a repeated
                            // field keeps the last value.
                            message.modelName = input.readString();
                            continue;
                        }
                    case 40:
                        {
                            message.modelNumber = (uint)input.readUInt32();
                            continue;
                        }
                    case 48:
                        {
                            message.serialNumber = (uint)input.readUInt32();
                            continue;
                        }
                    case 56:
                        {
                            message.targetID = (uint)input.readUInt32();
                            continue;
                        }
                    case 66:
                        {
                            // A fresh VersionBuilder parses the nested bytes, and a repeated
                            // version field replaces the earlier one through the setter.
                            message.softwareVersion = input.readMessage<Version>(new Version.VersionBuilder());
                            continue;
                        }
                    case 74:
                        {
                            message.hardwareVersion = input.readMessage<Version>(new Version.VersionBuilder());
                            continue;
                        }
                    case 82:
                        {
                            message.bootloaderVersion = input.readMessage<Version>(new Version.VersionBuilder());
                            continue;
                        }
                }

                // Unmatched tags, including a known number arriving with an unexpected wire type,
                // are handed to ParseUnknownField.
                message.ParseUnknownField(_tag, input);
            }
            return message;
        }
        #endregion
    }


    #endregion

}
