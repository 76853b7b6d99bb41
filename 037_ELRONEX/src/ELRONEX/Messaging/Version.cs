/*
 * Holds an optional version record (major, minor and build numbers plus a comment) and converts it
 * to and from a tagged varint wire format. Setters and Clear methods mark the record as changed,
 * so SerializedSize recomputes and caches the field size only after a change. WriteTo,
 * WriteDelimitedTo and the GetBytes methods use that size to create the output stream, then call
 * Write. Parsing reads tags until the input yields 0 and fills fields through the same setters.
 * One static lock guards every instance.
 */
using System;
using System.IO;
namespace ELRONEX.Messaging {
  #region Messages
  public class Version : VarintEncodingBase.Message  {
    
    public const int MAJOR_FIELD_NUMBER = 1;
    public const int MINOR_FIELD_NUMBER = 2;
    public const int BUILD_FIELD_NUMBER = 3;
    public const int COMMENT_FIELD_NUMBER = 4;
    /// <summary>
    /// Being static, this lock makes calls on different Version instances wait on one another; C#
    /// locks are reentrant, so WriteTo taking it and then calling SerializedSize and Write, which
    /// take it again, does not deadlock.
    /// </summary>
    private static readonly object VersionSyncLock = new object();
    /// <summary>
    /// Cleared only by SerializedSize; while false, the memoized size is reused.
    /// </summary>
    private bool updated = false;
    /// <summary>
    /// -1 means not yet computed; it caches only the known fields' size, because the unknown-field
    /// size is added fresh on every call.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public sealed class VersionBuilder : VarintEncodingBase.MessageBuilder<Version>{
      
      /// <summary>
      /// The builder's Parse hands its stream straight to the private ParseVersion, so both paths
      /// build the same result.
      /// </summary>
      protected override Version Parse (VarintEncodingBase.CodedInputStream input)
      { return ParseVersion(input); }
      public VersionBuilder(){}
    }


    
    #region VersionFields
    
    /// <summary>
    /// Null means absent; the getter then reports 0, so only HasMajor tells an unset value from an
    /// explicit 0.
    /// </summary>
    private uint? m_major;
    public bool HasMajor { get { return m_major.HasValue; } }
    
    public void ClearMajor(){
      lock (VersionSyncLock) { 
        m_major = null; 
        updated = true;
      }
    }

    public uint major {
      get { return m_major ?? 0; }
      set {
        lock (VersionSyncLock) {
          // Assigning the current value leaves updated untouched, so the cached size stays valid.
          if (!m_major.HasValue || m_major.Value != value)
          {
            m_major = value;
            updated = true;
          }
        }
      }
    }
    
    private uint? m_minor;
    public bool HasMinor { get { return m_minor.HasValue; } }
    
    public void ClearMinor(){
      lock (VersionSyncLock) { 
        m_minor = null; 
        updated = true;
      }
    }

    public uint minor {
      get { return m_minor ?? 0; }
      set {
        lock (VersionSyncLock) {
          if (!m_minor.HasValue || m_minor.Value != value)
          {
            m_minor = value;
            updated = true;
          }
        }
      }
    }
    
    private uint? m_build;
    public bool HasBuild { get { return m_build.HasValue; } }
    
    public void ClearBuild(){
      lock (VersionSyncLock) { 
        m_build = null; 
        updated = true;
      }
    }

    public uint build {
      get { return m_build ?? 0; }
      set {
        lock (VersionSyncLock) {
          if (!m_build.HasValue || m_build.Value != value)
          {
            m_build = value;
            updated = true;
          }
        }
      }
    }
    
