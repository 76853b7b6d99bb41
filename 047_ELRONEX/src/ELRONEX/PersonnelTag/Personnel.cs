/*
 * Holds one person's record as a tagged binary message built on the VarintEncodingBase coding
 * streams, with string, enum, numeric and nested-message fields, each with a field number, a
 * change-tracking setter and a Has check. Setters set the updated flag, which makes SerializedSize
 * recompute the cached body length. WriteTo and WriteDelimitedTo size their output from that
 * length before calling Write, and GetBytes and GetBytesDelimited go through them into a memory
 * stream. ParsePersonnel reads tags until a zero tag, sends known ones through the same setters
 * and keeps all others as unknown fields for Write to emit again.
 */
using System.IO;
using VarintEncodingBase;
namespace ELRONEX.PersonnelTag {
  public class Personnel : Message {
    public Personnel() { }
    /// <summary>
    /// Static, so one lock is shared by every Personnel instance; setters and serialization steps
    /// all take it, and because C# locks are reentrant, GetBytes calling WriteTo, which calls
    /// SerializedSize and Write, does not deadlock.
    /// </summary>
    private static readonly object PersonnelSyncLock = new object();

    /// <summary>
    /// Lets a coding stream read a Personnel nested inside another message by handing off to the
    /// private ParsePersonnel overload.
    /// </summary>
    public sealed class PersonnelBuilder : MessageBuilder<Personnel> {
      protected override Personnel Parse(CodedInputStream input) { return Personnel.ParsePersonnel(input); }
    }
    /// <summary>
    /// Sent as the enum's integer through writeEnum; RANK_NONE (0) is what rankType returns when no
    /// value was ever set.
    /// </summary>
    public enum RankTypes : int {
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
    /// An empty string counts as absent here, so setting a field to "" makes its Has check false;
    /// for middleName and teamIdentifier that means Write leaves the field out.
    /// </summary>
    public bool HasIdentifier { get { return !string.IsNullOrEmpty(m_identifier); } }
    public string identifier {
      // Never returns null: a null or empty backing value comes back as string.Empty, which is
      // what Write sends for the string fields it always writes.
      get { return string.IsNullOrEmpty(m_identifier)? string.Empty : m_identifier; }
      // Only a real change takes the lock and sets updated, so assigning the same string again
      // leaves the cached size valid.
      set { if (m_identifier != value) lock (PersonnelSyncLock) { m_identifier = value; updated = true; } }
    }

    public const int LASTNAME_FIELD_NUMBER = 2;
    private string m_lastName;
    public bool HasLastName { get { return !string.IsNullOrEmpty(m_lastName); } }
    public string lastName {
      get { return string.IsNullOrEmpty(m_lastName)? string.Empty : m_lastName; }
      set { if (m_lastName != value) lock (PersonnelSyncLock) { m_lastName = value; updated = true; } }
    }

    public const int MIDDLENAME_FIELD_NUMBER = 3;
    private string m_middleName;
    public bool HasMiddleName { get { return !string.IsNullOrEmpty(m_middleName); } }
    public string middleName {
      get { return string.IsNullOrEmpty(m_middleName)? string.Empty : m_middleName; }
      set { if (m_middleName != value) lock (PersonnelSyncLock) { m_middleName = value; updated = true; } }
    }

    public const int FIRSTNAME_FIELD_NUMBER = 4;
    private string m_firstName;
    public bool HasFirstName { get { return !string.IsNullOrEmpty(m_firstName); } }
    public string firstName {
      get { return string.IsNullOrEmpty(m_firstName)? string.Empty : m_firstName; }
      set { if (m_firstName != value) lock (PersonnelSyncLock) { m_firstName = value; updated = true; } }
    }

    public const int USERNAME_FIELD_NUMBER = 5;
    private string m_userName;
    public bool HasUserName { get { return !string.IsNullOrEmpty(m_userName); } }
    public string userName {
      get { return string.IsNullOrEmpty(m_userName)? string.Empty : m_userName; }
      set { if (m_userName != value) lock (PersonnelSyncLock) { m_userName = value; updated = true; } }
    }

