/*
 * Holds one optional unsigned preferredBaseId and converts it to and from a tag-numbered varint
 * message. The static Parse methods read tags until readTag returns 0. Setters mark the object as
 * updated so that SerializedSize recomputes its cached size. WriteTo and WriteDelimitedTo compute
 * the size before calling Write, and GetBytes and GetBytesDelimited run them into a MemoryStream
 * and copy the result into an array. Every member locks one static object, so calls on all
 * instances are serialized against each other.
 */
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Scba.M1
{
  public class TagConfiguration : Message
  {
    /// <summary>
    /// Because this lock is static, one lock is shared by every TagConfiguration; C# locks are
    /// reentrant, so GetBytes can hold it while WriteTo, Write and SerializedSize take it again.
    /// </summary>
    private static readonly object TagConfigurationSyncLock = new object();

    #region Static Methods

    public static TagConfiguration ParseTagConfiguration(byte[] bytes) { return ParseTagConfiguration(CodedInputStream.newInstance(bytes)); }
    public static TagConfiguration ParseTagConfiguration(byte[] bytes, int offset, int length) { return ParseTagConfiguration(CodedInputStream.newInstance(bytes, offset, length)); }
    public static TagConfiguration ParseTagConfiguration(Stream stream) { return ParseTagConfiguration(CodedInputStream.newInstance(stream)); }

    static TagConfiguration ParseTagConfiguration(CodedInputStream input)
    {
      TagConfiguration v = new TagConfiguration();
      int tag;
      while ((tag = input.readTag()) != 0)
      {
        // Tag 8 is field 1 shifted left three bits with wire type 0 (1<<3 | 0); field 1 arriving
        // under any other wire type falls through to ParseUnknownField.
        if (tag == 8)
          v.preferredBaseId = (uint)input.readUInt32();
        else
          v.ParseUnknownField(tag, input);
      }
      return v;
    }

    #endregion Static Methods


    #region Properties

    public const int PREFERREDBASEID_FIELD_NUMBER = 1;
    private uint? m_preferredBaseId;
    bool updated = false;

    public bool HasPreferredBaseId { get { return m_preferredBaseId.HasValue; } }

    public void ClearPreferredBaseId() { lock (TagConfigurationSyncLock) { this.m_preferredBaseId = null; updated = true; } }
    public uint preferredBaseId
    {
      // Returns 0 when unset, so only HasPreferredBaseId tells an absent value from a stored 0.
      get { return m_preferredBaseId ?? 0; }
      set
      {
        // An unset (null) value differs from any uint, so assigning 0 to an unset field still
        // stores it, makes HasPreferredBaseId true and causes field 1 to be written with value 0.
        if (this.m_preferredBaseId != value)
        {
          lock (TagConfigurationSyncLock)
          {
            this.m_preferredBaseId = value;
            updated = true;
          }
        }
      }
    }

    #endregion Properties


    #region Message Mehtods

    public override void WriteTo(Stream output)
    {
      lock (TagConfigurationSyncLock)
      {
        int serializedSize = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serializedSize);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override void WriteDelimitedTo(Stream output, int address)
    {
      lock (TagConfigurationSyncLock)
      {
        // The length prefix counts the address varint plus the fields; for example, address 5 (1
        // byte) and a 3-byte body give dataSize 4, a 1-byte prefix and 5 bytes in all.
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
      lock (TagConfigurationSyncLock)
      {
        byte[] ret;
        using (MemoryStream memoryStream = new MemoryStream())
        {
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
      lock (TagConfigurationSyncLock)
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
      lock (TagConfigurationSyncLock)
      {
        if (HasPreferredBaseId)
          output.writeUInt32(1, (int)preferredBaseId);

        WriteUnknownFields(output);
      }
    }

    int memoizedSerializedSize = -1;
    protected override int SerializedSize()
    {
      int tSize = UnknownFieldsSerializedSize;

      int size = memoizedSerializedSize;
      // A value of -1 means the size was never computed, and the cache is reused only while no
      // setter has flagged a change; the unknown-field size is added on every call. For example,
      // preferredBaseId 300 costs 1 tag byte plus 2 varint bytes, so 3.
      if (size != -1 && !updated) return size + tSize;

      lock (TagConfigurationSyncLock)
      {
        size = 0;
        if (HasPreferredBaseId) size += CodedOutputStream.computeUInt32Size(1, (int)preferredBaseId);

        memoizedSerializedSize = size;
        updated = false;
      }
      return size + tSize;
    }

    #endregion Message Mehtods


    #region TagConfigurationBuilder

    public sealed class TagConfigurationBuilder : MessageBuilder<TagConfiguration>
    {
      protected override TagConfiguration Parse(CodedInputStream input) { return ParseTagConfiguration(input); }
    }

    #endregion TagConfigurationBuilder
  }
}
