/*
 * Defines wire-format messages for datalog exchange. DatalogInfo holds a list of nested Info
 * records, each with a block count, block size, purpose and name, and DatalogDataRequest carries a
 * single block number. Each message encodes itself through the aliased pb CodedOutputStream,
 * either bare or framed with a length varint and an address varint. Static Parse methods decode by
 * feeding a CodedInputStream into a tag loop. Setters and list mutators raise an updated flag that
 * invalidates a cached serialized size, and SerializedSize must produce that size before an output
 * stream is created for it.
 */
using pb = VarintEncodingBase;
namespace ELRONEX.Datalog {
  /// <summary>
  /// Message whose only declared field is field 1, written once for each Info entry in list order.
  /// Fields it does not recognise on parse go to ParseUnknownField and are emitted again through
  /// WriteUnknownFields after the list.
  /// </summary>
  public class DatalogInfo : pb::Message {
    /// <summary>
    /// Carried on the wire as a plain integer in Info field 3. A parsed number outside 0 to 5 is
    /// cast in unchanged and becomes an unnamed Purpose value.
    /// </summary>
    public enum Purpose {
      PURPOSE_NONE = 0,
      PURPOSE_DEBUG = 1,
      PURPOSE_PERIODIC = 2,
      PURPOSE_EVENT = 3,
      PURPOSE_CONFIG = 4,
      PURPOSE_END = 5,
    }

    /// <summary>
    /// The list is created here and the field is readonly, so m_info is never null and HasInfo,
    /// Write and SerializedSize need no null checks.
    /// </summary>
    public DatalogInfo() { m_info = new System.Collections.Generic.List<Info>(); }
    
    /// <summary>
    /// Static, so one lock serializes mutation and encoding across all DatalogInfo instances, not
    /// just this one. It is separate from Info's lock, and C# locks are re-entrant, so GetBytes can
    /// call WriteTo while holding it.
    /// </summary>
    private static readonly object DatalogInfoSyncLock = new object();
    
    public const int INFO_FIELD_NUMBER = 1;
    private readonly System.Collections.Generic.List<global::ELRONEX.Datalog.DatalogInfo.Info> m_info;
    
    /// <summary>
    /// Returns the live list rather than a copy, so enumerating it while the list changes makes the
    /// enumerator throw. Changes should go through the Add, Remove and Clear methods so that
    /// updated is raised.
    /// </summary>
    public System.Collections.Generic.IEnumerable<global::ELRONEX.Datalog.DatalogInfo.Info> info {
      get {
        return m_info;
      }
    }
    public bool HasInfo {
      get { return m_info.Count > 0; }
    }
    
    /// <summary>
    /// The same item can be added more than once and is then written once per occurrence. Raising
    /// updated forces the next SerializedSize to recount the list.
    /// </summary>
    public void AddInfoItem(Info item) {
      lock (DatalogInfoSyncLock) {
        m_info.Add(item);
        updated = true;
      }
    }

    /// <summary>
    /// Removes only the first equal occurrence. When the item is absent, nothing changes and
    /// updated keeps its previous value.
    /// </summary>
    public void RemoveInfoItem(Info item) {
      if (m_info.Contains(item)) {
        lock (DatalogInfoSyncLock) {
          m_info.Remove(item);
          updated = true;
        }
      }
    }

    /// <summary>
    /// An index equal to or above Count throws IndexOutOfRangeException. A negative index passes
    /// this check and reaches the List indexer, which throws ArgumentOutOfRangeException.
    /// </summary>
    public Info GetInfoAtIndex(int index) {
      if (m_info.Count > index) {
        return m_info[index];
      }
      throw new System.IndexOutOfRangeException();
    }
    
    public void ClearInfo() {
      lock (DatalogInfoSyncLock) {
        m_info.Clear();
        updated = true;
      }
    }
    
    /// <summary>
    /// SerializedSize has to run first because the stream is created for exactly that size.
    /// Flushing inside the lock pushes every buffered byte to output before another thread can
    /// encode.
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
      int size;
      pb::CodedOutputStream stream;
      lock (DatalogInfoSyncLock) {
        size = SerializedSize();
        stream = pb::CodedOutputStream.newInstance(output, size);
        Write(stream);
        stream.flush();
      }
    }