    public const int RANK_FIELD_NUMBER = 6;
    private string m_rank;
    public bool HasRank { get { return !string.IsNullOrEmpty(m_rank); } }
    public string rank {
      get { return string.IsNullOrEmpty(m_rank)? string.Empty : m_rank; }
      set { if (m_rank != value) lock (PersonnelSyncLock) { m_rank = value; updated = true; } }
    }

    public const int RANKTYPE_FIELD_NUMBER = 7;
    /// <summary>
    /// Nullable so that never set is different from RANK_NONE; Write ignores that difference and
    /// always emits field 7, sending 0 when unset.
    /// </summary>
    private RankTypes? m_rankType;
    public bool HasRankType { get { return m_rankType != null; } }
    public RankTypes rankType {
      get { return m_rankType ?? RankTypes.RANK_NONE; }
      set { if (m_rankType != value) lock (PersonnelSyncLock) { m_rankType = value; updated = true; } }
    }

    public const int ASSIGNMENT_FIELD_NUMBER = 8;
    private ResourceAssignment m_assignment;
    public bool HasAssignment { get { return m_assignment != null; } }
    public ResourceAssignment assignment {
      get { return m_assignment; }
      set { if (m_assignment != value) lock (PersonnelSyncLock) { m_assignment = value; updated = true; } }
    }

    public const int PRIMARYTASK_FIELD_NUMBER = 9;
    private PrimaryTask m_primaryTask;
    public bool HasPrimaryTask { get { return m_primaryTask != null; } }
    public PrimaryTask primaryTask {
      get { return m_primaryTask; }
      set { if (m_primaryTask != value) lock (PersonnelSyncLock) { m_primaryTask = value; updated = true; } }
    }

    public const int FIREDEPARTMENT_FIELD_NUMBER = 10;
    private Department m_fireDepartment;
    public bool HasFireDepartment { get { return m_fireDepartment != null; } }
    public Department fireDepartment {
      get { return m_fireDepartment; }
      set { if (m_fireDepartment != value) lock (PersonnelSyncLock) { m_fireDepartment = value; updated = true; } }
    }

    public const int TEAMIDENTIFIER_FIELD_NUMBER = 11;
    private string m_teamIdentifier;
    public bool HasTeamIdentifier { get { return !string.IsNullOrEmpty(m_teamIdentifier); } }
    public string teamIdentifier {
      get { return string.IsNullOrEmpty(m_teamIdentifier)? string.Empty : m_teamIdentifier; }
      set { if (m_teamIdentifier != value) lock (PersonnelSyncLock) { m_teamIdentifier = value; updated = true; } }
    }

    public const int SUPPLEMENTALIDENTIFIERNUMERIC_FIELD_NUMBER = 12;
    private uint? m_supplementalIdentifierNumeric;
    public bool HasSupplementalIdentifierNumeric { get { return m_supplementalIdentifierNumeric != null; } }
    /// <summary>
    /// After clearing, HasSupplementalIdentifierNumeric is false, so field 12 is left out of both
    /// Write and SerializedSize, and the getter reports 0.
    /// </summary>
    public void ClearSupplementalIdentifierNumeric() { lock (PersonnelSyncLock) { m_supplementalIdentifierNumeric = null; updated = true; } }
    public uint supplementalIdentifierNumeric {
      get { return m_supplementalIdentifierNumeric ?? 0; }
      set { if (m_supplementalIdentifierNumeric != value) lock (PersonnelSyncLock) { m_supplementalIdentifierNumeric = value; updated = true; } }
    }

    /// <summary>
    /// The size computed first fixes the buffer handed to the coding stream, so Write must emit
    /// exactly the fields SerializedSize counted; flush pushes the buffered bytes to output.
    /// </summary>
    public override void WriteTo(Stream output) { lock (PersonnelSyncLock) {
      int size = SerializedSize();
      CodedOutputStream cos = CodedOutputStream.newInstance(output, size);
      Write(cos);
      cos.flush();
    } }

