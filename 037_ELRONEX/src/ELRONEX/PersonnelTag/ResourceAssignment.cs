/*
 * Serializes and parses a resource-assignment record with four optional fields: an identifier
 * string, a ResourceAssignmentTypes value, a seat number string and a nested Department message.
 * Writers call SerializedSize first so the output stream is created with the right length, then
 * Write emits each present field in field-number order, followed by unknown fields collected
 * during parsing. The size is cached in memoizedSerializedSize and recomputed only after a setter
 * raises updated. Parsing reads tags until the input yields 0, assigns each recognized field
 * through its property and passes every other tag to ParseUnknownField. All instances share one
 * static lock object.
 */
using pb = global::VarintEncodingBase;
namespace ELRONEX.PersonnelTag {
  public class ResourceAssignment : pb::Message {
    public ResourceAssignment() { }

    public override void WriteTo(global::System.IO.Stream output) {
      // The size is computed before the stream is created because newInstance takes it as its
      // length argument, so Write must emit exactly the bytes SerializedSize counted, and both
      // must test the same Has flags.
      lock(ResourceAssignmentSyncLock) {
        int size = SerializedSize();
        pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
      lock(ResourceAssignmentSyncLock) {
        // The frame is a varint length, then the address as an unsigned varint, then the body, and
        // the length counts the address and body but not itself. For a 20-byte body and address
        // 300, the address takes 2 bytes, so size is 22, its 1-byte prefix makes total 23.
        int size = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
        int total = size;
        total += pb::CodedOutputStream.computeInt32SizeNoTag(size);
        pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, total);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override byte[] GetBytes() {
      byte[] bbuf;
      // This is the same static lock that WriteTo takes, and C# locks are reentrant, so the nested
      // lock in WriteTo does not block this thread.
      lock(ResourceAssignmentSyncLock) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
          this.WriteTo(ms);
          // The stream is rewound because WriteTo leaves its position at the end of the data, and
          // without this Read would copy nothing.
          ms.Seek(0, global::System.IO.SeekOrigin.Begin);
          bbuf = new byte[ms.Length];
          ms.Read(bbuf, 0, (int)ms.Length);
          return bbuf;
        }
      }
    }

