/*
 * Defines four varint-encoded messages for datalog transfer. The first is a list of entries, each
 * holding a block count, block size, purpose and name. The second is a request with one block
 * number, the third a response with a block number and raw bytes, and the fourth a periodic record
 * of a nested time, a session id and int readings. Every class works the same way: setters and
 * list edits set an `updated` flag under a static per-class lock, and SerializedSize recounts and
 * memoizes the body length when that flag is set. WriteTo, WriteDelimitedTo and the GetBytes pair
 * call SerializedSize before Write, so the coded output stream is created with the size already
 * known. Parsing runs the other way: static Parse methods wrap bytes or a stream in a
 * CodedInputStream and read tags until a zero tag, sending known tags to the setters and the rest
 * to ParseUnknownField.
 */
#pragma warning disable 1591, 0612, 3021

namespace ELRONEX.Datalog {
  #region Messages
  /// <summary>
  /// Holds a list of Info entries as repeated field 1, each written as its own length-delimited
  /// nested message. Add, Remove and Clear are the only members that change the list, and each of
  /// them sets updated.
  /// </summary>
  public class DatalogInfo : VarintEncodingBase.Message {
    #region Enums
      /// <summary>
      /// Stored in field 3 of Info as its plain integer. PURPOSE_NONE (0) is also what
      /// datalogPurpose reports when no purpose was set.
      /// </summary>
      public enum Purpose {
            PURPOSE_NONE = 0,
            PURPOSE_DEBUG = 1,
            PURPOSE_PERIODIC = 2,
            PURPOSE_EVENT = 3,
            PURPOSE_CONFIG = 4,
            PURPOSE_END = 5,
          }
    #endregion
    /// <summary>
    /// The reference is readonly, so the list is only ever changed in place. Every change made here
    /// sets updated, which makes the next SerializedSize recount.
    /// </summary>
    private readonly System.Collections.Generic.List<DatalogInfo.Info> m_info = new System.Collections.Generic.List<DatalogInfo.Info>();
    public const int INFO_FIELD_NUMBER = 1;
    /// <summary>
    /// Returns the live list, not a copy. An enumeration in progress fails with
    /// InvalidOperationException if the list is changed before it finishes.
    /// </summary>
    public System.Collections.Generic.IEnumerable<DatalogInfo.Info> info { 
      get { return m_info; }
    }
    /// <summary>
    /// True once at least one entry exists. An empty list writes nothing for field 1, so an empty
    /// DatalogInfo encodes to zero body bytes plus any unknown fields.
    /// </summary>
    public bool HasInfo { 
      get { return (m_info.Count > 0); }
    }
    /// <summary>
    /// Appends without checking for an equal entry, so an entry added twice is written twice and
    /// counted twice.
    /// </summary>
    public void AddInfoItem(DatalogInfo.Info item) {
      lock(DatalogInfoSyncLock) {
        m_info.Add(item);
        updated = true;
      }
    }
    /// <summary>
    /// List.Remove takes out only the first matching entry. When the item is absent, nothing
    /// changes and updated keeps its old value.
    /// </summary>
    public void RemoveInfoItem(DatalogInfo.Info item) {
      if (m_info.Contains(item)) {
        lock(DatalogInfoSyncLock) {
          m_info.Remove(item);
          updated = true;
        }
      }
    }
    /// <summary>
    /// The check guards only the upper end. A negative index passes it and reaches the list
    /// indexer, which throws ArgumentOutOfRangeException rather than IndexOutOfRangeException.
    /// </summary>
    public DatalogInfo.Info GetInfoAtIndex(int index) {
      if (m_info.Count > index) {
        return m_info[index];
      }
      throw new System.IndexOutOfRangeException();
    }
    /// <summary>
    /// Sets updated even when the list was already empty.
    /// </summary>
    public void ClearInfo() {
      lock(DatalogInfoSyncLock) {
        m_info.Clear();
        updated = true;
      }
    }
    #region Object Serialization / Deserialization 
    /// <summary>
    /// SerializedSize runs before the stream is created, so the coded stream is given the exact
    /// body length. The output holds the body only, with no length prefix and no address.
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
      lock(DatalogInfoSyncLock) {
        int cachedSize = SerializedSize();
        VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, cachedSize);
        Write(output2);
        output2.flush();
      }
    }
    /// <summary>
    /// Writes a frame of a varint length, then a varint address, then the body. The length covers
    /// the address and the body but not itself. Example: a 5-byte body with address 3 has a 1-byte
    /// address varint, so cachedSize is 6, its own varint takes 1 byte, and 7 bytes are written in
    /// all.
    /// </summary>
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock(DatalogInfoSyncLock) {
        // The address is sized and written with the unsigned varint calls, while the length prefix
        // uses the signed ones.
        int cachedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalByteSize = cachedSize;
        totalByteSize += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(cachedSize);
        VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, totalByteSize);
        output2.writeInt32NoTag(cachedSize);
        output2.writeUInt32NoTag(address);
        Write(output2);
        output2.flush();
      }
    }
    /// <summary>
    /// C# lock is re-entrant, so taking the same lock again in WriteTo, SerializedSize and Write on
    /// this thread does not block. The memory stream is rewound and copied into an array of exactly
    /// its length.
    /// </summary>
    public override byte[] GetBytes() {
      lock(DatalogInfoSyncLock) {
        byte[] bytes;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteTo(ms);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }
    /// <summary>
    /// Same as GetBytes but goes through WriteDelimitedTo, so the array begins with the length and
    /// address varints.
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
      lock(DatalogInfoSyncLock) {
        byte[] bytes;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }
    /// <summary>
    /// Entries go out under field 1 in list order, and unknown fields kept from parsing always come
    /// after them.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock(DatalogInfoSyncLock) {
        foreach (DatalogInfo.Info element in m_info) {
          output.writeMessage(1, element);
        }
        base.WriteUnknownFields(output);
      }
    }
    #endregion
    #region Size Calculators
    /// <summary>
    /// -1 means the size has never been counted. Any other value is the body size from the last
    /// recount, with unknown fields left out.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// With one or more entries the memo is never reused, so each call walks the whole list. In
    /// protobuf encoding each entry's share is its tag, its length varint and the entry's own size.
    /// </summary>
    protected override int SerializedSize() {
      var unknownFieldsSize = base.UnknownFieldsSerializedSize;
      int cached = memoizedSerializedSize;
      // The cache is used only while nothing has changed since the last count and the list is
      // empty, as its items can change on their own. Unknown fields are added on each call,
      // outside the cache, because they are not tracked by `updated`.
      if (cached != -1 && !updated && m_info.Count == 0) {
        return cached + unknownFieldsSize;
      }
      lock(DatalogInfoSyncLock) {
        // Recounts from zero and then clears updated, so an unchanged empty list can reuse the
        // memo on the next call.
        cached = 0;
        foreach (DatalogInfo.Info element in m_info) {
          cached += VarintEncodingBase.CodedOutputStream.computeMessageSize(1, element);
        }
        memoizedSerializedSize = cached;
        updated = false;
      }
      return cached + unknownFieldsSize;
    }
    #endregion
        
    #region Serialization Stubs
    /// <summary>
    /// The three public overloads only wrap their input in a CodedInputStream. They all share the
    /// private loop below.
    /// </summary>
    public static DatalogInfo ParseDatalogInfo(byte[] bytes) {
      return ParseDatalogInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }

    public static DatalogInfo ParseDatalogInfo(byte[] bytes, int offset, int length) {
      return ParseDatalogInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }

    public static DatalogInfo ParseDatalogInfo(System.IO.Stream stream) {
      return ParseDatalogInfo(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (1 × 8 + 2), a length-delimited entry read through
    /// InfoBuilder. Every other tag goes to ParseUnknownField. Entries are added through
    /// AddInfoItem, so the result comes back with updated set and its first size call recounts.
    /// </summary>
    private static DatalogInfo ParseDatalogInfo(VarintEncodingBase.CodedInputStream input) {
      DatalogInfo output = new DatalogInfo();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 10: {
            output.AddInfoItem(input.readMessage(new Info.InfoBuilder()));
            break;
          }
          default: {
            output.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return output;
    }
    #endregion

    #region Nested Definitions
    /// <summary>
    /// Up to four optional fields, each backed by a nullable value (or, for the name, a non-empty
    /// string). Only fields that are set are written or counted, and the order is always field 1 to
    /// field 4.
    /// </summary>
    public class Info : VarintEncodingBase.Message {
      /// <summary>
      /// This flag belongs to the entry itself, separate from the outer list's flag. Each entry
      /// memoizes and recounts its own size.
      /// </summary>
      private bool updated;
      public Info() {
      }
      private int memoizedSerializedSize = -1;
      public const int BLOCKCOUNT_FIELD_NUMBER = 1;
      /// <summary>
      /// null means unset. The getter reports 0 when unset, so HasBlockCount is the only way to
      /// tell an unset count from a stored 0.
      /// </summary>
      private uint? m_blockCount;
      public const int BLOCKSIZE_FIELD_NUMBER = 2;
      private uint? m_blockSize;
      public const int DATALOGPURPOSE_FIELD_NUMBER = 3;
      private DatalogInfo.Purpose? m_datalogPurpose;
      public const int NAME_FIELD_NUMBER = 4;
      private string m_name;
      public bool HasBlockCount {
        get {
          return m_blockCount != null;
        }
      }
      /// <summary>
      /// Returns the field to unset, so Write omits field 1. Setting 0 instead keeps the field and
      /// writes a zero.
      /// </summary>
      public void ClearBlockCount() {
        lock (InfoSyncLock) {
          m_blockCount = default(uint?);
          updated = true;
        }
      }
      /// <summary>
      /// The setter skips the lock and the flag when the value is unchanged. Setting 0 on an unset
      /// field still stores it, because null compares unequal to 0 and the field becomes set.
      /// </summary>
      public uint blockCount {
        get {
          return m_blockCount ?? 0;
        } 
        set { 
          if (m_blockCount != value) {
            lock(InfoSyncLock) {
              m_blockCount = value;
              updated = true;
            }
          }
        }
      }
      public bool HasBlockSize {
        get {
          return m_blockSize != null;
        }
      }
      public void ClearBlockSize() {
        lock (InfoSyncLock) {
          m_blockSize = default(uint?);
          updated = true;
        }
      }
      /// <summary>
      /// Behaves like blockCount but for field 2: unset reads as 0, and assigning any value, 0
      /// included, makes the field set.
      /// </summary>
      public uint blockSize {
        get {
          return m_blockSize ?? 0;
        } 
        set { 
          if (m_blockSize != value) {
            lock(InfoSyncLock) {
              m_blockSize = value;
              updated = true;
            }
          }
        }
      }
      public bool HasDatalogPurpose {
        get {
          return m_datalogPurpose != null;
        }
      }
      /// <summary>
      /// Unset reads as PURPOSE_NONE. A parsed number outside 0–5 is kept as an unnamed enum value,
      /// because a C# enum holds any integer of its underlying type.
      /// </summary>
      public DatalogInfo.Purpose datalogPurpose {
        get {
          return m_datalogPurpose ?? DatalogInfo.Purpose.PURPOSE_NONE;
        } 
        set { 
          if (m_datalogPurpose != value) {
            lock(InfoSyncLock) {
              m_datalogPurpose = value;
              updated = true;
            }
          }
        }
      }
      public void ClearDatalogPurpose() {
        lock (InfoSyncLock) {
          m_datalogPurpose = default(DatalogInfo.Purpose?);
          updated = true;
        }
      }
      /// <summary>
      /// Set means non-null and non-empty. An empty string therefore counts as unset and is neither
      /// written nor counted.
      /// </summary>
      public bool HasName {
        get { return !string.IsNullOrEmpty(m_name); }
      }
      /// <summary>
      /// The getter never returns null. Assigning null or an empty string both leave HasName false,
      /// and field 4 is then dropped from the output.
      /// </summary>
      public string name {
        get {
          return (!string.IsNullOrEmpty(m_name)) ? m_name : string.Empty;
        }
        set { 
          if (m_name != value) {
            lock(InfoSyncLock) {
              m_name = value;
              updated = true;
            }
          }
        }
      }

      #region Serialization
      /// <summary>
      /// Same flow as the outer WriteTo, but this entry's size and fields are guarded by
      /// InfoSyncLock.
      /// </summary>
      public override void WriteTo(System.IO.Stream output) {
        lock(InfoSyncLock) {
          int cachedSize = SerializedSize();
          VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, cachedSize);
          Write(output2);
          output2.flush();
        }
      }
      public override void WriteDelimitedTo(System.IO.Stream output, int address) {
        lock(InfoSyncLock) {
          int cachedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalByteSize = cachedSize;
          totalByteSize += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(cachedSize);
          VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, totalByteSize);
          output2.writeInt32NoTag(cachedSize);
          output2.writeUInt32NoTag(address);
          Write(output2);
          output2.flush();
        }
      }
      public override byte[] GetBytes() {
        lock(InfoSyncLock) {
          byte[] bytes;
          using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
            WriteTo(ms);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
          }
          return bytes;
        }
      }
      public override byte[] GetBytesDelimited(int address) {
        lock(InfoSyncLock) {
          byte[] bytes;
          using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
          }
          return bytes;
        }
      }
      /// <summary>
      /// Fields are written in field-number order, each only if its Has check passes. The uint
      /// values are cast to int for the writer.
      /// </summary>
      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
        lock(InfoSyncLock) {
          if (HasBlockCount) {
            output.writeUInt32(1, (int)blockCount);
          }
          if (HasBlockSize) {
            output.writeUInt32(2, (int)blockSize);
          }
          if (HasDatalogPurpose) {
            output.writeEnum(3, (int)datalogPurpose);
          }
          if (HasName) {
            output.writeString(4, name);
          }
          base.WriteUnknownFields(output);
        }
      }
      #endregion
      #region Size Calculators
      /// <summary>
      /// The memo is reused whenever updated is false. All four fields are plain values changed
      /// only through setters and Clear methods that set the flag. Each field costs its tag plus a
      /// varint, or plus a length and the UTF-8 bytes for the name.
      /// </summary>
      protected override int SerializedSize() {
        var unknownFieldsSize = base.UnknownFieldsSerializedSize;
        int cached = memoizedSerializedSize;
        if (cached != -1 && !updated) {
          return cached + unknownFieldsSize;
        }
        lock(InfoSyncLock) {
          cached = 0;
          if (HasBlockCount) {
            cached += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)blockCount);
          }
          if (HasBlockSize) {
            cached += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)blockSize);
          }
          if (HasDatalogPurpose) {
            cached += VarintEncodingBase.CodedOutputStream.computeEnumSize(3, (int)datalogPurpose);
          }
          if (HasName) {
            cached += VarintEncodingBase.CodedOutputStream.computeStringSize(4, name);
          }
          memoizedSerializedSize = cached;
          updated = false;
        }
        return cached + unknownFieldsSize;
      }
      #endregion
      /// <summary>
      /// Lets the parse loop of DatalogInfo read a nested entry through readMessage, whose Parse
      /// override leads to ParseInfo.
      /// </summary>
      public sealed class InfoBuilder : VarintEncodingBase.MessageBuilder<DatalogInfo.Info> {
        protected override Info Parse(VarintEncodingBase.CodedInputStream input) { return ParseInfo(input); }
      }
            
      #region Serialization Stubs
      public static DatalogInfo.Info ParseInfo(byte[] bytes) {
        return ParseInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }

      public static DatalogInfo.Info ParseInfo(byte[] bytes, int offset, int length) {
        return ParseInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }

      public static DatalogInfo.Info ParseInfo(System.IO.Stream stream) {
        return ParseInfo(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }

      /// <summary>
      /// Tag 8 is field 1 as a varint (1 × 8 + 0), 16 is field 2, 24 is field 3 as an enum, and 34
      /// is field 4 as a length-delimited string (4 × 8 + 2). When a tag repeats, the later value
      /// overwrites the earlier one.
      /// </summary>
      private static DatalogInfo.Info ParseInfo(VarintEncodingBase.CodedInputStream input) {
      var output = new Info();
          for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
            switch (tag) {
              case 8:{
                output.blockCount = (uint)input.readUInt32();
                break;
              }
              case 16: {
                output.blockSize = (uint)input.readUInt32();
                break;
              }
              case 24: {
                output.datalogPurpose = (DatalogInfo.Purpose)input.readEnum();
                break;
              }
              case 34: {
                output.name = input.readString();
                break;
              }
              default: {
                output.ParseUnknownField(tag, input);
                break;
              }
            }
          }
          return output;        }
      #endregion
      #region Dirty Serialization / Deserialization 
      /// <summary>
      /// Static, so one lock object is shared by every Info instance. Serializing one entry
      /// therefore blocks edits to every other entry on other threads.
      /// </summary>
      private static readonly object InfoSyncLock = new object(); 

      #endregion
    }

    /// <summary>
    /// Lets an enclosing message read a DatalogInfo as a nested field through readMessage.
    /// </summary>
    public sealed class DatalogInfoBuilder : VarintEncodingBase.MessageBuilder<DatalogInfo> {
      protected override DatalogInfo Parse(VarintEncodingBase.CodedInputStream input) { return ParseDatalogInfo(input); }
    }
    #endregion
    #region Dirty Serialization / Deserialization 
    /// <summary>
    /// Set by every list change and cleared by SerializedSize after a recount.
    /// </summary>
    private bool updated;
    public DatalogInfo() {
    }
    /// <summary>
    /// Static, so all DatalogInfo instances share this lock. It is a different object from
    /// InfoSyncLock, so holding it does not hold any entry's own lock.
    /// </summary>
    private static readonly object DatalogInfoSyncLock = new object(); 

    #endregion
  }

  /// <summary>
  /// Carries one block number in field 1.
  /// </summary>
  public class DatalogDataRequest : VarintEncodingBase.Message {
    private bool updated;
    public DatalogDataRequest() {
    }
    private int memoizedSerializedSize = -1;
    public const int BLOCKNUMBER_FIELD_NUMBER = 1;
    /// <summary>
    /// null means unset, and the getter then reports 0.
    /// </summary>
    private uint? m_blockNumber;
    public bool HasBlockNumber {
      get {
        return m_blockNumber != null;
      }
    }
    public uint blockNumber {
      get {
        return m_blockNumber ?? 0;
      } 
      set { 
        if (m_blockNumber != value) {
          lock(DatalogDataRequestSyncLock) {
            m_blockNumber = value;
            updated = true;
          }
        }
      }
    }

    #region Serialization
    public override void WriteTo(System.IO.Stream output) {
      lock(DatalogDataRequestSyncLock) {
        int cachedSize = SerializedSize();
        VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, cachedSize);
        Write(output2);
        output2.flush();
      }
    }
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock(DatalogDataRequestSyncLock) {
        int cachedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalByteSize = cachedSize;
        totalByteSize += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(cachedSize);
        VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, totalByteSize);
        output2.writeInt32NoTag(cachedSize);
        output2.writeUInt32NoTag(address);
        Write(output2);
        output2.flush();
      }
    }
    public override byte[] GetBytes() {
      lock(DatalogDataRequestSyncLock) {
        byte[] bytes;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteTo(ms);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }
    public override byte[] GetBytesDelimited(int address) {
      lock(DatalogDataRequestSyncLock) {
        byte[] bytes;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }
    /// <summary>
    /// Field 1 is written without a HasBlockNumber check. An unset number goes out as 0, and
    /// parsing that output gives a message whose HasBlockNumber is true.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock(DatalogDataRequestSyncLock) {
        output.writeUInt32(1, (int)blockNumber);
        base.WriteUnknownFields(output);
      }
    }
    #endregion
    #region Size Calculators
    /// <summary>
    /// Always counts field 1, matching Write. Example: block number 300 needs a 2-byte varint plus
    /// a 1-byte tag, so the body is 3 bytes.
    /// </summary>
    protected override int SerializedSize() {
      var unknownFieldsSize = base.UnknownFieldsSerializedSize;
      int cached = memoizedSerializedSize;
      if (cached != -1 && !updated) {
        return cached + unknownFieldsSize;
      }
      lock(DatalogDataRequestSyncLock) {
        cached = 0;
        cached += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)blockNumber);
        memoizedSerializedSize = cached;
        updated = false;
      }
      return cached + unknownFieldsSize;
    }
    #endregion
    public sealed class DatalogDataRequestBuilder : VarintEncodingBase.MessageBuilder<DatalogDataRequest> {
      protected override DatalogDataRequest Parse(VarintEncodingBase.CodedInputStream input) { return ParseDatalogDataRequest(input); }
    }
        
    #region Serialization Stubs
    public static DatalogDataRequest ParseDatalogDataRequest(byte[] bytes) {
      return ParseDatalogDataRequest(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }

    public static DatalogDataRequest ParseDatalogDataRequest(byte[] bytes, int offset, int length) {
      return ParseDatalogDataRequest(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }

    public static DatalogDataRequest ParseDatalogDataRequest(System.IO.Stream stream) {
      return ParseDatalogDataRequest(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Tag 8 is field 1 as a varint. Any other tag is kept through ParseUnknownField.
    /// </summary>
    private static DatalogDataRequest ParseDatalogDataRequest(VarintEncodingBase.CodedInputStream input) {
    var output = new DatalogDataRequest();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 8:{
            output.blockNumber = (uint)input.readUInt32();
            break;
          }
          default: {
            output.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return output;    }
    #endregion
    #region Dirty Serialization / Deserialization 
    private static readonly object DatalogDataRequestSyncLock = new object(); 

    #endregion
  }

  /// <summary>
  /// Carries a block number in field 2 and raw block bytes in field 3; no field 1 is defined.
  /// </summary>
  public class DatalogDataResponse : VarintEncodingBase.Message {
    private bool updated;
    public DatalogDataResponse() {
    }
    private int memoizedSerializedSize = -1;
    public const int BLOCKNUMBER_FIELD_NUMBER = 2;
    private uint? m_blockNumber;
    public const int BLOCKDATA_FIELD_NUMBER = 3;
    /// <summary>
    /// Holds the array passed to the setter itself, not a copy.
    /// </summary>
    private byte[] m_blockData;
    public bool HasBlockNumber {
      get {
        return m_blockNumber != null;
      }
    }
    public uint blockNumber {
      get {
        return m_blockNumber ?? 0;
      } 
      set { 
        if (m_blockNumber != value) {
          lock(DatalogDataResponseSyncLock) {
            m_blockNumber = value;
            updated = true;
          }
        }
      }
    }
    public bool HasBlockData {
      get { return m_blockData != null; }
    }
    /// <summary>
    /// The getter returns a new empty array when unset. The setter compares references, so
    /// assigning a different array with the same contents still sets updated.
    /// </summary>
    public byte[] blockData {
      get { return m_blockData ?? new byte[0]; }
      set { 
        if (m_blockData != value) {
          lock(DatalogDataResponseSyncLock) {
            m_blockData = value;
            updated = true;
          }
        }
      }
    }

    #region Serialization
    public override void WriteTo(System.IO.Stream output) {
      lock(DatalogDataResponseSyncLock) {
        int cachedSize = SerializedSize();
        VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, cachedSize);
        Write(output2);
        output2.flush();
      }
    }
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock(DatalogDataResponseSyncLock) {
        int cachedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalByteSize = cachedSize;
        totalByteSize += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(cachedSize);
        VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, totalByteSize);
        output2.writeInt32NoTag(cachedSize);
        output2.writeUInt32NoTag(address);
        Write(output2);
        output2.flush();
      }
    }
    public override byte[] GetBytes() {
      lock(DatalogDataResponseSyncLock) {
        byte[] bytes;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteTo(ms);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }
    public override byte[] GetBytesDelimited(int address) {
      lock(DatalogDataResponseSyncLock) {
        byte[] bytes;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }
    /// <summary>
    /// Both fields are written without Has checks. An unset number goes out as 0 and unset data as
    /// an empty bytes field, so a parsed copy always reports both fields as set.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock(DatalogDataResponseSyncLock) {
        output.writeUInt32(2, (int)blockNumber);
        output.writeBytes(3, blockData);
        base.WriteUnknownFields(output);
      }
    }
    #endregion
    #region Size Calculators
    /// <summary>
    /// Example: block number 1 with 4 data bytes. Field 2 costs 1 tag byte plus 1 varint byte,
    /// which is 2. Field 3 costs 1 tag byte plus 1 length byte plus 4 data bytes, which is 6. The
    /// body is 8 bytes.
    /// </summary>
    protected override int SerializedSize() {
      var unknownFieldsSize = base.UnknownFieldsSerializedSize;
      int cached = memoizedSerializedSize;
      if (cached != -1 && !updated) {
        return cached + unknownFieldsSize;
      }
      lock(DatalogDataResponseSyncLock) {
        cached = 0;
        cached += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)blockNumber);
        cached += VarintEncodingBase.CodedOutputStream.computeBytesSize(3, blockData);
        memoizedSerializedSize = cached;
        updated = false;
      }
      return cached + unknownFieldsSize;
    }
    #endregion
    public sealed class DatalogDataResponseBuilder : VarintEncodingBase.MessageBuilder<DatalogDataResponse> {
      protected override DatalogDataResponse Parse(VarintEncodingBase.CodedInputStream input) { return ParseDatalogDataResponse(input); }
    }
        
    #region Serialization Stubs
    public static DatalogDataResponse ParseDatalogDataResponse(byte[] bytes) {
      return ParseDatalogDataResponse(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }

    public static DatalogDataResponse ParseDatalogDataResponse(byte[] bytes, int offset, int length) {
      return ParseDatalogDataResponse(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }

    public static DatalogDataResponse ParseDatalogDataResponse(System.IO.Stream stream) {
      return ParseDatalogDataResponse(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Tag 16 is field 2 as a varint, and 26 is field 3 as length-delimited bytes (3 × 8 + 2).
    /// </summary>
    private static DatalogDataResponse ParseDatalogDataResponse(VarintEncodingBase.CodedInputStream input) {
    var output = new DatalogDataResponse();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 16:{
            output.blockNumber = (uint)input.readUInt32();
            break;
          }
          case 26: {
            output.blockData = input.readBytes();
            break;
          }
          default: {
            output.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return output;    }
    #endregion
    #region Dirty Serialization / Deserialization 
    private static readonly object DatalogDataResponseSyncLock = new object(); 

    #endregion
  }

  /// <summary>
  /// Holds an optional nested time in field 1, an optional session id in field 2 and repeated int32
  /// readings in field 3.
  /// </summary>
  public class DatalogPeriodic : VarintEncodingBase.Message {
    private bool updated;
    public DatalogPeriodic() {
    }
    /// <summary>
    /// Keeps readings in the order they arrive, duplicates included.
    /// </summary>
    private readonly System.Collections.Generic.List<int> m_sensorValues = new System.Collections.Generic.List<int>();
    private int memoizedSerializedSize = -1;
    public const int UTCTIME_FIELD_NUMBER = 1;
    /// <summary>
    /// The nested message is held by reference. Changes made inside that object do not set updated
    /// here.
    /// </summary>
    private UtcTimeUnix m_utcTime;
    public const int SESSIONID_FIELD_NUMBER = 2;
    private uint? m_sessionID;
    public const int SENSORVALUES_FIELD_NUMBER = 3;
    public bool HasUtcTime {
      // A reference null check: UtcTimeUnix defines no == operator.
      get { return m_utcTime != null; }
    }
    /// <summary>
    /// The setter compares references, so assigning the same object again does nothing. Assigning
    /// null makes HasUtcTime false, and field 1 is then dropped.
    /// </summary>
    public UtcTimeUnix utcTime {
      get { return m_utcTime; }
      set { 
        if (m_utcTime != value) {
          lock(DatalogPeriodicSyncLock) {
            m_utcTime = value;
            updated = true;
          }
        }
      }
    }
    public bool HasSessionID {
      get {
        return m_sessionID != null;
      }
    }
    /// <summary>
    /// Returns the session id to unset, so field 2 is left out of Write and out of the size.
    /// </summary>
    public void ClearSessionID() {
      lock (DatalogPeriodicSyncLock) {
        m_sessionID = default(uint?);
        updated = true;
      }
    }
    /// <summary>
    /// Unset reads as 0. Assigning any value, 0 included, makes the field set, as with the other
    /// nullable fields.
    /// </summary>
    public uint sessionID {
      get {
        return m_sessionID ?? 0;
      } 
      set { 
        if (m_sessionID != value) {
          lock(DatalogPeriodicSyncLock) {
            m_sessionID = value;
            updated = true;
          }
        }
      }
    }
    public System.Collections.Generic.IEnumerable<int> sensorValues { 
      get { return m_sensorValues; }
    }
    /// <summary>
    /// True once at least one reading is stored. An empty list adds no bytes for field 3.
    /// </summary>
    public bool HasSensorValues { 
      get { return (m_sensorValues.Count > 0); }
    }
    public void AddSensorValuesItem(int item) {
      lock(DatalogPeriodicSyncLock) {
        m_sensorValues.Add(item);
        updated = true;
      }
    }
    /// <summary>
    /// Removes only the first occurrence of the value. Example: [5, 7, 5] with 5 removed becomes
    /// [7, 5].
    /// </summary>
    public void RemoveSensorValuesItem(int item) {
      if (m_sensorValues.Contains(item)) {
        lock(DatalogPeriodicSyncLock) {
          m_sensorValues.Remove(item);
          updated = true;
        }
      }
    }
    /// <summary>
    /// Only the upper end is checked. A negative index reaches the list indexer and throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int GetSensorValuesAtIndex(int index) {
      if (m_sensorValues.Count > index) {
        return m_sensorValues[index];
      }
      throw new System.IndexOutOfRangeException();
    }
    /// <summary>
    /// Sets updated even when no readings were stored.
    /// </summary>
    public void ClearSensorValues() {
      lock(DatalogPeriodicSyncLock) {
        m_sensorValues.Clear();
        updated = true;
      }
    }

    #region Serialization
    /// <summary>
    /// Same flow as the other WriteTo methods, using this class's shared lock.
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
      lock(DatalogPeriodicSyncLock) {
        int cachedSize = SerializedSize();
        VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, cachedSize);
        Write(output2);
        output2.flush();
      }
    }
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock(DatalogPeriodicSyncLock) {
        int cachedSize = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalByteSize = cachedSize;
        totalByteSize += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(cachedSize);
        VarintEncodingBase.CodedOutputStream output2 = VarintEncodingBase.CodedOutputStream.newInstance(output, totalByteSize);
        output2.writeInt32NoTag(cachedSize);
        output2.writeUInt32NoTag(address);
        Write(output2);
        output2.flush();
      }
    }
    public override byte[] GetBytes() {
      lock(DatalogPeriodicSyncLock) {
        byte[] bytes;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteTo(ms);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }
    public override byte[] GetBytesDelimited(int address) {
      lock(DatalogPeriodicSyncLock) {
        byte[] bytes;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }
    /// <summary>
    /// Each reading is written with its own tag 24 (unpacked), in list order, after the optional
    /// time and session id.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock(DatalogPeriodicSyncLock) {
        if (HasUtcTime) {
          output.writeMessage(1, utcTime);
        }
        if (HasSessionID) {
          output.writeUInt32(2, (int)sessionID);
        }
        foreach (int element in m_sensorValues) {
          output.writeInt32(3, element);
        }
        base.WriteUnknownFields(output);
      }
    }
    #endregion
    #region Size Calculators
    /// <summary>
    /// Each reading costs one tag byte plus its varint. Tag 24 fits in one byte, hence 1 × Count.
    /// Example: readings 1 and -1 take 1 and 10 varint bytes, because a negative int32 is
    /// sign-extended to ten bytes, plus 2 tag bytes, 13 in all.
    /// </summary>
    protected override int SerializedSize() {
      var unknownFieldsSize = base.UnknownFieldsSerializedSize;
      int cached = memoizedSerializedSize;
      if (cached != -1 && !updated) {
        return cached + unknownFieldsSize;
      }
      lock(DatalogPeriodicSyncLock) {
        cached = 0;
        if (HasUtcTime) {
          cached += VarintEncodingBase.CodedOutputStream.computeMessageSize(1, utcTime);
        }
        if (HasSessionID) {
          cached += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)sessionID);
        }
        int dataSize = 0;
        foreach (int element in m_sensorValues) {
          dataSize += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(element);
        }
        cached += dataSize;
        cached += 1 * m_sensorValues.Count;
        memoizedSerializedSize = cached;
        updated = false;
      }
      return cached + unknownFieldsSize;
    }
    #endregion
    public sealed class DatalogPeriodicBuilder : VarintEncodingBase.MessageBuilder<DatalogPeriodic> {
      protected override DatalogPeriodic Parse(VarintEncodingBase.CodedInputStream input) { return ParseDatalogPeriodic(input); }
    }
        
    #region Serialization Stubs
    public static DatalogPeriodic ParseDatalogPeriodic(byte[] bytes) {
      return ParseDatalogPeriodic(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }

    public static DatalogPeriodic ParseDatalogPeriodic(byte[] bytes, int offset, int length) {
      return ParseDatalogPeriodic(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }

    public static DatalogPeriodic ParseDatalogPeriodic(System.IO.Stream stream) {
      return ParseDatalogPeriodic(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Tag 10 is the time message, 16 the session id, 24 one unpacked reading, and 26 a packed run
    /// of readings. Both reading forms append, so a message that mixes them keeps the readings in
    /// the order they appear.
    /// </summary>
    private static DatalogPeriodic ParseDatalogPeriodic(VarintEncodingBase.CodedInputStream input) {
    var output = new DatalogPeriodic();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 10:{
            output.utcTime = input.readMessage(new UtcTimeUnix.UtcTimeUnixBuilder());
            break;
          }
          case 16: {
            output.sessionID = (uint)input.readUInt32();
            break;
          }
          case 24: {
            output.AddSensorValuesItem(input.readInt32());
            break;
          }
          case 26: {
            // The packed run starts with its byte length. pushLimit stops reads at the end of the
            // run and returns the outer limit, which popLimit restores so the next tags are read
            // against the enclosing bounds.
            int length = (int)input.readRawVarint32();
            int oldLimit = input.pushLimit(length);
            while (input.getBytesUntilLimit() > 0) {
              output.AddSensorValuesItem(input.readInt32());
            }
            input.popLimit(oldLimit);
            break;
          }
          default: {
            output.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return output;    }
    #endregion
    #region Dirty Serialization / Deserialization 
    /// <summary>
    /// Static, so one lock object is shared by every DatalogPeriodic instance.
    /// </summary>
    private static readonly object DatalogPeriodicSyncLock = new object(); 

    #endregion
  }

  #endregion
}