    /// <summary>
    /// Frames the message as a varint length, then a varint address, then the body. The length
    /// counts the address and body but not itself; for example, a 5-byte body with address 3 (one
    /// varint byte) gives size 6, and totalSize 7 once the one-byte length prefix is added.
    /// </summary>
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      int size;
      pb::CodedOutputStream stream;
      lock (DatalogInfoSyncLock) {
        size = SerializedSize()+pb::CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalSize = size;
        totalSize+=pb::CodedOutputStream.computeInt32SizeNoTag(size);
        stream = pb::CodedOutputStream.newInstance(output, totalSize);
        
        stream.writeInt32NoTag(size);stream.writeUInt32NoTag(address);
        Write(stream);
        stream.flush();
      }
    }

    /// <summary>
    /// Rewinding is needed because WriteTo leaves the position at the end. A single Read fills the
    /// whole array, since a MemoryStream returns all remaining bytes up to the requested count.
    /// </summary>
    public override byte[] GetBytes() {
      byte[] result;
      lock (DatalogInfoSyncLock) {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteTo(ms);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          result = new byte[ms.Length];
          ms.Read(result, 0, (int)ms.Length);
        }
        return result;
      }
    }

    /// <summary>
    /// Same copy-out as GetBytes, so the returned array begins with the length and address varints
    /// written by WriteDelimitedTo.
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
      byte[] result;
      lock (DatalogInfoSyncLock) {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          result = new byte[ms.Length];
          ms.Read(result, 0, (int)ms.Length);
        }
        return result;
      }
    }

    /// <summary>
    /// Each entry becomes its own field-1 record, so an empty list produces only the unknown-field
    /// bytes. The bytes written here must add up to what SerializedSize reported, since the stream
    /// was created with that size.
    /// </summary>
    protected override void Write(pb::CodedOutputStream output) {
lock (DatalogInfoSyncLock) {
      foreach (global::ELRONEX.Datalog.DatalogInfo.Info element in m_info) {
        output.writeMessage(1, element);
      }
      WriteUnknownFields(output);
}
    }
    
    /// <summary>
    /// -1 means no size has been computed yet; otherwise it holds the encoded size of the list
    /// alone.
    /// </summary>
    private int memoizedSerializedSize = -1;
    protected override int SerializedSize() {
      int tmp = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // The cached size is reused only while the list is empty and no add, remove or clear has run
      // since it was computed, as items may change on their own; unknown-field bytes are added fresh each call.
      if (size != -1 && !updated && m_info.Count == 0) return size + tmp;
      lock (DatalogInfoSyncLock) {
        // On a cache miss the size is recounted from zero, taking each entry's size as it is at
        // this moment.
        size = 0;
        foreach (global::ELRONEX.Datalog.DatalogInfo.Info element in m_info) {
          size += pb::CodedOutputStream.computeMessageSize(1, element);
        }
        memoizedSerializedSize = size;
        // Clearing updated under the lock is what lets later calls take the shortcut above.
        updated = false;
      }
      return size + tmp;
    }
    
    /// <summary>
    /// The public entry points wrap a whole array, an array slice (offset and length) or a stream
    /// in a CodedInputStream, and all share the private tag loop.
    /// </summary>
    public static DatalogInfo ParseDatalogInfo(byte[] bytes) {
      pb::CodedInputStream cin = pb::CodedInputStream.newInstance(bytes);
      return ParseDatalogInfo(cin);
    }
    public static DatalogInfo ParseDatalogInfo(byte[] bytes, int offset, int length) {
      pb::CodedInputStream cin = pb::CodedInputStream.newInstance(bytes, offset, length);
      return ParseDatalogInfo(cin);
    }

    public static DatalogInfo ParseDatalogInfo(System.IO.Stream stream) {
      pb::CodedInputStream cin = pb::CodedInputStream.newInstance(stream);
      return ParseDatalogInfo(cin);
    }
    
    /// <summary>
    /// Reads tags until readTag returns 0 at the end of input. Tag 10 is field 1 with wire type 2
    /// (1*8+2), a length-delimited nested Info decoded by InfoBuilder; repeated occurrences are
    /// appended in order. Every other tag goes to ParseUnknownField.
    /// </summary>
    private static DatalogInfo ParseDatalogInfo(pb::CodedInputStream input) {
      DatalogInfo result = new DatalogInfo();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 10: {
            result.AddInfoItem(input.readMessage<global::ELRONEX.Datalog.DatalogInfo.Info>(new global::ELRONEX.Datalog.DatalogInfo.Info.InfoBuilder()));
            break;
          }
          default: { 
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Raised by every list mutation and cleared only by SerializedSize; it is one of the
    /// conditions for reusing memoizedSerializedSize.
    /// </summary>
    private bool updated;

    /// <summary>
    /// Record with four optional fields. A null backing field, or a null or empty name, means
    /// absent, and only present fields are encoded.
    /// </summary>
    public class Info : pb::Message {
      public Info() {}
      /// <summary>
      /// Static, so it is shared by every Info instance, including every entry of every
      /// DatalogInfo.
      /// </summary>
      private static readonly object InfoSyncLock = new object();
      
      public const int BLOCKCOUNT_FIELD_NUMBER = 1;
      private uint? m_blockCount;
      public bool HasBlockCount {
        get { return m_blockCount != null; }
      }
      public void ClearBlockCount() {
        lock (InfoSyncLock) {
          m_blockCount = null;
          updated = true;
        }
      }
      /// <summary>
      /// Reads 0 when absent, so check HasBlockCount to tell 0 from unset. Any assignment to an
      /// unset field raises updated and makes it present, so assigning 0 causes field 1 to be
      /// written with 0.
      /// </summary>
      public uint blockCount {
        get { return m_blockCount ?? 0; }
        set {
          if (m_blockCount != value || m_blockCount == null) {
            lock (InfoSyncLock) {
              m_blockCount = value;
              updated = true;
            }
          }
        }
      }
      
      public const int BLOCKSIZE_FIELD_NUMBER = 2;
      private uint? m_blockSize;
      public bool HasBlockSize {
        get { return m_blockSize != null; }
      }
      public void ClearBlockSize() {
        lock (InfoSyncLock) {
          m_blockSize = null;
          updated = true;
        }
      }
      /// <summary>
      /// Same presence rules as blockCount: it reads 0 when absent, and any assignment to an unset
      /// field makes it present.
      /// </summary>
      public uint blockSize {
        get { return m_blockSize ?? 0; }
        set {
          if (m_blockSize != value || m_blockSize == null) {
            lock (InfoSyncLock) {
              m_blockSize = value;
              updated = true;
            }
          }
        }
      }
      
      public const int DATALOGPURPOSE_FIELD_NUMBER = 3;
      private global::ELRONEX.Datalog.DatalogInfo.Purpose? m_datalogPurpose;
      public bool HasDatalogPurpose {
        get { return m_datalogPurpose != null; }
      }
      /// <summary>
      /// Reads PURPOSE_NONE when absent. Assigning PURPOSE_NONE explicitly still makes the field
      /// present, so field 3 is then written with value 0.
      /// </summary>
      public global::ELRONEX.Datalog.DatalogInfo.Purpose datalogPurpose {
        get { return m_datalogPurpose ?? global::ELRONEX.Datalog.DatalogInfo.Purpose.PURPOSE_NONE; }
        set {
          if (m_datalogPurpose != value || m_datalogPurpose == null) {
            lock (InfoSyncLock) {
              m_datalogPurpose = value;
              updated = true;
            }
          }
        }
      }
      public void ClearDatalogPurpose() {
        lock (InfoSyncLock) {
          m_datalogPurpose = null;
          updated = true;
        }
      }
      
      public const int NAME_FIELD_NUMBER = 4;
      private string m_name;
      /// <summary>
      /// Presence depends on content, not assignment: null and the empty string both count as
      /// absent, so an empty name is never written.
      /// </summary>
      public bool HasName {
        get { return string.IsNullOrEmpty(m_name) == false; }
      }
      public string name {
        get { return m_name ?? string.Empty; }
        set {
          // Compares only the value, so assigning the same string again leaves updated and the
          // cached size untouched.
          if (m_name != value) {
            lock (InfoSyncLock) {
              m_name = value;
              updated = true;
            }
          }
        }
      }
      
      public override void WriteTo(System.IO.Stream output) {
        int size;
        pb::CodedOutputStream stream;
        lock (InfoSyncLock) {
          size = SerializedSize();
          stream = pb::CodedOutputStream.newInstance(output, size);
          Write(stream);
          stream.flush();
        }
      }
      
      /// <summary>
      /// Same length-then-address framing as DatalogInfo.WriteDelimitedTo, but held under
      /// InfoSyncLock.
      /// </summary>
      public override void WriteDelimitedTo(System.IO.Stream output, int address) {
        int size;
        pb::CodedOutputStream stream;
        lock (InfoSyncLock) {
          size = SerializedSize()+pb::CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalSize = size;
          totalSize+=pb::CodedOutputStream.computeInt32SizeNoTag(size);
          stream = pb::CodedOutputStream.newInstance(output, totalSize);
          
          stream.writeInt32NoTag(size);stream.writeUInt32NoTag(address);
          Write(stream);
          stream.flush();
        }
      }

      public override byte[] GetBytes() {
        byte[] result;
        lock (InfoSyncLock) {
          using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
            WriteTo(ms);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            result = new byte[ms.Length];
            ms.Read(result, 0, (int)ms.Length);
          }
          return result;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        byte[] result;
        lock (InfoSyncLock) {
          using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            result = new byte[ms.Length];
            ms.Read(result, 0, (int)ms.Length);
          }
          return result;
        }
      }

      /// <summary>
      /// Writes fields 1 to 4 in ascending order, each only when present. The uint values are cast
      /// to int in C#'s default unchecked context, which keeps the bits, so values above
      /// int.MaxValue reach the writer as negative ints.
      /// </summary>
      protected override void Write(pb::CodedOutputStream output) {
lock (InfoSyncLock) {
        if (HasBlockCount) {
          output.writeUInt32(1, (int) blockCount);
        }
        if (HasBlockSize) {
          output.writeUInt32(2, (int) blockSize);
        }
        if (HasDatalogPurpose) {
          output.writeEnum(3, (int) datalogPurpose);
        }
        if (HasName) {
          output.writeString(4, name);
        }
        WriteUnknownFields(output);
}
      }
      
      private int memoizedSerializedSize = -1;
      /// <summary>
      /// Unlike DatalogInfo, the cache is reused whenever updated is false, because every input is
      /// one of this object's own fields. Each branch mirrors a branch of Write.
      /// </summary>
      protected override int SerializedSize() {
        int tmp = UnknownFieldsSerializedSize;
        int size = memoizedSerializedSize;
        if (size != -1 && !updated) return size + tmp;
        lock (InfoSyncLock) {
          size = 0;
          if (HasBlockCount) {
            size += pb::CodedOutputStream.computeUInt32Size(1, (int) blockCount);
          }
          if (HasBlockSize) {
            size += pb::CodedOutputStream.computeUInt32Size(2, (int) blockSize);
          }
          if (HasDatalogPurpose) {
            size += pb::CodedOutputStream.computeEnumSize(3, (int) datalogPurpose);
          }
          if (HasName) {
            size += pb::CodedOutputStream.computeStringSize(4, name);
          }
          memoizedSerializedSize = size;
          updated = false;
        }
        return size + tmp;
      }
      
      public static Info ParseInfo(byte[] bytes) {
        pb::CodedInputStream cin = pb::CodedInputStream.newInstance(bytes);
        return ParseInfo(cin);
      }
      public static Info ParseInfo(byte[] bytes, int offset, int length) {
        pb::CodedInputStream cin = pb::CodedInputStream.newInstance(bytes, offset, length);
        return ParseInfo(cin);
      }

      public static Info ParseInfo(System.IO.Stream stream) {
        pb::CodedInputStream cin = pb::CodedInputStream.newInstance(stream);
        return ParseInfo(cin);
      }
      
      /// <summary>
      /// Each tag is the field number times 8 plus the wire type: 8, 16 and 24 are varints for
      /// fields 1 to 3, and 34 is the length-delimited string of field 4. A field that appears
      /// twice keeps its last value, because each case simply assigns through the setter.
      /// </summary>
      private static Info ParseInfo(pb::CodedInputStream input) {
        Info result = new Info();
        for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
          switch (tag) {
            case 8: {
              result.blockCount = (uint) input.readUInt32();
              break;
            }
            case 16: {
              result.blockSize = (uint) input.readUInt32();
              break;
            }
            case 24: {
              result.datalogPurpose = (global::ELRONEX.Datalog.DatalogInfo.Purpose) input.readEnum();
              break;
            }
            case 34: {
              result.name = input.readString();
              break;
            }
            default: { 
              result.ParseUnknownField(tag, input);
              break;
            }
          }
        }
        return result;
      }
      private bool updated;
      
      /// <summary>
      /// Adapter that lets readMessage build nested Info entries, as DatalogInfo's tag-10 case
      /// does.
      /// </summary>
      public sealed class InfoBuilder : pb::MessageBuilder<Info> {
        protected override Info Parse(pb::CodedInputStream input) {
          return Info.ParseInfo(input);
        }
      }
    }
  
    /// <summary>
    /// Same adapter for a top-level DatalogInfo, routing to its private tag loop.
    /// </summary>
    public sealed class DatalogInfoBuilder : pb::MessageBuilder<global::ELRONEX.Datalog.DatalogInfo> {
      protected override global::ELRONEX.Datalog.DatalogInfo Parse(pb::CodedInputStream input) {
        return global::ELRONEX.Datalog.DatalogInfo.ParseDatalogInfo(input);
      }
    }
  }
}