    /// <summary>
    /// Frames the message as a varint length, then a varint address, then the body; the length
    /// counts address plus body. Example: a 20-byte body with address 300 gives size 20 + 2 = 22,
    /// and the 1-byte prefix for 22 makes bufferSize 23.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address) { lock (PersonnelSyncLock) {
      int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
      int bufferSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
      CodedOutputStream cos = CodedOutputStream.newInstance(output, bufferSize);
      cos.writeInt32NoTag(size);
      cos.writeUInt32NoTag(address);
      Write(cos);
      cos.flush();
    } }

    /// <summary>
    /// Serializes into a temporary MemoryStream, rewinds it and copies all of its bytes into an
    /// array sized to the stream length.
    /// </summary>
    public override byte[] GetBytes() { lock (PersonnelSyncLock) {
      byte[] data;
      using (MemoryStream stream = new MemoryStream()) {
        this.WriteTo(stream);
        stream.Seek(0, SeekOrigin.Begin);
        data = new byte[stream.Length];
        stream.Read(data, 0, (int)stream.Length);
      }
      return data;
    } }

    public override byte[] GetBytesDelimited(int address) { lock (PersonnelSyncLock) {
      byte[] data;
      using (MemoryStream stream = new MemoryStream()) {
        this.WriteDelimitedTo(stream, address);
        stream.Seek(0, SeekOrigin.Begin);
        data = new byte[stream.Length];
        stream.Read(data, 0, (int)stream.Length);
      }
      return data;
    } }

    /// <summary>
    /// Fields 1, 2, 4, 5, 6 and 7 are written every time, empty strings and RANK_NONE included;
    /// fields 3 and 8 to 12 only when their Has check is true. Unknown fields kept from parsing go
    /// last.
    /// </summary>
    protected override void Write(CodedOutputStream output) { lock (PersonnelSyncLock) {
      output.writeString(1, identifier);
      output.writeString(2, lastName);
      if (HasMiddleName) {
        output.writeString(3, middleName);
      }
      output.writeString(4, firstName);
      output.writeString(5, userName);
      output.writeString(6, rank);
      output.writeEnum(7, (int)rankType);
      if (HasAssignment) {
        output.writeMessage(8, assignment);
      }
      if (HasPrimaryTask) {
        output.writeMessage(9, primaryTask);
      }
      if (HasFireDepartment) {
        output.writeMessage(FIREDEPARTMENT_FIELD_NUMBER, fireDepartment);
      }
      if (HasTeamIdentifier) {
        output.writeString(TEAMIDENTIFIER_FIELD_NUMBER, teamIdentifier);
      }
      if (HasSupplementalIdentifierNumeric) {
        output.writeUInt32(SUPPLEMENTALIDENTIFIERNUMERIC_FIELD_NUMBER, (int)supplementalIdentifierNumeric);
      }
      WriteUnknownFields(output);
    } }

