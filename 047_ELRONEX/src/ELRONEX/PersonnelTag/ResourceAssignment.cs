/*
 * Holds one resource assignment record (an identifier string, a type from ResourceAssignmentTypes,
 * a seat number string and a nested Department) and turns it to and from a tag-prefixed varint
 * byte encoding. Setters mark the object as changed, and SerializedSize recomputes and caches the
 * byte count only after such a change. WriteTo, WriteDelimitedTo and the two GetBytes methods all
 * get that size first and then call Write. Parsing runs the other way: it reads tags until a zero
 * tag, routes each known tag to a setter and hands unmatched ones to ParseUnknownField. One static
 * lock guards every instance.
 */
namespace ELRONEX.PersonnelTag {
  using System.IO;
  using VarintEncodingBase;
  
  public class ResourceAssignment : VarintEncodingBase.Message {
    /// <summary>
    /// Static, so every ResourceAssignment instance shares this one lock rather than each object
    /// having its own. The nested locking by GetBytes, WriteTo, SerializedSize and Write on one
    /// thread works because C# lock is reentrant.
    /// </summary>
    private static readonly object ResourceAssignmentSyncLock = new object();
    /// <summary>
    /// Every setter and clear sets this to true, and SerializedSize resets it to false; while it is
    /// false, the cached size is reused.
    /// </summary>
    private bool updated;
    
    /// <summary>
    /// Lets a generic reader such as readMessage build a ResourceAssignment nested in another
    /// message, the same way Department.DepartmentBuilder is passed when fireDepartment is parsed
    /// below. Parse only forwards to the private stream parser.
    /// </summary>
    public sealed class ResourceAssignmentBuilder : VarintEncodingBase.MessageBuilder<ResourceAssignment> {
      protected override ResourceAssignment Parse(VarintEncodingBase.CodedInputStream input) {
        return ParseResourceAssignment(input);
      }
    }

      #region Enums
      /// <summary>
      /// Parsing casts the raw number without a range check, so an unlisted value such as 99 is
      /// stored and written back unchanged. RESOURCE_NONE is what identifierType returns when
      /// unset.
      /// </summary>
      public enum ResourceAssignmentTypes : int {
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
      private string m_identifier;
      public bool HasIdentifier {
        // An empty string counts as absent, so an identifier set to empty is neither sized nor
        // written.
        get { return !string.IsNullOrEmpty((m_identifier)); }
      }
      /// <summary>
      /// Never returns null, because a null or empty backing value reads as an empty string. There
      /// is no clear method; assigning null or an empty string removes the field.
      /// </summary>
      public string identifier {
        get {
          if(!string.IsNullOrEmpty((m_identifier))) {
            return m_identifier;
          }
          return string.Empty;
        }
        set {
          // Only a real change marks the object updated, so assigning the same text again keeps
          // the cached size.
          if((m_identifier) != value) {
	  lock (ResourceAssignmentSyncLock) {
            m_identifier = value;
            updated = true;
	  }
          }
        }
      }
      
      public const int IDENTIFIERTYPE_FIELD_NUMBER = 2;
      /// <summary>
      /// Nullable so that an explicitly set RESOURCE_NONE is still present and encoded as 0, unlike
      /// the string fields, where empty means absent.
      /// </summary>
      private ResourceAssignmentTypes? m_identifierType;
      public bool HasIdentifierType {
        get { return m_identifierType != null; }
      }
      public ResourceAssignmentTypes identifierType {
        get { return m_identifierType ?? ResourceAssignmentTypes.RESOURCE_NONE; }
        set { 
          if(m_identifierType!=value)
          {
	  lock (ResourceAssignmentSyncLock) {
            m_identifierType= value;
            updated = true;
	  }
          }
        }
      }
      /// <summary>
      /// The only way to make identifierType absent again; assigning RESOURCE_NONE keeps it
      /// present.
      /// </summary>
      public void ClearIdentifierType() {
	  lock (ResourceAssignmentSyncLock) {
        m_identifierType = null;
        updated = true;
	  }
      }
      
      public const int SEATNUMBER_FIELD_NUMBER = 3;
      private string m_seatNumber;
      public bool HasSeatNumber {
        get { return !string.IsNullOrEmpty((m_seatNumber)); }
      }
      /// <summary>
      /// Follows the same presence rule as identifier: null and empty read back as an empty string
      /// and are left out of the encoding.
      /// </summary>
      public string seatNumber {
        get {
          if(!string.IsNullOrEmpty((m_seatNumber))) {
            return m_seatNumber;
          }
          return string.Empty;
        }
        set {
          if((m_seatNumber) != value) {
	  lock (ResourceAssignmentSyncLock) {
            m_seatNumber = value;
            updated = true;
	  }
          }
        }
      }
      
      public const int FIREDEPARTMENT_FIELD_NUMBER = 4;
      private Department m_fireDepartment;
      public bool HasFireDepartment {
        // Presence is a plain reference check: Department defines no equality operator.
        get { return m_fireDepartment != null; }
      }
      /// <summary>
      /// Returns null when unset; unlike the other getters, it substitutes no default.
      /// </summary>
      public Department fireDepartment {
        get { return m_fireDepartment; }
        set {
          if(m_fireDepartment != value) {
	  lock (ResourceAssignmentSyncLock) {
            m_fireDepartment = value;
            updated = true;
	  }
          }
        }
      }
      
