/*
 * Represents a personnel record as a protobuf-style tagged message with twelve numbered fields,
 * and converts it to and from bytes through the VarintEncodingBase coded streams. Every setter
 * changes its backing field under one static lock and sets updated, which tells SerializedSize
 * that its cached total is stale. WriteTo and WriteDelimitedTo size the message first, then call
 * Write to emit the fields in field-number order, followed by the unknown fields held by the
 * Message base. ParsePersonnel reads tags until the input yields tag 0 and routes each one to a
 * setter. PersonnelBuilder exposes that parser through a MessageBuilder<Personnel>.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.PersonnelTag
{
    public class Personnel : Message
    {
        /// <summary>
        /// Set by every setter and by ClearSupplementalIdentifierNumeric, and reset only by
        /// SerializedSize after it recomputes; while it is false and a size is cached, the cached
        /// size is reused.
        /// </summary>
        private bool updated;
        /// <summary>
        /// Values are carried as plain integers under field 7, and readEnum results are cast
        /// without a range check, so a number outside 0 to 13 still becomes a RankTypes value.
        /// </summary>
        public enum RankTypes
        {
            RANK_NONE = 0,
            CHIEF = 1,
            ASSISTANT_CHIEF = 2,
            DEPUTY_CHIEF = 3,
            DIVISION_CHIEF = 4,
            BATTALION_CHIEF = 5,
            DISTRICT_CHIEF = 6,
            CAPTAIN = 7,
            LIEUTENANT = 8,
            ENGINEER = 9,
            TECHNICIAN = 10,
            SERGEANT = 11,
            FIREFIGHTER = 12,
            RANK_UNDETERMINED = 13,
        }

        public const int IDENTIFIER_FIELD_NUMBER = 1;
        private string m_identifier;
        /// <summary>
        /// Write does not consult this and always emits field 1, as an empty string when unset.
        /// </summary>
        public bool HasIdentifier
        {
            get { return !String.IsNullOrEmpty(m_identifier); }
        }
        public String identifier
        {
            // The getter never returns null, so Write and computeStringSize receive String.Empty
            // for an unset field.
            get { return string.IsNullOrEmpty(m_identifier) ? String.Empty : m_identifier; }
            set
            {
                // Equal values skip the lock and leave updated untouched, so reassigning the same
                // text keeps the cached size; the comparison itself runs outside the lock.
                if (m_identifier != value)
                {
                    lock (PersonnelSyncLock)
                    {
                        m_identifier = value;
                        updated = true;
                    }
                }
            }
        }

        public const int LASTNAME_FIELD_NUMBER = 2;
        private string m_lastName;
        public bool HasLastName
        {
            get { return !String.IsNullOrEmpty(m_lastName); }
        }
        public String lastName
        {
            get { return string.IsNullOrEmpty(m_lastName) ? String.Empty : m_lastName; }
            set
            {
                if (m_lastName != value)
                {
                    lock (PersonnelSyncLock)
                    {
                        m_lastName = value;
                        updated = true;
                    }
                }
            }
        }

        public const int MIDDLENAME_FIELD_NUMBER = 3;
        private string m_middleName;
        /// <summary>
        /// Field 3 is written and sized only when this is true, so an empty middle name produces no
        /// bytes, unlike fields 1, 2, 4, 5 and 6, which are always written.
        /// </summary>
        public bool HasMiddleName
        {
            get { return !String.IsNullOrEmpty(m_middleName); }
        }
        public String middleName
        {
            get { return string.IsNullOrEmpty(m_middleName) ? String.Empty : m_middleName; }
            set
            {
                if (m_middleName != value)
                {
                    lock (PersonnelSyncLock)
                    {
                        m_middleName = value;
                        updated = true;
                    }
                }
            }
        }

        public const int FIRSTNAME_FIELD_NUMBER = 4;
        private string m_firstName;
        public bool HasFirstName
        {
            get { return !String.IsNullOrEmpty(m_firstName); }
        }
        public String firstName
        {
            get { return string.IsNullOrEmpty(m_firstName) ? String.Empty : m_firstName; }
            set
            {
                if (m_firstName != value)
                {
                    lock (PersonnelSyncLock)
                    {
                        m_firstName = value;
                        updated = true;
                    }
                }
            }
        }


        public const int USERNAME_FIELD_NUMBER = 5;
        private string m_userName;
        public bool HasUserName
        {
            get { return !String.IsNullOrEmpty(m_userName); }
        }
        public String userName
        {
            get { return string.IsNullOrEmpty(m_userName) ? String.Empty : m_userName; }
            set
            {
                if (m_userName != value)
                {
                    lock (PersonnelSyncLock)
                    {
                        m_userName = value;
                        updated = true;
                    }
                }
            }
        }


        public const int RANK_FIELD_NUMBER = 6;
        private string m_rank;
        public bool HasRank
        {
            get { return !String.IsNullOrEmpty(m_rank); }
        }
        public String rank
        {
            get { return string.IsNullOrEmpty(m_rank) ? String.Empty : m_rank; }
            set
            {
                if (m_rank != value)
                {
                    lock (PersonnelSyncLock)
                    {
                        m_rank = value;
                        updated = true;
                    }
                }
            }
        }


        public const int RANKTYPE_FIELD_NUMBER = 7;
        /// <summary>
        /// Nullable so that an explicitly set RANK_NONE can be told apart from no value, even
        /// though both read back as RANK_NONE.
        /// </summary>
        private RankTypes? m_rankType;
        public bool HasRankType
        {
            get { return m_rankType != null; }
        }

        public RankTypes rankType
        {
            get { return m_rankType ?? Personnel.RankTypes.RANK_NONE; }
            set
            {
                // Nullable Equals returns false while the field is unset, so assigning RANK_NONE
                // to an unset field still stores it and makes HasRankType true.
                if (!m_rankType.Equals(value))
                {
                    lock (PersonnelSyncLock)
                    {
                        m_rankType = value;
                        updated = true;
                    }
                }
            }
        }


        public const int ASSIGNMENT_FIELD_NUMBER = 8;
        private ResourceAssignment m_assignment;
        public bool HasAssignment
        {
            // Presence for nested messages is plain non-null; the getter returns null when unset
            // rather than an empty default.
            get { return !ReferenceEquals(m_assignment, null); }
        }
        public ResourceAssignment assignment
        {
            get
            {
                return m_assignment;
            }
            set
            {
                // Compares references only, so assigning the same instance again leaves updated
                // unchanged.
                if (!ReferenceEquals(m_assignment, value))
                {
                    lock (PersonnelSyncLock)
                    {
                        m_assignment = value;
                        updated = true;
                    }
                }
            }
        }

        public const int PRIMARYTASK_FIELD_NUMBER = 9;
        private PrimaryTask m_primaryTask;
        public bool HasPrimaryTask
        {
            get { return !ReferenceEquals(m_primaryTask, null); }
        }
        public PrimaryTask primaryTask
        {
            get
            {
                return m_primaryTask;
            }
            set
            {
                if (!ReferenceEquals(m_primaryTask, value))
                {
                    lock (PersonnelSyncLock)
                    {
                        m_primaryTask = value;
                        updated = true;
                    }
                }
            }
        }


        public const int FIREDEPARTMENT_FIELD_NUMBER = 10;
        private Department m_fireDepartment;
        public bool HasFireDepartment
        {
            get { return !ReferenceEquals(m_fireDepartment, null); }
        }
        public Department fireDepartment
        {
            get
            {
                return m_fireDepartment;
            }
            set
            {
                if (!ReferenceEquals(m_fireDepartment, value))
                {
                    lock (PersonnelSyncLock)
                    {
                        m_fireDepartment = value;
                        updated = true;
                    }
                }
            }
        }


        public const int TEAMIDENTIFIER_FIELD_NUMBER = 11;
        private string m_teamIdentifier;
        public bool HasTeamIdentifier
        {
            get { return !String.IsNullOrEmpty(m_teamIdentifier); }
        }
        public String teamIdentifier
        {
            get { return string.IsNullOrEmpty(m_teamIdentifier) ? String.Empty : m_teamIdentifier; }
            set
            {
                if (m_teamIdentifier != value)
                {
                    lock (PersonnelSyncLock)
                    {
                        m_teamIdentifier = value;
                        updated = true;
                    }
                }
            }
        }


        public const int SUPPLEMENTALIDENTIFIERNUMERIC_FIELD_NUMBER = 12;
        private uint? m_supplementalIdentifierNumeric;
        public bool HasSupplementalIdentifierNumeric
        {
            get { return m_supplementalIdentifierNumeric != null; }
        }
        /// <summary>
        /// This is the only way to make HasSupplementalIdentifierNumeric false again, since the
        /// setter cannot store null; it marks the size stale even if the field was already null.
        /// </summary>
        public void ClearSupplementalIdentifierNumeric()
        {
            lock (PersonnelSyncLock)
            {
                m_supplementalIdentifierNumeric = null;
                updated = true;
            }
        }

        public uint supplementalIdentifierNumeric
        {
            // Unset reads as 0 but is not written, while an explicit 0 is written, because
            // presence comes from the nullable and not from the value.
            get { return m_supplementalIdentifierNumeric ?? default(uint); }
            set
            {
                if (!m_supplementalIdentifierNumeric.Equals(value))
                {
                    lock (PersonnelSyncLock)
                    {
                        m_supplementalIdentifierNumeric = value;
                        updated = true;
                    }
                }
            }
        }

        #region implemented abstract members of Message

        /// <summary>
        /// Computes the size first, refreshing the cache if it is stale, and passes it to
        /// newInstance; flush pushes any bytes still buffered by the coded stream into output.
        /// </summary>
        public override void WriteTo(Stream output)
        {
            lock (PersonnelSyncLock)
            {
                var sz = SerializedSize();
                CodedOutputStream codedOut = CodedOutputStream.newInstance(output, sz);
                Write(codedOut);
                codedOut.flush();
            }
        }

        /// <summary>
        /// Frames the message as a varint length, then the address as a varint, then the fields;
        /// the length counts the address and the body but not itself. For example, a 120-byte body
        /// and address 5 give sz 121, whose one-byte prefix makes preferredSz 122, while a 127-byte
        /// body with a one-byte address gives sz 128, which needs a two-byte prefix, so 130.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (PersonnelSyncLock)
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
        /// Serializes into a MemoryStream, rewinds it and copies the whole stream out. Taking the
        /// lock again inside WriteTo is allowed because a C# lock is reentrant for the thread that
        /// holds it.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (PersonnelSyncLock)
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

        /// <summary>
        /// Same as GetBytes, but the bytes carry the length and address prefix produced by
        /// WriteDelimitedTo.
        /// </summary>
        public override byte[] GetBytesDelimited(int address)
        {
            lock (PersonnelSyncLock)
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
        /// Size of the known fields only, without unknown fields; -1 means it has never been
        /// computed.
        /// </summary>
        private int memoizedSerializedSize = -1;
        #region implemented abstract members of Message

        /// <summary>
        /// Emits fields in ascending field-number order. Fields 1, 2, 4, 5, 6 and 7 are always
        /// written, even when empty or RANK_NONE, while 3 and 8 through 12 appear only when
        /// present. Any change here must be mirrored in SerializedSize, because the stream and the
        /// delimited prefix are sized from it.
        /// </summary>
        protected override void Write (CodedOutputStream output)
        {
            lock (PersonnelSyncLock)
            {
                output.writeString(IDENTIFIER_FIELD_NUMBER, identifier);
                output.writeString(LASTNAME_FIELD_NUMBER, lastName);
                if (HasMiddleName)
                {
                    output.writeString(MIDDLENAME_FIELD_NUMBER, middleName);
                }
                output.writeString(FIRSTNAME_FIELD_NUMBER, firstName);
                output.writeString(USERNAME_FIELD_NUMBER, userName);
                output.writeString(RANK_FIELD_NUMBER, rank);
                output.writeEnum(RANKTYPE_FIELD_NUMBER, (int)rankType);
                if (HasAssignment)
                {
                    output.writeMessage(ASSIGNMENT_FIELD_NUMBER, assignment);
                }
                if (HasPrimaryTask)
                {
                    output.writeMessage(PRIMARYTASK_FIELD_NUMBER, primaryTask);
                }
                if (HasFireDepartment)
                {
                    output.writeMessage(FIREDEPARTMENT_FIELD_NUMBER, fireDepartment);
                }
                if (HasTeamIdentifier)
                {
                    output.writeString(TEAMIDENTIFIER_FIELD_NUMBER, teamIdentifier);
                }
                if (HasSupplementalIdentifierNumeric)
                {
                    output.writeUInt32(SUPPLEMENTALIDENTIFIERNUMERIC_FIELD_NUMBER, (int)supplementalIdentifierNumeric);
                }
                // Appends the unknown fields held by the Message base after all known fields.
                WriteUnknownFields(output);
            }
        }

        /// <summary>
        /// Adds the unknown-field size to a cached known-field size. The cache is rebuilt when
        /// nothing is cached yet or a setter has set updated since the last computation. The
        /// arithmetic is unchecked, so an overflowing total wraps instead of throwing.
        /// </summary>
        protected override int SerializedSize ()
        {
            unchecked
            {
                int size = UnknownFieldsSerializedSize;
                // This fast path reads the cache and the flag without taking the lock.
                if (memoizedSerializedSize != -1 && !updated)
                {
                    return memoizedSerializedSize + size;
                }

                lock (PersonnelSyncLock)
                {
                    // Starts again from 0 because the unknown-field size is added separately at
                    // the return.
                    size = 0;
                    size += CodedOutputStream.computeStringSize(IDENTIFIER_FIELD_NUMBER, identifier);
                    size += CodedOutputStream.computeStringSize(LASTNAME_FIELD_NUMBER, lastName);
                    if (HasMiddleName)
                    {
                        size += CodedOutputStream.computeStringSize(MIDDLENAME_FIELD_NUMBER, middleName);
                    }
                    size += CodedOutputStream.computeStringSize(FIRSTNAME_FIELD_NUMBER, firstName);
                    size += CodedOutputStream.computeStringSize(USERNAME_FIELD_NUMBER, userName);
                    size += CodedOutputStream.computeStringSize(RANK_FIELD_NUMBER, rank);
                    size += CodedOutputStream.computeEnumSize(RANKTYPE_FIELD_NUMBER, (int)rankType);
                    if (HasAssignment)
                    {
                        size += CodedOutputStream.computeMessageSize(ASSIGNMENT_FIELD_NUMBER, assignment);
                    }
                    if (HasPrimaryTask)
                    {
                        size += CodedOutputStream.computeMessageSize(PRIMARYTASK_FIELD_NUMBER, primaryTask);
                    }
                    if (HasFireDepartment)
                    {
                        size += CodedOutputStream.computeMessageSize(FIREDEPARTMENT_FIELD_NUMBER, fireDepartment);
                    }
                    if (HasTeamIdentifier)
                    {
                        size += CodedOutputStream.computeStringSize(TEAMIDENTIFIER_FIELD_NUMBER, teamIdentifier);
                    }
                    if (HasSupplementalIdentifierNumeric)
                    {
                        size += CodedOutputStream.computeUInt32Size(SUPPLEMENTALIDENTIFIERNUMERIC_FIELD_NUMBER, (int)supplementalIdentifierNumeric);
                    }
                    // Storing the result and clearing updated under the same lock the setters use
                    // keeps a setter from running between the two steps.
                    memoizedSerializedSize = size;
                    updated = false;
                }
                return memoizedSerializedSize + UnknownFieldsSerializedSize;
            }
        }

        #endregion

        #region MessageStreaming

        /// <summary>
        /// The public entry points wrap the input in a CodedInputStream and share one parser; the
        /// offset and length overload reads only that slice of the array.
        /// </summary>
        public static Personnel ParsePersonnel(byte[] bytes)
        {
            return ParsePersonnel(CodedInputStream.newInstance(bytes));
        }
        public static Personnel ParsePersonnel(byte[] bytes, int offset, int length)
        {
            return ParsePersonnel(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static Personnel ParsePersonnel(Stream stream)
        {
            return ParsePersonnel(CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Static, so one lock serializes setters, writes and size computations across every
        /// Personnel instance.
        /// </summary>
        private static readonly object PersonnelSyncLock = new object();
        /// <summary>
        /// Builds a fresh Personnel by assigning through the public setters, so each field read
        /// sets updated and takes the static lock. Reading stops when readTag returns 0, and a tag
        /// seen twice leaves the later value.
        /// </summary>
        private static Personnel ParsePersonnel(CodedInputStream input)
        {
            Personnel result = new Personnel();
            int tag;
            while ((tag = input.readTag()) != 0)
            {
                // Each case is the field number times 8 plus the wire type: 10 is field 1 with
                // length-delimited type 2, 56 is field 7 with varint type 0, and 96 is field 12
                // with varint type 0. A known field arriving with a different wire type matches no
                // case and falls to default.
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
                    case 18:
                        {
                            result.lastName = input.readString();
                            break;
                        }
                    case 26:
                        {
                            result.middleName = input.readString();
                            break;
                        }
                    case 34:
                        {
                            result.firstName = input.readString();
                            break;
                        }
                    case 42:
                        {
                            result.userName = input.readString();
                            break;
                        }
                    case 50:
                        {
                            result.rank = input.readString();
                            break;
                        }
                    case 56:
                        {
                            result.rankType = (Personnel.RankTypes)input.readEnum();
                            break;
                        }
                    case 66:
                        {
                            result.assignment = input.readMessage<ResourceAssignment>(new ResourceAssignment.ResourceAssignmentBuilder());
                            break;
                        }
                    case 74:
                        {
                            // PrimaryTaskBuilder.Parse delegates to PrimaryTask.ParsePrimaryTask
                            // in this namespace.
                            result.primaryTask = input.readMessage<PrimaryTask>(new PrimaryTask.PrimaryTaskBuilder());
                            break;
                        }
                    case 82:
                        {
                            result.fireDepartment = input.readMessage<Department>(new Department.DepartmentBuilder());
                            break;
                        }
                    case 90:
                        {
                            result.teamIdentifier = input.readString();
                            break;
                        }
                    case 96:
                        {
                            result.supplementalIdentifierNumeric = (uint)input.readUInt32();
                            break;
                        }
                }
            }
            return result;
        }

        #endregion

        #region Nested type: PersonnelBuilder

        /// <summary>
        /// Lets readers that take a MessageBuilder&lt;Personnel&gt; parse a nested Personnel with
        /// the same parser as the public entry points.
        /// </summary>
        public sealed class PersonnelBuilder : MessageBuilder<Personnel>
        {
            #region implemented abstract members of MessageBuilder

            protected override Personnel Parse(CodedInputStream input)
            {
                return Personnel.ParsePersonnel(input);
            }

            #endregion
        }

        #endregion
    }
}
