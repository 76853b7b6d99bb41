/*
 * Holds nine optional string fields describing a firefighter and emergency contacts, and converts
 * them to and from a tag-numbered varint message. ParseTagPersonnel reads tags until readTag
 * returns 0, assigns the known fields through their setters, and passes any other tag to
 * ParseUnknownField. Each setter marks the object as updated, which makes SerializedSize recompute
 * the cached byte count that WriteTo and WriteDelimitedTo pass to the output stream before Write
 * emits the fields. An empty string is treated the same as an unset field: it reports false from
 * its Has property and is never written. Every member locks one static object, so calls on all
 * instances are serialized against each other.
 */
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Scba.M1
{
  public class TagPersonnel : Message
  {
    /// <summary>
    /// The lock is static, so all TagPersonnel instances share it; C# locks are reentrant, so
    /// GetBytes can hold it while WriteTo, Write and SerializedSize take it again.
    /// </summary>
    private static readonly object TagPersonnelSyncLock = new object();

    #region Static Methods

    public static TagPersonnel ParseTagPersonnel(byte[] bytes) { return ParseTagPersonnel(CodedInputStream.newInstance(bytes)); }
    public static TagPersonnel ParseTagPersonnel(byte[] bytes, int offset, int length) { return ParseTagPersonnel(CodedInputStream.newInstance(bytes, offset, length)); }
    public static TagPersonnel ParseTagPersonnel(Stream stream) { return ParseTagPersonnel(CodedInputStream.newInstance(stream)); }

    static TagPersonnel ParseTagPersonnel(CodedInputStream input)
    {
      TagPersonnel v = new TagPersonnel();
      int tag;
      // Reading stops only when readTag returns 0; each known field repeated in the input
      // overwrites the value read before it.
      while ((tag = input.readTag()) != 0)
      {
        switch (tag)
        {
        // Cases 10, 18 and so on up to 74 are fields 1 to 9 with wire type 2 ((n<<3) | 2, rising
        // by 8); continue skips ParseUnknownField, so only other tags, including a known field
        // number under another wire type, reach it.
        case 10:
          v.firefighterName = input.readString();
          continue;
        case 18:
          v.firefighterTeamName = input.readString();
          continue;
        case 26:
          v.firefighterBloodType = input.readString();
          continue;
        case 34:
          v.emergencyContactName1 = input.readString();
          continue;
        case 42:
          v.emergencyContactName2 = input.readString();
          continue;
        case 50:
          v.emergencyContactAddress = input.readString();
          continue;
        case 58:
          v.emergencyContactZipCode = input.readString();
          continue;
        case 66:
          v.emergencyContactCity = input.readString();
          continue;
        case 74:
          v.emergencyContactPhoneNumber = input.readString();
          continue;
        }
        v.ParseUnknownField(tag, input);
      }
      return v;
    }

    #endregion Static Methods


    #region Properties

    public const int FIREFIGHTERNAME_FIELD_NUMBER = 1;
    private string m_firefighterName;
    /// <summary>
    /// This flag is shared by all nine setters and is cleared only by SerializedSize after it
    /// recomputes the cached size.
    /// </summary>
    bool updated = false;

    /// <summary>
    /// An empty string counts as absent here, so assigning "" hides the field from Write and
    /// SerializedSize.
    /// </summary>
    public bool HasFirefighterName { get { return !string.IsNullOrEmpty(m_firefighterName); } }

    public string firefighterName
    {
      // Both null and empty stored values come back as string.Empty, so callers never see null.
      get { return !string.IsNullOrEmpty(m_firefighterName) ? m_firefighterName : string.Empty; }
      set
      {
        // Strings compare by value, so assigning an identical string leaves updated unchanged,
        // while replacing a stored "" with null still counts as a change.
        if (m_firefighterName != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_firefighterName = value;
            updated = true;
          }
      }
    }

    public const int FIREFIGHTERTEAMNAME_FIELD_NUMBER = 2;
    private string m_firefighterTeamName;

    public bool HasFirefighterTeamName { get { return !string.IsNullOrEmpty(m_firefighterTeamName); } }

    public string firefighterTeamName
    {
      get { return !string.IsNullOrEmpty(m_firefighterTeamName) ? m_firefighterTeamName : string.Empty; }
      set
      {
        if (m_firefighterTeamName != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_firefighterTeamName = value;
            updated = true;
          }
      }
    }

    public const int FIREFIGHTERBLOODTYPE_FIELD_NUMBER = 3;
    private string m_firefighterBloodType;

    public bool HasFirefighterBloodType { get { return !string.IsNullOrEmpty(m_firefighterBloodType); } }

    public string firefighterBloodType
    {
      get { return !string.IsNullOrEmpty(m_firefighterBloodType) ? m_firefighterBloodType : string.Empty; }
      set
      {
        if (m_firefighterBloodType != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_firefighterBloodType = value;
            updated = true;
          }
      }
    }

    public const int EMERGENCYCONTACTNAME1_FIELD_NUMBER = 4;
    private string m_emergencyContactName1;

    public bool HasEmergencyContactName1 { get { return !string.IsNullOrEmpty(m_emergencyContactName1); } }

    public string emergencyContactName1
    {
      get { return !string.IsNullOrEmpty(m_emergencyContactName1) ? m_emergencyContactName1 : string.Empty; }
      set
      {
        if (m_emergencyContactName1 != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_emergencyContactName1 = value;
            updated = true;
          }
      }
    }

    public const int EMERGENCYCONTACTNAME2_FIELD_NUMBER = 5;
    private string m_emergencyContactName2;

    public bool HasEmergencyContactName2 { get { return !string.IsNullOrEmpty(m_emergencyContactName2); } }

    public string emergencyContactName2
    {
      get { return !string.IsNullOrEmpty(m_emergencyContactName2) ? m_emergencyContactName2 : string.Empty; }
      set
      {
        if (m_emergencyContactName2 != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_emergencyContactName2 = value;
            updated = true;
          }
      }
    }

    public const int EMERGENCYCONTACTADDRESS_FIELD_NUMBER = 6;
    private string m_emergencyContactAddress;

    public bool HasEmergencyContactAddress { get { return !string.IsNullOrEmpty(m_emergencyContactAddress); } }

    public string emergencyContactAddress
    {
      get { return !string.IsNullOrEmpty(m_emergencyContactAddress) ? m_emergencyContactAddress : string.Empty; }
      set
      {
        if (m_emergencyContactAddress != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_emergencyContactAddress = value;
            updated = true;
          }
      }
    }

    public const int EMERGENCYCONTACTZIPCODE_FIELD_NUMBER = 7;
    private string m_emergencyContactZipCode;

    public bool HasEmergencyContactZipCode { get { return !string.IsNullOrEmpty(m_emergencyContactZipCode); } }

    public string emergencyContactZipCode
    {
      get { return !string.IsNullOrEmpty(m_emergencyContactZipCode) ? m_emergencyContactZipCode : string.Empty; }
      set
      {
        if (m_emergencyContactZipCode != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_emergencyContactZipCode = value;
            updated = true;
          }
      }
    }

    public const int EMERGENCYCONTACTCITY_FIELD_NUMBER = 8;
    private string m_emergencyContactCity;

    public bool HasEmergencyContactCity { get { return !string.IsNullOrEmpty(m_emergencyContactCity); } }

    public string emergencyContactCity
    {
      get { return !string.IsNullOrEmpty(m_emergencyContactCity) ? m_emergencyContactCity : string.Empty; }
      set
      {
        if (m_emergencyContactCity != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_emergencyContactCity = value;
            updated = true;
          }
      }
    }

    public const int EMERGENCYCONTACTPHONENUMBER_FIELD_NUMBER = 9;
    private string m_emergencyContactPhoneNumber;

    public bool HasEmergencyContactPhoneNumber { get { return !string.IsNullOrEmpty(m_emergencyContactPhoneNumber); } }

    public string emergencyContactPhoneNumber
    {
      get { return !string.IsNullOrEmpty(m_emergencyContactPhoneNumber) ? m_emergencyContactPhoneNumber : string.Empty; }
      set
      {
        if (m_emergencyContactPhoneNumber != value)
          lock (TagPersonnelSyncLock)
          {
            this.m_emergencyContactPhoneNumber = value;
            updated = true;
          }
      }
    }

    #endregion Properties


    #region Message Mehtods

    public override void WriteTo(Stream output)
    {
      lock (TagPersonnelSyncLock)
      {
        // The size is computed first because it is passed to CodedOutputStream.newInstance before
        // any field is written.
        int serializedSize = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serializedSize);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override void WriteDelimitedTo(Stream output, int address)
    {
      lock (TagPersonnelSyncLock)
      {
        // The prefix covers the address varint and the fields; for example, address 200 takes 2
        // bytes, so a 10-byte body gives dataSize 12, a 1-byte prefix and 13 bytes in all.
        int dataSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int size = dataSize;
        size += CodedOutputStream.computeInt32SizeNoTag(dataSize);
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        codedOutput.writeInt32NoTag(dataSize);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override byte[] GetBytes()
    {
      lock (TagPersonnelSyncLock)
      {
        byte[] ret;
        using (MemoryStream memoryStream = new MemoryStream())
        {
          // WriteTo takes the same static lock again inside this one; the stream is then rewound
          // so that Read copies every written byte into ret.
          WriteTo(memoryStream);
          memoryStream.Seek(0, SeekOrigin.Begin);
          ret = new byte[memoryStream.Length];
          memoryStream.Read(ret, 0, (int)memoryStream.Length);
        }
        return ret;
      }
    }

    public override byte[] GetBytesDelimited(int address)
    {
      lock (TagPersonnelSyncLock)
      {
        byte[] ret;
        using (MemoryStream memoryStream = new MemoryStream())
        {
          WriteDelimitedTo(memoryStream, address);
          memoryStream.Seek(0, SeekOrigin.Begin);
          ret = new byte[memoryStream.Length];
          memoryStream.Read(ret, 0, (int)memoryStream.Length);
        }
        return ret;
      }
    }

    protected override void Write(CodedOutputStream output)
    {
      lock (TagPersonnelSyncLock)
      {
        // Fields are written in ascending field-number order using the same Has checks as
        // SerializedSize, so the bytes written match the size computed beforehand.
        if (HasFirefighterName)
          output.writeString(1, firefighterName);
        if (HasFirefighterTeamName)
          output.writeString(2, firefighterTeamName);
        if (HasFirefighterBloodType)
          output.writeString(3, firefighterBloodType);
        if (HasEmergencyContactName1)
          output.writeString(4, emergencyContactName1);
        if (HasEmergencyContactName2)
          output.writeString(5, emergencyContactName2);
        if (HasEmergencyContactAddress)
          output.writeString(6, emergencyContactAddress);
        if (HasEmergencyContactZipCode)
          output.writeString(7, emergencyContactZipCode);
        if (HasEmergencyContactCity)
          output.writeString(8, emergencyContactCity);
        if (HasEmergencyContactPhoneNumber)
          output.writeString(9, emergencyContactPhoneNumber);

        // Unknown fields kept from parsing are written after all known fields, and their size is
        // counted separately through UnknownFieldsSerializedSize.
        WriteUnknownFields(output);
      }
    }

    int memoizedSerializedSize = -1;
    protected override int SerializedSize()
    {
      int tSize = UnknownFieldsSerializedSize;

      int size = memoizedSerializedSize;
      // A value of -1 means the size was never computed, and the cached size is reused only while
      // no setter has flagged a change; the unknown-field size is added fresh on every call.
      if (size != -1 && !updated) return size + tSize;

      lock (TagPersonnelSyncLock)
      {
        size = 0;
        if (HasFirefighterName)
          size += CodedOutputStream.computeStringSize(1, firefighterName);
        if (HasFirefighterTeamName)
          size += CodedOutputStream.computeStringSize(2, firefighterTeamName);
        if (HasFirefighterBloodType)
          size += CodedOutputStream.computeStringSize(3, firefighterBloodType);
        if (HasEmergencyContactName1)
          size += CodedOutputStream.computeStringSize(4, emergencyContactName1);
        if (HasEmergencyContactName2)
          size += CodedOutputStream.computeStringSize(5, emergencyContactName2);
        if (HasEmergencyContactAddress)
          size += CodedOutputStream.computeStringSize(6, emergencyContactAddress);
        if (HasEmergencyContactZipCode)
          size += CodedOutputStream.computeStringSize(7, emergencyContactZipCode);
        if (HasEmergencyContactCity)
          size += CodedOutputStream.computeStringSize(8, emergencyContactCity);
        if (HasEmergencyContactPhoneNumber)
          size += CodedOutputStream.computeStringSize(9, emergencyContactPhoneNumber);

        // Storing the size and clearing updated inside the lock lets later calls return the cached
        // value until the next setter runs.
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + tSize;
    }

    #endregion Message Mehtods


    #region TagPersonnelBuilder

    public sealed class TagPersonnelBuilder : MessageBuilder<TagPersonnel>
    {
      /// <summary>
      /// Forwards to the static parser, so the builder yields the same object, unknown fields
      /// included, as ParseTagPersonnel on the same input.
      /// </summary>
      protected override TagPersonnel Parse(CodedInputStream input) { return ParseTagPersonnel(input); }
    }

    #endregion TagPersonnelBuilder
  }
}