namespace ELRONEX.Datalog {
  /// <summary>
  /// Request message with one field, a block number. Unknown fields are carried through as in the
  /// other messages.
  /// </summary>
  public class DatalogDataRequest : pb::Message {
    public DatalogDataRequest() { }
    
    private static readonly object DatalogDataRequestSyncLock = new object();
    
    public const int BLOCKNUMBER_FIELD_NUMBER = 1;
    private uint? m_blockNumber;
    public bool HasBlockNumber {
      get { return m_blockNumber != null; }
    }
    /// <summary>
    /// Reads 0 when unset. As in Info, updated is raised when the value changes or the field was
    /// unset.
    /// </summary>
    public uint blockNumber {
      get { return m_blockNumber ?? 0; }
      set {
        if (m_blockNumber != value || m_blockNumber == null) {
          lock (DatalogDataRequestSyncLock) {
            m_blockNumber = value;
            updated = true;
          }
        }
      }
    }
    
    public override void WriteTo(System.IO.Stream output) {
      int size;
      pb::CodedOutputStream stream;
      lock (DatalogDataRequestSyncLock) {
        size = SerializedSize();
        stream = pb::CodedOutputStream.newInstance(output, size);
        Write(stream);
        stream.flush();
      }
    }

    /// <summary>
    /// Same prefix framing; for example, a 4-byte body with address 300 (two varint bytes) gives
    /// size 6 and totalSize 7.
    /// </summary>
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      int size;
      pb::CodedOutputStream stream;
      lock (DatalogDataRequestSyncLock) {
        size = SerializedSize()+pb::CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalSize = size;
        totalSize+=pb::CodedOutputStream.computeInt32SizeNoTag(size);
        stream = pb::CodedOutputStream.newInstance(output, totalSize);
        
        stream.writeInt32NoTag(size);stream.writeUInt32NoTag(address);
        Write(stream);
        stream.flush();
      }
    }

