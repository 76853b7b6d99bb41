/*
 * Carries two optional enum fields, a resource kind and a change kind, and converts them to and
 * from a protobuf-style tagged varint form through the VarintEncodingBase coded streams. Presence
 * is tracked with nullable backing fields, so a field is written only when it was set or parsed,
 * and ClearResource and ClearChange return it to absent. Each mutation sets the updated flag so
 * SerializedSize recalculates the cached size that WriteTo and WriteDelimitedTo use to size their
 * buffers before Write emits the fields. The ParseUserDataState overloads funnel bytes, a slice or
 * a stream into one loop that fills a new instance, and a single static lock is shared across all
 * instances.
 */
using System.Net.Sockets;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX
{
    public class UserDataState : Message
    {
        #region Properties

        /// <summary>
        /// Shared by all instances and taken re-entrantly: GetBytes holds it while calling WriteTo,
        /// which in turn calls SerializedSize and Write, and both lock it again.
        /// </summary>
        private static readonly object UserDataStateSyncLock = new object();
        public const int RESOURCE_FIELD_NUMBER = 1;
        private bool updated = false;
        /// <summary>
        /// Null means absent. HasResource, Write and SerializedSize decide presence from this null
        /// check, not from the enum value.
        /// </summary>
        private RESOURCE? m_resource;
        public bool HasResource
        {
            get
            {
                return m_resource != null;
            }
        }
        public RESOURCE resource
        {
            get
            {
                // An absent resource reads as USER_DATA_LOGS, so only HasResource tells a missing
                // field apart from one explicitly set to that value.
                return m_resource ?? RESOURCE.USER_DATA_LOGS;
            }
            set
            {
                // The null check comes first, so the first assignment always marks the field
                // present and flags a size recompute, even when the value equals the getter's
                // default.
                if (m_resource == null || (RESOURCE)m_resource != value)
                {
                    lock (UserDataStateSyncLock)
                    {
                        m_resource = value;
                        updated = true;
                    }
                }
            }
        }

        /// <summary>
        /// Marks updated so that the next SerializedSize call drops this field's bytes from the
        /// cached size instead of returning the stale total.
        /// </summary>
        public void ClearResource()
        {
            lock (UserDataStateSyncLock)
            {
                m_resource = null;
                updated = true;
            }
        }
        public const int CHANGE_FIELD_NUMBER = 2;
        private CHANGE? m_change;
        public bool HasChange
        {
            get
            {
                return m_change != null;
            }
        }
        public CHANGE change
        {
            get
            {
                // NONE is also the numeric value 0. An explicitly set NONE keeps HasChange true
                // and is still written, unlike an absent change, which is omitted.
                return m_change ?? CHANGE.NONE;
            }
            set
            {
                if (m_change == null || (CHANGE)m_change != value)
                {
                    lock (UserDataStateSyncLock)
                    {
                        m_change = value;
                        updated = true;
                    }
                }
            }
        }

        public void ClearChange()
        {
            lock (UserDataStateSyncLock)
            {
                m_change = null;
                updated = true;
            }
        }
        #endregion

        #region Methods

        public override void WriteTo(Stream output)
        {
            lock (UserDataStateSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        /// <summary>
        /// Writes a varint length, then the address as a varint, then the body; the length covers
        /// the address and the body only. For a 4-byte body and address 200, the address takes two
        /// varint bytes, so the length is 6 and the buffer is 7 bytes.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (UserDataStateSyncLock)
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
        public override byte[] GetBytes()
        {
            lock (UserDataStateSyncLock)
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
            lock (UserDataStateSyncLock)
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
        /// Each enum goes out as its integer under its field number. For resource USER_DATA_CONFIG
        /// and change RESET, this is tag 8, value 3, tag 16, value 1: four bytes in total.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (UserDataStateSyncLock)
            {
                if (this.HasResource)
                {
                    output.writeEnum(1, (int)this.resource);
                }
                if (this.HasChange)
                {
                    output.writeEnum(2, (int)this.change);
                }
                WriteUnknownFields(output);
            }
        }

        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Only the known fields are memoized; the unknown-field size is added fresh on each call.
        /// The unlocked check lets an unchanged instance skip the lock entirely.
        /// </summary>
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = this.UnknownFieldsSerializedSize;
            int size = this.memoizedSerializedSize;
            if ((size != -1) && (updated == false))
                return (size + unknownFieldsSerializedSize);

            lock (UserDataStateSyncLock)
            {
                size = 0;
                if (this.HasResource)
                {
                    size += CodedOutputStream.computeEnumSize(1, (int)this.resource);
                }
                if (this.HasChange)
                {
                    size += CodedOutputStream.computeEnumSize(2, (int)this.change);
                }
                memoizedSerializedSize = size;
                updated = false;
            }
            return (size + unknownFieldsSerializedSize);
        }

        #endregion

        #region Static Methods

        public static UserDataState ParseUserDataState(byte[] bytes)
        {
            return ParseUserDataState(CodedInputStream.newInstance(bytes));
        }
        public static UserDataState ParseUserDataState(byte[] bytes, int offset, int length)
        {
            return ParseUserDataState(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static UserDataState ParseUserDataState(Stream stream)
        {
            return ParseUserDataState(CodedInputStream.newInstance(stream));
        }
        /// <summary>
        /// Tag 8 is field 1 and tag 16 is field 2, both with varint wire type (field number times 8
        /// plus wire type 0). The integer from readEnum is cast straight to the enum, so a number
        /// not among the listed members is stored as that number. A later occurrence of a field
        /// replaces the earlier one, and other tags are kept as unknown fields.
        /// </summary>
        private static UserDataState ParseUserDataState(CodedInputStream input)
        {
            UserDataState thiss = new UserDataState();
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    default:
                        {
                            thiss.ParseUnknownField(tag, input);
                            continue;
                        }
                    case 8:
                        {
                            thiss.resource = (RESOURCE)input.readEnum();
                            continue;
                        }
                    case 16:
                        {
                            thiss.change = (CHANGE)input.readEnum();
                            continue;
                        }
                }
            }
            return thiss;
        }
        #endregion

        /// <summary>
        /// Numbering starts at 1, so 0 matches no member; the resource getter falls back to
        /// USER_DATA_LOGS instead.
        /// </summary>
        public enum RESOURCE
        {
            USER_DATA_LOGS = 1,
            USER_DATA_TAGS = 2,
            USER_DATA_CONFIG = 3,
            USER_DATA_USAGE_STATS = 4,
            USER_DATA_OVERHAUL = 5,
            USER_DATA_BLUETOOTH_BONDING = 6,
        }

        public enum CHANGE
        {
            NONE = 0,
            RESET = 1,
        }


        #region Lifecycle

        /// <summary>
        /// Nested inside UserDataState, so Parse can call the private CodedInputStream overload of
        /// ParseUserDataState.
        /// </summary>
        public sealed class UserDataStateBuilder : MessageBuilder<UserDataState>
        {
            #region Builder overrides

            protected override UserDataState Parse(CodedInputStream input)
            {
                return UserDataState.ParseUserDataState(input);
            }

            #endregion
        }

        #endregion
    }
}
