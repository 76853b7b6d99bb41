/*
 * Represents a primary task as a two-field protobuf-style message: an identifier string and a
 * nullable PrimaryTaskTypes value. Setters and ClearIdentifierType change fields under a static
 * lock shared by all PrimaryTask instances and set updated, so SerializedSize recomputes its
 * cached size. Write emits each field only when it is present, followed by unknown fields, and
 * ParsePrimaryTask reverses this by reading tags until it gets 0. Personnel parses its field 9
 * through PrimaryTaskBuilder.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.PersonnelTag
{
    public class PrimaryTask : Message
    {
        /// <summary>
        /// Marks the cached size stale; only SerializedSize clears it, when it recomputes.
        /// </summary>
        private bool updated;
        /// <summary>
        /// readEnum results are cast without a range check, so numbers outside 0 to 20 still become
        /// PrimaryTaskTypes values.
        /// </summary>
        public enum PrimaryTaskTypes
        {
            TASK_NONE = 0,
            OPERATIONS_SECTION_CHIEF = 1,
            STAGING = 2,
            SUPPRESSION_1 = 3,
            SUPPRESSION_2 = 4,
            BACKUP_1 = 5,
            BACKUP_2 = 6,
            SEARCH_1 = 7,
            SEARCH_2 = 8,
            VENTILATION = 9,
            RAPID_INTERVENTION_CREW = 10,
            MEDICAL = 11,
            EXTRICATION = 12,
            EXPOSURE_A = 13,
            EXPOSURE_B = 14,
            EXPOSURE_C = 15,
            EXPOSURE_D = 16,
            MUTUAL_AID = 17,
            SALVAGE_AND_OVERHAUL = 18,
            REHAB = 19,
            TASK_UNDETERMINED = 20,
        }

        public const int IDENTIFIER_FIELD_NUMBER = 1;
        private string m_identifier;
        public bool HasIdentifier
        {
            // Unlike Personnel's identifier, this one is written only when non-empty, so an empty
            // identifier produces no bytes.
            get { return !String.IsNullOrEmpty(m_identifier); }
        }
        public String identifier
        {
            get { return string.IsNullOrEmpty(m_identifier) ? String.Empty : m_identifier; }
            set
            {
                if (m_identifier != value)
                {
                    lock (PrimaryTaskSyncLock)
                    {
                        m_identifier = value;
                        updated = true;
                    }
                }
            }
        }


        public const int IDENTIFIERTYPE_FIELD_NUMBER = 2;
        /// <summary>
        /// Nullable so that an explicit TASK_NONE is written while an unset value is not, even
        /// though both read back as TASK_NONE.
        /// </summary>
        private PrimaryTaskTypes? m_identifierType;
        public bool HasIdentifierType
        {
            get { return m_identifierType != null; }
        }

        public PrimaryTaskTypes identifierType
        {
            get { return m_identifierType ?? PrimaryTask.PrimaryTaskTypes.TASK_NONE; }
            set
            {
                // Nullable Equals is false while the field is unset, so the first assignment
                // always stores the value, TASK_NONE included.
                if (!m_identifierType.Equals(value))
                {
                    lock (PrimaryTaskSyncLock)
                    {
                        m_identifierType = value;
                        updated = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the field to absent, which drops field 2 from Write and SerializedSize; it marks
        /// the size stale even if the field was already unset.
        /// </summary>
        public void ClearIdentifierType()
        {
            lock (PrimaryTaskSyncLock)
            {
                m_identifierType = null;
                updated = true;
            }
        }

        #region implemented abstract members of Message

        /// <summary>
        /// Sizes first, refreshing the cache if needed, then writes through a coded stream and
        /// flushes its buffer into output.
        /// </summary>
        public override void WriteTo(Stream output)
        {
            lock (PrimaryTaskSyncLock)
            {
                var sz = SerializedSize();
                CodedOutputStream codedOut = CodedOutputStream.newInstance(output, sz);
                Write(codedOut);
                codedOut.flush();
            }
        }

        /// <summary>
        /// The prefix is a varint length covering the address and the body, followed by the
        /// address. For example, an empty task with no unknown fields and address 3 gives sz of 0
        /// plus 1, which is 1, and a preferredSz of 2.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (PrimaryTaskSyncLock)
            {
                var sz = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                var preferredSz = sz;
                preferredSz += CodedOutputStream.computeInt32SizeNoTag(sz);

                CodedOutputStream codedOut = CodedOutputStream.newInstance(output, preferredSz);
                codedOut.writeInt32NoTag(sz);
                codedOut.writeUInt32NoTag(address);
                Write(codedOut);
                codedOut.flush();
            }
        }

        /// <summary>
        /// Taking the lock again inside WriteTo is allowed because a C# lock is reentrant for the
        /// thread that holds it.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (PrimaryTaskSyncLock)
            {
                byte[] bytes;
                using (MemoryStream memStream = new MemoryStream())
                {
                    WriteTo(memStream);
                    memStream.Seek(0, SeekOrigin.Begin);
                    bytes = new byte[memStream.Length];
                    memStream.Read(bytes, 0, (int)memStream.Length);
                }
                return bytes;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (PrimaryTaskSyncLock)
            {
                byte[] bytes;
                using (MemoryStream memStream = new MemoryStream())
                {
                    WriteDelimitedTo(memStream, address);
                    memStream.Seek(0, SeekOrigin.Begin);
                    bytes = new byte[memStream.Length];
                    memStream.Read(bytes, 0, (int)memStream.Length);
                }
                return bytes;
            }
        }

        #endregion

        /// <summary>
        /// Known-field size only; -1 means it has not been computed yet.
        /// </summary>
        private int memoizedSerializedSize = -1;
        #region implemented abstract members of Message

        /// <summary>
        /// Must stay in step with SerializedSize; a field written here but not counted there would
        /// make the size passed to newInstance and the delimited length prefix disagree with the
        /// bytes written.
        /// </summary>
        protected override void Write (CodedOutputStream output)
        {
            lock (PrimaryTaskSyncLock)
            {
                if (HasIdentifier)
                {
                    output.writeString(IDENTIFIER_FIELD_NUMBER, identifier);
                }
                if (HasIdentifierType)
                {
                    output.writeEnum(IDENTIFIERTYPE_FIELD_NUMBER, (int)identifierType);
                }
                WriteUnknownFields(output);
            }
        }

        /// <summary>
        /// Reuses the cache unless nothing is cached or updated is set. For example, a 3-character
        /// ASCII identifier gives 1 tag, 1 length and 3 data bytes for field 1, and any set
        /// identifierType adds 1 tag and 1 value byte for field 2, so the known size is 7.
        /// </summary>
        protected override int SerializedSize ()
        {
            unchecked
            {
                int size = UnknownFieldsSerializedSize;
                if (memoizedSerializedSize != -1 && !updated)
                {
                    return memoizedSerializedSize + size;
                }

                lock (PrimaryTaskSyncLock)
                {
                    size = 0;
                    if (HasIdentifier)
                    {
                        size += CodedOutputStream.computeStringSize(IDENTIFIER_FIELD_NUMBER, identifier);
                    }
                    if (HasIdentifierType)
                    {
                        size += CodedOutputStream.computeEnumSize(IDENTIFIERTYPE_FIELD_NUMBER, (int)identifierType);
                    }
                    memoizedSerializedSize = size;
                    updated = false;
                }
                return memoizedSerializedSize + UnknownFieldsSerializedSize;
            }
        }

        #endregion

        #region MessageStreaming

        public static PrimaryTask ParsePrimaryTask(byte[] bytes)
        {
            return ParsePrimaryTask(CodedInputStream.newInstance(bytes));
        }
        public static PrimaryTask ParsePrimaryTask(byte[] bytes, int offset, int length)
        {
            return ParsePrimaryTask(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static PrimaryTask ParsePrimaryTask(Stream stream)
        {
            return ParsePrimaryTask(CodedInputStream.newInstance(stream));
        }

        private static readonly object PrimaryTaskSyncLock = new object();
        /// <summary>
        /// Assigns through the setters, so each field read sets updated. Tag 10 is field 1
        /// length-delimited (1 times 8 plus 2) and tag 16 is field 2 varint (2 times 8 plus 0); any
        /// other tag goes to ParseUnknownField.
        /// </summary>
        private static PrimaryTask ParsePrimaryTask(CodedInputStream input)
        {
            PrimaryTask result = new PrimaryTask();
            int tag;
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        {
                            result.ParseUnknownField(tag, input);
                            break;
                        }
                    case 10:
                        {
                            result.identifier = input.readString();
                            break;
                        }
                    case 16:
                        {
                            result.identifierType = (PrimaryTask.PrimaryTaskTypes)input.readEnum();
                            break;
                        }
                }
            }
            return result;
        }

        #endregion

        #region Nested type: PrimaryTaskBuilder

        /// <summary>
        /// Lets Personnel's parser read a nested PrimaryTask under field 9 through readMessage.
        /// </summary>
        public sealed class PrimaryTaskBuilder : MessageBuilder<PrimaryTask>
        {
            #region implemented abstract members of MessageBuilder

            protected override PrimaryTask Parse(CodedInputStream input)
            {
                return PrimaryTask.ParsePrimaryTask(input);
            }

            #endregion
        }

        #endregion
    }
}
