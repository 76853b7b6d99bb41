/*
 * Encodes and decodes TocResponse: a blockSize value as field 1 and a repeated list of TocEntry
 * messages as field 2. Write emits blockSize and then each entry as an embedded message, in list
 * order. SerializedSize sums the same parts and caches the total until updated is raised by the
 * setter or by any list change. Parsing decodes each field-2 payload with TocEntryBuilder and
 * appends it, so entry order survives a round trip. Framing and byte capture work as in TocEntry,
 * under one static lock shared by all instances.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::VarintEncodingBase;
using scg = global::System.Collections.Generic;
namespace ELRONEX.Scba.G1 {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  #pragma warning disable 0625, 0419, 1574
  public class TocResponse : pb::Message {
    
    #region parseMethods
    public override void WriteTo(global::System.IO.Stream output) {
      int size;
      pb::CodedOutputStream codedOutput;
      lock(TocResponseSyncLock){
        size = SerializedSize();
        codedOutput = pb::CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// The length prefix counts the address varint plus the body. For example, a 200-byte body with
    /// address 1 gives dataSize 201, whose varint takes 2 bytes, so 203 bytes are written.
    /// </summary>
    public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
      lock(TocResponseSyncLock){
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
    public override byte[] GetBytes() {
      byte[] data;
      lock(TocResponseSyncLock){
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
      lock(TocResponseSyncLock){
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
    public const int BLOCKSIZE_FIELD_NUMBER = 1;
    private bool updated = false;
    private uint? m_blockSize;
    public bool HasBlockSize {
      get { return m_blockSize != null; }
    }
    /// <summary>
    /// As in TocEntry, the setter raises updated only when the value differs, and assigning 0 to a
    /// fresh instance makes HasBlockSize true.
    /// </summary>
    public uint blockSize {
      get { return m_blockSize ?? 0; }
      set {
        if (m_blockSize != value) {
          lock(TocResponseSyncLock){
            m_blockSize = value;
            updated = true;
          }
        }
      }
    }
    
    public const int TABLEOFCONTENTS_FIELD_NUMBER = 2;
    /// <summary>
    /// The list object itself is never replaced. Its contents change only through the methods
    /// below, and each of them raises updated so the cached size is recomputed.
    /// </summary>
    private readonly scg::List<global::ELRONEX.Scba.G1.TocEntry> m_tableOfContents = new scg::List<global::ELRONEX.Scba.G1.TocEntry>();
    /// <summary>
    /// Returns the stored list itself as a sequence, in insertion order, rather than a copy.
    /// </summary>
    public scg::IEnumerable<global::ELRONEX.Scba.G1.TocEntry> tableOfContents {
      get { return m_tableOfContents; }
    }
    
    /// <summary>
    /// True only when at least one entry is present; unlike HasBlockSize, there is no separate
    /// unset state.
    /// </summary>
    public bool HasTableOfContents {
      get { return m_tableOfContents.Count > 0; }
    }
    public void AddTableOfContentsItem(global::ELRONEX.Scba.G1.TocEntry item) {
      lock(TocResponseSyncLock){
        m_tableOfContents.Add(item);
        updated = true;
      }
    }
    /// <summary>
    /// When the item is absent, nothing changes and updated keeps its value. Otherwise List.Remove
    /// drops only the first occurrence.
    /// </summary>
    public void RemoveTableOfContentsItem(global::ELRONEX.Scba.G1.TocEntry item) {
      if (m_tableOfContents.Contains(item)) {
        lock(TocResponseSyncLock){
          m_tableOfContents.Remove(item);
          updated = true;
        }
      }
    }
    /// <summary>
    /// Only the upper bound is checked here. With three entries, index 3 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public global::ELRONEX.Scba.G1.TocEntry GetTableOfContentsAtIndex(int index) {
      if (m_tableOfContents.Count > index) {
        return m_tableOfContents[index];
      }
      throw new global::System.IndexOutOfRangeException();
    }
    public void ClearTableOfContents() {
      lock(TocResponseSyncLock){
        m_tableOfContents.Clear();
        updated = true;
      }
    }

    protected override void Write(pb::CodedOutputStream output) {
      lock(TocResponseSyncLock){
        // blockSize is written even when unset, as 0. Each entry then follows as its own
        // length-delimited field 2, one per entry, with an empty list adding nothing.
        output.writeUInt32(1, (int) blockSize);
        foreach (global::ELRONEX.Scba.G1.TocEntry element in m_tableOfContents) {
          output.writeMessage(2, element);
        }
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
      lock(TocResponseSyncLock){
        size = 0;
          // computeMessageSize is paired with writeMessage below, so each entry's size counts the
          // same bytes Write emits for it.
          size += pb::CodedOutputStream.computeUInt32Size(1, (int) blockSize);
        foreach (global::ELRONEX.Scba.G1.TocEntry element in m_tableOfContents) {
          size += pb::CodedOutputStream.computeMessageSize(2, element);
        }
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + unknownFieldsSize;
    }
    public static TocResponse ParseTocResponse(byte[] bytes) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes);
      return ParseTocResponse(input);
    }
    public static TocResponse ParseTocResponse(byte[] bytes, int offset, int length) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes, offset, length);
      return ParseTocResponse(input);
    }
    public static TocResponse ParseTocResponse(global::System.IO.Stream stream) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(stream);
      return ParseTocResponse(input);
    }

    private static TocResponse ParseTocResponse(pb::CodedInputStream input) {
      TocResponse _TocResponse = new TocResponse();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        int rawTag = tag;
        switch(rawTag){
          case 8: {
            _TocResponse.blockSize = (uint)input.readUInt32();
            break;
          }
          // Key 18 is field 2 with wire type 2 (length-delimited). readMessage parses the payload
          // with TocEntryBuilder and AddTableOfContentsItem appends it, so each repeated key adds
          // an entry rather than replacing one.
          case 18: {
            _TocResponse.AddTableOfContentsItem(input.readMessage<global::ELRONEX.Scba.G1.TocEntry>(new global::ELRONEX.Scba.G1.TocEntry.TocEntryBuilder()));
            break;
          }
          // Unrecognised keys go to ParseUnknownField; for example, key 24 is field 3, which this
          // class doesn't declare.
          default: {
            _TocResponse.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return _TocResponse;
    }
    private static readonly object TocResponseSyncLock = new object();
    #region NestedTypes
    public sealed class TocResponseBuilder : pb::MessageBuilder<TocResponse> {
      
      
      protected override TocResponse Parse(pb::CodedInputStream input) {
        return TocResponse.ParseTocResponse(input);
      }
    }
    #endregion
  }
  #endregion
  
}

#endregion Designer generated code