      /// <summary>
      /// Gets the size first because the coded stream is created with that byte count. It then
      /// writes the fields and flushes, so the bytes reach output before the lock is released.
      /// </summary>
      public override void WriteTo(Stream output) {
      lock (ResourceAssignmentSyncLock) {
        int size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
      }
      
      /// <summary>
      /// Frames the message as a varint length, then the address as a varint, then the fields, and
      /// the length counts the address bytes too. For a 20-byte body and address 5, the address
      /// takes 1 byte and size becomes 21; its own varint takes 1 byte, so 22 bytes go out: 21, 5,
      /// then the 20 body bytes.
      /// </summary>
      public override void WriteDelimitedTo(Stream output, int address) {
      lock (ResourceAssignmentSyncLock) {
        int size = SerializedSize();
        size+= CodedOutputStream.computeUInt32SizeNoTag(address);
        int delimitedSize = size;
        delimitedSize +=
        CodedOutputStream.computeInt32SizeNoTag(size);
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, delimitedSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
      }

      public override byte[] GetBytes() {
      lock (ResourceAssignmentSyncLock) {
        using (var ms = new MemoryStream()) {
          WriteTo (ms);
          // WriteTo leaves the position at the end, so the stream is rewound before its contents
          // are copied into the array.
          ms.Seek (0, SeekOrigin.Begin);

          byte[] bytes = new byte[ms.Length];
          ms.Read (bytes, 0, (int)ms.Length);
          return bytes;
        }
      }
      }

      /// <summary>
      /// Returns the same framed bytes as WriteDelimitedTo, with the caller's address after the
      /// length prefix.
      /// </summary>
      public override byte[] GetBytesDelimited(int address) {
      lock (ResourceAssignmentSyncLock) { 
        using (var ms = new MemoryStream()) {
          WriteDelimitedTo (ms, address);
          ms.Seek (0, SeekOrigin.Begin);

          byte[] bytes = new byte[ms.Length];
          ms.Read (bytes, 0, (int)ms.Length);
          return bytes;
        }
      }
      }

      /// <summary>
      /// Emits only present fields, in field-number order and tagged with their numbers, then
      /// appends any unknown fields. Each presence check must match the one in SerializedSize, or
      /// the precomputed size will not fit what is written.
      /// </summary>
      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (ResourceAssignmentSyncLock) {
        if (this.HasIdentifier) {
          output.writeString(1, identifier);
        }
        if (this.HasIdentifierType) {
          output.writeEnum(2, (int) identifierType);
        }
        if (this.HasSeatNumber) {
          output.writeString(3, seatNumber);
        }
        if (this.HasFireDepartment) {
          output.writeMessage(4, fireDepartment);
        }
        WriteUnknownFields(output);
      }
      }
      
      /// <summary>
      /// Byte count of the known fields only, and -1 until it is first computed. The unknown-field
      /// size is added on each call instead of being cached.
      /// </summary>
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize() {
        int saveUnknownFieldsSize = UnknownFieldsSerializedSize;
        int size = memoizedSerializedSize;
        // Fast path: reuses the cached count when one exists and no setter or clear has run since
        // it was taken.
        if (size != -1 && !updated) return size + saveUnknownFieldsSize;

      lock (ResourceAssignmentSyncLock) {
        size = 0;
        if (this.HasIdentifier) {
          size += CodedOutputStream.computeStringSize(1, identifier);
        }
        if (this.HasIdentifierType) {
          size += CodedOutputStream.computeEnumSize(2, (int) identifierType);
        }
        if (this.HasSeatNumber) {
          size += CodedOutputStream.computeStringSize(3, seatNumber);
        }
        if (this.HasFireDepartment) {
          size += CodedOutputStream.computeMessageSize(4, fireDepartment);
        }
        memoizedSerializedSize = size;
        // Reset only after the new count is stored, so the next call can take the fast path.
        updated = false;
      }
        return size + saveUnknownFieldsSize;
      }
      
      /// <summary>
      /// The byte array, slice and stream overloads all wrap their input in a reader and share the
      /// one private parser.
      /// </summary>
      public static ResourceAssignment ParseResourceAssignment(byte[] bytes) {
        return ParseResourceAssignment(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static ResourceAssignment ParseResourceAssignment(byte[] bytes, int offset, int length) {
        return ParseResourceAssignment(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static ResourceAssignment ParseResourceAssignment(Stream stream) {
        return ParseResourceAssignment(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }
      /// <summary>
      /// Starts from an empty object and fills it through the setters, so each parsed field marks
      /// it updated and the first size request recomputes.
      /// </summary>
      private static ResourceAssignment ParseResourceAssignment(VarintEncodingBase.CodedInputStream input) {
        var resourceAssignment = new ResourceAssignment ();

        while (true) {
          // Each tag is the field number times eight plus a wire type. 10 is field 1 with wire
          // type 2, 16 is field 2 with wire type 0, and 26 and 34 are fields 3 and 4 with wire
          // type 2. A known field number arriving with another wire type falls to default.
          int tag = input.readTag ();

          switch (tag) {
            // A zero tag ends the loop and returns the object. A field tag seen twice simply
            // overwrites the earlier value.
            case 0:
              return resourceAssignment;
            case 10: {
              resourceAssignment.identifier = input.readString ();
              break;
            }
            case 16: {
              resourceAssignment.identifierType = (ResourceAssignmentTypes)input.readEnum ();
              break;
            }
            case 26: {
              resourceAssignment.seatNumber = input.readString ();
              break;
            }
            case 34: {
              resourceAssignment.fireDepartment = input.readMessage<Department>(new Department.DepartmentBuilder());
              break;
            }
            default: {
              // Tags not matched above go to the base class's ParseUnknownField, and the loop
              // continues.
              resourceAssignment.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }
  }
}