    /// <summary>
    /// The cached length covers only known fields, and the unknown-field size is added fresh on
    /// each call. A cached value of -1 means not yet computed, and updated forces a recount; the
    /// quick path reads the cache before taking the lock.
    /// </summary>
    protected override int SerializedSize() { int serialized = UnknownFieldsSerializedSize; unchecked {
      int memoized = memoizedSerializedSize;
      if (memoized != -1 && !updated) return memoized + serialized;
      lock (PersonnelSyncLock) {
        memoized = 0;
        memoized += CodedOutputStream.computeStringSize(1, identifier);
        memoized += CodedOutputStream.computeStringSize(2, lastName);
        if (HasMiddleName) {
          memoized += CodedOutputStream.computeStringSize(3, middleName);
        }
        memoized += CodedOutputStream.computeStringSize(4, firstName);
        memoized += CodedOutputStream.computeStringSize(5, userName);
        memoized += CodedOutputStream.computeStringSize(6, rank);
        memoized += CodedOutputStream.computeEnumSize(7, (int)rankType);
        if (HasAssignment) {
          memoized += CodedOutputStream.computeMessageSize(8, assignment);
        }
        if (HasPrimaryTask) {
          memoized += CodedOutputStream.computeMessageSize(9, primaryTask);
        }
        if (HasFireDepartment) {
          memoized += CodedOutputStream.computeMessageSize(FIREDEPARTMENT_FIELD_NUMBER, fireDepartment);
        }
        if (HasTeamIdentifier) {
          memoized += CodedOutputStream.computeStringSize(TEAMIDENTIFIER_FIELD_NUMBER, teamIdentifier);
        }
        if (HasSupplementalIdentifierNumeric) {
          memoized += CodedOutputStream.computeUInt32Size(SUPPLEMENTALIDENTIFIERNUMERIC_FIELD_NUMBER, (int)supplementalIdentifierNumeric);
        }
        memoizedSerializedSize = memoized;
        updated = false;
      }
      return memoized + serialized;
    } }

    public static Personnel ParsePersonnel(byte[] bytes) { return ParsePersonnel(CodedInputStream.newInstance(bytes)); }
    public static Personnel ParsePersonnel(byte[] bytes, int offset, int length) { return ParsePersonnel(CodedInputStream.newInstance(bytes, offset, length)); }
    public static Personnel ParsePersonnel(Stream stream) { return ParsePersonnel(CodedInputStream.newInstance(stream)); }
    private static Personnel ParsePersonnel(CodedInputStream input) {
      Personnel v = new Personnel();
      while (true) {
        // A tag is the field number times 8 plus the wire type, 2 for strings and nested messages
        // and 0 for varints: field 1 as a string gives 10, field 7 as an enum gives 56, field 12
        // as a varint gives 96.
        int tag = input.readTag();
        switch (tag) {
          // readTag yields 0 at the end of input, which ends the record.
          case 0:
            return v;
          default:
            // Any tag not listed, including a known field number with another wire type, is kept
            // by ParseUnknownField and written back out by WriteUnknownFields.
            v.ParseUnknownField(tag, input);
            continue;
          case 10:
            // A field seen twice keeps the later value, since each case only assigns through the
            // setter.
            v.identifier = input.readString();
            continue;
          case 18:
            v.lastName = input.readString();
            continue;
          case 26:
            v.middleName = input.readString();
            continue;
          case 34:
            v.firstName = input.readString();
            continue;
          case 42:
            v.userName = input.readString();
            continue;
          case 50:
            v.rank = input.readString();
            continue;
          case 56:
            // The integer is cast without a range check, so an unlisted number is kept as an
            // undefined RankTypes value.
            v.rankType = (RankTypes)input.readEnum();
            continue;
          case 66:
            v.assignment = input.readMessage<ResourceAssignment>(new ResourceAssignment.ResourceAssignmentBuilder());
            continue;
          case 74:
            v.primaryTask = input.readMessage<PrimaryTask>(new PrimaryTask.PrimaryTaskBuilder());
            continue;
          case 82:
            v.fireDepartment = input.readMessage<Department>(new Department.DepartmentBuilder());
            continue;
          case TEAMIDENTIFIER_FIELD_NUMBER * 8 + 2:
            v.teamIdentifier = input.readString();
            continue;
          case SUPPLEMENTALIDENTIFIERNUMERIC_FIELD_NUMBER * 8 + 0:
            v.supplementalIdentifierNumeric = (uint)input.readUInt32();
            continue;
        }
      }
    }

    /// <summary>
    /// -1 marks the size as never computed; updated is set by every changing setter or clear and
    /// reset once SerializedSize recounts.
    /// </summary>
    private int memoizedSerializedSize = -1;
    private bool updated = false;
  }
}