    public override byte[] GetBytesDelimited(int address) {
      byte[] bbuf;
      lock(ResourceAssignmentSyncLock) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
          this.WriteDelimitedTo(ms, address);
          ms.Seek(0, global::System.IO.SeekOrigin.Begin);
          bbuf = new byte[ms.Length];
          ms.Read(bbuf, 0, (int)ms.Length);
          return bbuf;
        }
      }
    }
    /// <summary>
    /// There is one lock object for the whole class, so serializing or setting fields on any
    /// instance blocks the same operations on every other instance.
    /// </summary>
    private static readonly object ResourceAssignmentSyncLock = new object();
      
    override protected void Write(pb::CodedOutputStream output) {
      lock(ResourceAssignmentSyncLock) {
        // A field is written only when its Has flag is true, so an empty identifier or seat number
        // is left out entirely, while an identifierType explicitly set to RESOURCE_NONE is still
        // written.
        if (HasIdentifier) {
          output.writeString(1, identifier);
        }
        if (HasIdentifierType) {
          output.writeEnum(2, (int)identifierType);
        }
        if (HasSeatNumber) {
          output.writeString(3, seatNumber);
        }
        if (HasFireDepartment) {
          output.writeMessage(4, fireDepartment);
        }
        base.WriteUnknownFields(output);
      }
    }

    /// <summary>
    /// -1 marks a size that has never been computed, because 0 is a valid size for an instance with
    /// no fields set.
    /// </summary>
    private int memoizedSerializedSize = -1;
    override protected int SerializedSize() {
      // The unknown-field size is read from base on every call and never cached here, so only the
      // known fields' part is memoized.
      int size = base.UnknownFieldsSerializedSize;
      int memoized = memoizedSerializedSize;
      // The cached value is used only when it exists and no setter on this object has run since it
      // was computed.
      if (memoized != -1 && !updated){
        return size + memoized;
      }
      lock(ResourceAssignmentSyncLock) {
        memoized = 0;
        if (HasIdentifier) {
          memoized += pb::CodedOutputStream.computeStringSize(1, identifier);
        }
        if (HasIdentifierType) {
          memoized += pb::CodedOutputStream.computeEnumSize(2, (int)identifierType);
        }
        if (HasSeatNumber) {
          memoized += pb::CodedOutputStream.computeStringSize(3, seatNumber);
        }
        if (HasFireDepartment) {
          memoized += pb::CodedOutputStream.computeMessageSize(4, fireDepartment);
        }
        memoizedSerializedSize = memoized;
        updated = false;
      }
      return memoized + size;
    }

    public static ResourceAssignment ParseResourceAssignment(byte[] bytes) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes);
      return ParseResourceAssignment(input);
    }
    public static ResourceAssignment ParseResourceAssignment(byte[] bytes, int offset, int length) {
        pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes, offset, length);
        return ParseResourceAssignment(input);
    }
    public static ResourceAssignment ParseResourceAssignment(global::System.IO.Stream stream) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(stream);
      return ParseResourceAssignment(input);
    }

    /// <summary>
    /// Each tag is the field number shifted left three bits, ORed with the wire type: 10 is field 1
    /// length-delimited, 16 is field 2 as a varint, and 26 and 34 are fields 3 and 4
    /// length-delimited. A repeated tag overwrites the earlier value, so the last occurrence wins,
    /// and input with no tags yields an instance with nothing set.
    /// </summary>
    private static ResourceAssignment ParseResourceAssignment(pb::CodedInputStream input){
      ResourceAssignment resourceAssignment = new ResourceAssignment();
      int tag;
      while ((tag = input.readTag()) != 0) {
        switch (tag) {
          case 10: {
            resourceAssignment.identifier = input.readString();
            break;
          }
          case 16: {
            // The cast does not check the number against the enum, so an unlisted value is kept as
            // its raw number.
            resourceAssignment.identifierType = (global::ELRONEX.PersonnelTag.ResourceAssignment.ResourceAssignmentTypes) input.readEnum();
            break;
          }
          case 26: {
            resourceAssignment.seatNumber = input.readString();
            break;
          }
          case 34: {
            resourceAssignment.fireDepartment = input.readMessage<global::ELRONEX.PersonnelTag.Department>(new global::ELRONEX.PersonnelTag.Department.DepartmentBuilder());
            break;
          }
          default: {
            // Any other tag is passed here, including a known field number with an unexpected wire
            // type, such as field 1 sent as a varint (tag 8).
            resourceAssignment.ParseUnknownField( tag, input);
            break;
          }
        }
      }
      return resourceAssignment;
    }