    private string m_comment;
    /// <summary>
    /// An empty string counts as absent, so an empty comment is never written.
    /// </summary>
    public bool HasComment { get { return !string.IsNullOrEmpty(m_comment); } }
    public string comment {
      get {
        return !string.IsNullOrEmpty(m_comment) ? m_comment : string.Empty; 
      
      }
      set {
        lock (VersionSyncLock) {
          // Null and empty compare unequal here, so switching between them marks updated even
          // though HasComment is false for both.
          if (m_comment != value)
          {
            m_comment = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    
    
    
    #region Serializers
    public override void WriteTo(Stream output)
    {
      lock (VersionSyncLock) {
        int size = SerializedSize();
        var cos = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write (cos);
        cos.flush ();
      }
    }
    
    public override void WriteDelimitedTo(Stream output, int address)
    {
      lock (VersionSyncLock) {
        // The length prefix covers the address varint plus the payload: a 5-byte payload with
        // address 3 gives size 6, then delimSize 7 with the one-byte prefix.
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int delimSize = size;
        delimSize += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
        var cos = VarintEncodingBase.CodedOutputStream.newInstance(output, delimSize);
        cos.writeInt32NoTag(size);
        cos.writeUInt32NoTag(address);
        Write (cos);
        cos.flush ();
      }
    }

    public override byte[] GetBytes()
    {
      lock (VersionSyncLock) {
        using (MemoryStream stream = new MemoryStream())
        {
          WriteTo(stream);
          // WriteTo leaves the position at the end; without rewinding, Read would copy nothing.
          stream.Seek (0, SeekOrigin.Begin);
          var arr = new byte[stream.Length];
          stream.Read (arr, 0, (int)stream.Length);
          return arr;
        }
      }
    }

    public override byte[] GetBytesDelimited(int address)
    {
      lock (VersionSyncLock) {
        using (MemoryStream stream = new MemoryStream())
        {
          WriteDelimitedTo(stream, address);
          stream.Seek (0, SeekOrigin.Begin);
          var arr = new byte[stream.Length];
          stream.Read (arr, 0, (int)stream.Length);
          return arr;
        }
      }
    }

    protected override void Write (VarintEncodingBase.CodedOutputStream output)
    { 
      lock (VersionSyncLock) { 
        if (HasMajor) {
          // Only fields that hold a value are emitted, in field order 1 to 4, followed by the
          // unknown fields.
          output.writeUInt32 (1, (int)major);
        }
        if (HasMinor) {
          output.writeUInt32 (2, (int)minor);
        }
        if (HasBuild) {
          output.writeUInt32 (3, (int)build);
        }
        if (HasComment) {
          output.writeString (4, comment);
        }
        base.WriteUnknownFields(output);
      }
    }
    
    protected override int SerializedSize() {
      lock (VersionSyncLock) {
        int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
        int temp = memoizedSerializedSize;
        // The cache is reused only when computed and unchanged since, e.g. a second call after
        // setting major with no further edits.
        if (temp != -1 && !updated) {
          return temp + unknownFieldsSerializedSize;
        }
      
        temp = 0;
        if (HasMajor) {
          temp += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)major);
        }
        if (HasMinor) {
          temp += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)minor);
        }
        if (HasBuild) {
          temp += VarintEncodingBase.CodedOutputStream.computeUInt32Size(3, (int)build);
        }
        if (HasComment) {
          temp += VarintEncodingBase.CodedOutputStream.computeStringSize(4, comment);
        }
        memoizedSerializedSize = temp;
        updated = false;
        return temp + unknownFieldsSerializedSize;
      }
    }

    #endregion
    
    #region Parsers
    
    public static Version ParseVersion(byte[] bytes)
    {
      VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes);
      return ParseVersion(input);
    }
    public static Version ParseVersion(byte[] bytes, int offset, int length)
    {
      VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
      return ParseVersion(input);
    }
    public static Version ParseVersion(Stream stream)
    {
      VarintEncodingBase.CodedInputStream input = VarintEncodingBase.CodedInputStream.newInstance(stream);
      return ParseVersion(input);
    }
    
    private static Version ParseVersion (VarintEncodingBase.CodedInputStream input)
    {
      Version result = new Version();
      int tag;
      // A repeated tag simply overwrites the earlier value, so the last occurrence wins.
      while ((tag = input.readTag()) != 0) {
        switch (tag) {
          // 0x08 is field 1 with varint wire type (1<<3|0); 0x10 and 0x18 are fields 2 and 3 the
          // same way.
          case 0x08:
            result.major = (uint) input.readUInt32 ();
            break;
          case 0x10:
            result.minor = (uint) input.readUInt32 ();
            break;
          case 0x18:
            result.build = (uint) input.readUInt32 ();
            break;
          // 0x22 is field 4 with length-delimited wire type: 4<<3|2 gives 34.
          case 0x22:
            result.comment = input.readString ();
            break;
          default:
            // Unrecognised tags go to the base class's ParseUnknownField rather than ending the
            // parse.
            result.ParseUnknownField(tag, input);
            break;
        }
      }
      return result;
    }
    #endregion
    

  }
  #endregion
  
}
