/*
 * Encodes and decodes TocEntry, a message holding one optional unsigned cellAddress as field 1.
 * Setting cellAddress raises updated, which makes SerializedSize recompute and re-cache the
 * encoded length. WriteTo and WriteDelimitedTo need that size to create the output stream before
 * Write emits the field and any unknown fields. GetBytes and GetBytesDelimited capture those
 * writes in a MemoryStream and return them as an array.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::VarintEncodingBase;
using scg = global::System.Collections.Generic;
namespace  ELRONEX.Scba.G1 {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  #pragma warning disable 0625, 0419, 1574
  public class TocEntry : pb::Message {
    
    #region parseMethods
    /// <summary>
    /// The size is computed first because the coded output stream is created with it; Write then
    /// fills that stream.
    /// </summary>
    public override void WriteTo(global::System.IO.Stream output) {
      int size;
      pb::CodedOutputStream codedOutput;
      lock(TocEntrySyncLock){
        size = SerializedSize();
        codedOutput = pb::CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Frames the message as a varint length, then the address as a varint, then the body; the
    /// length covers both the address and the body. For example, a 3-byte body with address 5 gives
    /// dataSize 4 and a 1-byte prefix, so 5 bytes are written in all.
    /// </summary>
    public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
      lock(TocEntrySyncLock){
        int dataSize = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
        int size = dataSize;
        size += pb::CodedOutputStream.computeInt32SizeNoTag(dataSize);
        pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, size);
        codedOutput.writeInt32NoTag(dataSize);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    /// <summary>
    /// Calls WriteTo while holding the lock, and WriteTo takes the same lock again, which works
    /// because C# locks are reentrant on one thread. The stream is rewound before being copied into
    /// an array of its full length.
    /// </summary>
    public override byte[] GetBytes() {
      byte[] data;
      lock(TocEntrySyncLock){
        using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
          WriteTo(memoryStream);
          memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
          data = new byte[memoryStream.Length];
          memoryStream.Read(data, 0, (int) memoryStream.Length);
        }
        return data;
      }
    }

    public override byte[] GetBytesDelimited(int address) {
      byte[] data;
      lock(TocEntrySyncLock){
        using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
          WriteDelimitedTo(memoryStream, address);
          memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
          data = new byte[memoryStream.Length];
          memoryStream.Read(data, 0, (int) memoryStream.Length);
        }
        return data;
      }
    }

    #endregion
    public const int CELLADDRESS_FIELD_NUMBER = 1;
    private bool updated = false;
    /// <summary>
    /// Null means the address was never set. HasCellAddress reports that state, while the getter
    /// turns it into 0.
    /// </summary>
    private uint? m_cellAddress;
    public bool HasCellAddress {
      get { return m_cellAddress != null; }
    }
    public uint cellAddress {
      get { return m_cellAddress ?? 0; }
      // Only a changed value takes the lock and raises updated. Because null differs from every
      // uint, assigning 0 to a fresh entry still makes HasCellAddress true.
      set {
        if (m_cellAddress != value) {
          lock(TocEntrySyncLock){
            m_cellAddress = value;
            updated = true;
          }
        }
      }
    }

    protected override void Write(pb::CodedOutputStream output) {
      lock(TocEntrySyncLock){
        // Written even when unset, so an entry without an address encodes as 0 and parses back
        // with HasCellAddress true.
        output.writeUInt32(1, (int) cellAddress);
        WriteUnknownFields(output);
        
      }
    }
    private int memoizedSerializedSize = -1;
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int tmpSize = memoizedSerializedSize;
      if (tmpSize != -1 && !updated) {
        return tmpSize + unknownFieldsSize;
      }
      int size;
      lock(TocEntrySyncLock){
        size = 0;
          // Must mirror Write, with the same field and value, because the output stream in WriteTo
          // is created with this size.
          size += pb::CodedOutputStream.computeUInt32Size(1, (int) cellAddress);
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + unknownFieldsSize;
    }
    public static TocEntry ParseTocEntry(byte[] bytes) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes);
      return ParseTocEntry(input);
    }
    public static TocEntry ParseTocEntry(byte[] bytes, int offset, int length) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes, offset, length);
      return ParseTocEntry(input);
    }
    public static TocEntry ParseTocEntry(global::System.IO.Stream stream) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(stream);
      return ParseTocEntry(input);
    }

    private static TocEntry ParseTocEntry(pb::CodedInputStream input) {
      TocEntry _TocEntry = new TocEntry();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        int rawTag = tag;
        switch(rawTag){
          // Key 8 is field 1 with the varint wire type. Assigning through the setter also raises
          // updated on the new instance.
          case 8: {
            _TocEntry.cellAddress = (uint)input.readUInt32();
            break;
          }
          default: {
            _TocEntry.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return _TocEntry;
    }
    /// <summary>
    /// Static, so all TocEntry instances share one lock rather than each having its own.
    /// </summary>
    private static readonly object TocEntrySyncLock = new object();
    #region NestedTypes
    public sealed class TocEntryBuilder : pb::MessageBuilder<TocEntry> {
      
      
      protected override TocEntry Parse(pb::CodedInputStream input) {
        return TocEntry.ParseTocEntry(input);
      }
    }
    #endregion
  }
  #endregion
  
}

#endregion Designer generated code