#region Nested types
    /// <summary>
    /// This lets generic MessageBuilder code build a ResourceAssignment by routing to the private
    /// stream parser.
    /// </summary>
    public sealed class ResourceAssignmentBuilder : pb::MessageBuilder<ResourceAssignment>{
      override protected global::ELRONEX.PersonnelTag.ResourceAssignment Parse(pb::CodedInputStream input) {
        return ResourceAssignment.ParseResourceAssignment(input);
      }
    }

    /// <summary>
    /// These are the values field 2 carries on the wire, and RESOURCE_NONE (0) is also what
    /// identifierType returns when the field is unset.
    /// </summary>
    public enum ResourceAssignmentTypes {
      RESOURCE_NONE = 0,
      GROUND_FIRE_SUPPRESSION = 1,
      GROUND_FIRE_SUPPRESSION_OTHER = 2,
      ENGINE = 3,
      TRUCK_OR_AERIAL = 4,
      QUINT = 5,
      TANKER_AND_PUMPER_COMBINATION = 6,
      BRUSH_TRUCK = 7,
      ARFF = 8,
      HEAVY_GROUND_EQUIPMENT = 9,
      HEAVY_GROUND_EQUIPMENT_OTHER = 10,
      DOZER_OR_PLOW = 11,
      TRACTOR = 12,
      TANKER_OR_TENDER = 13,
      AIRCRAFT = 14,
      AIRCRAFT_OTHER = 15,
      AIRCRAFT_FIXED_WING_TANKER = 16,
      HELITANKER = 17,
      HELICOPTER = 18,
      MARINE_EQUIPMENT = 19,
      MARINE_EQUIPMENT_OTHER = 20,
      FIRE_BOAT_WITH_PUMP = 21,
      BOAT_NO_PUMP = 22,
      SUPPORT_EQUIPMENT = 23,
      SUPPORT_APPARATUS_OTHER = 24,
      BREATHING_APPARATUS_SUPPORT = 25,
      LIGHT_AND_AIR_UNIT = 26,
      MEDICAL_AND_RESCUE_UNIT = 27,
      MEDICAL_AND_RESCUE_UNIT_OTHER = 28,
      RESCUE_UNIT = 29,
      URBAN_SEARCH_AND_RESCUE_UNIT = 30,
      HIGH_ANGLE_RESCUE_UNIT = 31,
      BLS_UNIT = 32,
      ALS_UNIT = 33,
      OTHER = 34,
      MOBILE_COMMAND_POST = 35,
      CHIEF_OFFICER_CAR = 36,
      HAZMAT_UNIT = 37,
      TYPE_I_HAND_CREW = 38,
      TYPE_II_HAND_CREW = 39,
      PRIVATELY_OWNED_VEHICLE = 40,
      OTHER_APPARATUS_OR_RESOURCE = 41,
      RESOURCE_UNDETERMINED = 42,
    }
    #endregion
    public const int IDENTIFIER_FIELD_NUMBER = 1;
    /// <summary>
    /// Every setter and ClearIdentifierType set this flag, and SerializedSize clears it once it has
    /// recomputed the cached size.
    /// </summary>
    private bool updated = false;
    private string m_identifier = null;
    /// <summary>
    /// Null and empty strings both count as absent, so setting identifier to an empty string
    /// removes it from the output.
    /// </summary>
    public bool HasIdentifier {
      get { return !string.IsNullOrEmpty(m_identifier); }
    }
    public string identifier {
      get { return string.IsNullOrEmpty(m_identifier) ? string.Empty : m_identifier; }
      // The string != compares content, so assigning an equal string changes nothing and leaves
      // the cached size valid.
      set { if ((m_identifier!=value)) { lock (ResourceAssignmentSyncLock) { m_identifier = value; updated=true; } } }
    }
    public const int IDENTIFIERTYPE_FIELD_NUMBER = 2;
    private ResourceAssignment.ResourceAssignmentTypes? m_identifierType = null;
    public bool HasIdentifierType {
      get { return m_identifierType != null; }
    }
    public ResourceAssignment.ResourceAssignmentTypes identifierType {
      get { return m_identifierType ?? ResourceAssignment.ResourceAssignmentTypes.RESOURCE_NONE; }
      // Setting any value, RESOURCE_NONE included, makes HasIdentifierType true, and only
      // ClearIdentifierType makes the field absent again.
      set { if ((m_identifierType!=value) || (m_identifierType==null)) { lock (ResourceAssignmentSyncLock) { m_identifierType = value; updated=true; } } }
    }
    public void ClearIdentifierType() {
      lock (ResourceAssignmentSyncLock) { m_identifierType = null; updated=true; }
    }
    public const int SEATNUMBER_FIELD_NUMBER = 3;
    private string m_seatNumber = null;
    public bool HasSeatNumber {
      get { return !string.IsNullOrEmpty(m_seatNumber); }
    }
    public string seatNumber {
      get { return string.IsNullOrEmpty(m_seatNumber) ? string.Empty : m_seatNumber; }
      set { if ((m_seatNumber!=value)) { lock (ResourceAssignmentSyncLock) { m_seatNumber = value; updated=true; } } }
    }
    public const int FIREDEPARTMENT_FIELD_NUMBER = 4;
    private global::ELRONEX.PersonnelTag.Department m_fireDepartment = null;
    /// <summary>
    /// Presence depends only on the reference being non-null, so a Department with no fields set is
    /// still written as an empty nested message.
    /// </summary>
    public bool HasFireDepartment {
      get { return m_fireDepartment != null; }
    }
    public global::ELRONEX.PersonnelTag.Department fireDepartment {
      get { return m_fireDepartment; }
      set { if ((m_fireDepartment!=value)) { lock (ResourceAssignmentSyncLock) { m_fireDepartment = value; updated=true; } } }
    }
  }
}