    public override byte[] GetBytes() {
      byte[] result;
      lock (DatalogDataRequestSyncLock) {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteTo(ms);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          result = new byte[ms.Length];
          ms.Read(result, 0, (int)ms.Length);
        }
        return result;
      }
    }

    public override byte[] GetBytesDelimited(int address) {
      byte[] result;
      lock (DatalogDataRequestSyncLock) {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          result = new byte[ms.Length];
          ms.Read(result, 0, (int)ms.Length);
        }
        return result;
      }
    }

    /// <summary>
    /// Field 1 is written without checking HasBlockNumber, so an unset request is encoded with
    /// block number 0, unlike Info, where absent fields are left out.
    /// </summary>
    protected override void Write(pb::CodedOutputStream output) {
lock (DatalogDataRequestSyncLock) {
      output.writeUInt32(1, (int) blockNumber);
      WriteUnknownFields(output);
}
    }
    
    private int memoizedSerializedSize = -1;
    protected override int SerializedSize() {
      int tmp = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      if (size != -1 && !updated) return size + tmp;
      lock (DatalogDataRequestSyncLock) {
        size = 0;
        // Counted unconditionally to match Write, so the stream size agrees with the bytes
        // produced even when the field is unset.
        size += pb::CodedOutputStream.computeUInt32Size(1, (int) blockNumber);
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + tmp;
    }
    
    public static DatalogDataRequest ParseDatalogDataRequest(byte[] bytes) {
      pb::CodedInputStream cin = pb::CodedInputStream.newInstance(bytes);
      return ParseDatalogDataRequest(cin);
    }
    public static DatalogDataRequest ParseDatalogDataRequest(byte[] bytes, int offset, int length) {
      pb::CodedInputStream cin = pb::CodedInputStream.newInstance(bytes, offset, length);
      return ParseDatalogDataRequest(cin);
    }

    public static DatalogDataRequest ParseDatalogDataRequest(System.IO.Stream stream) {
      pb::CodedInputStream cin = pb::CodedInputStream.newInstance(stream);
      return ParseDatalogDataRequest(cin);
    }
    
    /// <summary>
    /// Only tag 8 (field 1, varint) is recognised. Empty input leaves blockNumber unset, yet the
    /// request still encodes as 0 when written back.
    /// </summary>
    private static DatalogDataRequest ParseDatalogDataRequest(pb::CodedInputStream input) {
      DatalogDataRequest result = new DatalogDataRequest();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 8: {
            result.blockNumber = (uint) input.readUInt32();
            break;
          }
          default: { 
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return result;
    }
    private bool updated;
    
    /// <summary>
    /// Adapter that exposes the private tag loop through pb::MessageBuilder.
    /// </summary>
    public sealed class DatalogDataRequestBuilder : pb::MessageBuilder<DatalogDataRequest> {
      protected override DatalogDataRequest Parse(pb::CodedInputStream input) {
        return DatalogDataRequest.ParseDatalogDataRequest(input);
      }
    }
  }
}
