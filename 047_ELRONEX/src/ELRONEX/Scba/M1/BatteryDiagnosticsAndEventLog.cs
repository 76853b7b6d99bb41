/*
 * Defines four message types, each holding one to three optional fields (byte arrays, unsigned
 * integers or a bool), that are written to and read from a tag-and-varint wire format through the
 * VarintEncodingBase stream classes. Setters and Clear methods record presence and set an updated
 * flag, and SerializedSize caches the known-field byte count until that flag is set again. WriteTo
 * and WriteDelimitedTo compute the size first, create a CodedOutputStream of that size, and then
 * call Write; GetBytes and GetBytesDelimited run those through a MemoryStream. Parsing reads tags
 * until readTag returns 0 and dispatches each tag to a setter or to the base class's unknown-field
 * handling. Each class has one static lock shared by all of its instances, and the nested locking
 * relies on Monitor being re-entrant.
 */
using System.IO;
using System.Runtime;
namespace ELRONEX.Scba.M1 {
  /// <summary>
  /// Carries one optional byte-array field, number 1; absence is tracked by a null m_data, not by
  /// an empty array.
  /// </summary>
  public class BatteryDiagnostics : VarintEncodingBase.Message {
    #region Class Members
    /// <summary>
    /// Set by every setter and Clear method and reset by SerializedSize; while it is false and the
    /// memo is not -1, the cached size is reused.
    /// </summary>
    private bool updated = false;
    public BatteryDiagnostics() { }
    /// <summary>
    /// -1 means no size has been computed yet; it holds only the known fields' size, since the
    /// unknown-field size is added fresh on each call.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Static, so every BatteryDiagnostics instance shares this one lock, and serializing one
    /// instance blocks writers on all others. Monitor locks are re-entrant, which lets WriteTo call
    /// SerializedSize and Write while already holding it.
    /// </summary>
    private static readonly object BatteryDiagnosticsSyncLock = new object();
    /// <summary>
    /// Lets the generic MessageBuilder base produce this type by forwarding its input stream to the
    /// private parser.
    /// </summary>
    public sealed class BatteryDiagnosticsBuilder : VarintEncodingBase.MessageBuilder<BatteryDiagnostics> {
      protected override BatteryDiagnostics Parse(VarintEncodingBase.CodedInputStream input) {
        return ParseBatteryDiagnostics(input);
      }
    }
    #endregion
    #region From Message
    /// <summary>
    /// Field number 1 with wire type 2 (length-delimited) gives the tag 1&lt;&lt;3|2 = 10 that the
    /// parser switches on.
    /// </summary>
    public const int DATA_FIELD_NUMBER = 1;
    #region Class Members
    #region Constructors and Data Members
    private byte[] m_data;
    #endregion //Constructors and Data Members
    #region Properties
    /// <summary>
    /// Presence test used by Write and SerializedSize; an assigned empty array counts as present
    /// and is written as a zero-length field.
    /// </summary>
    public bool HasData {
      get { return m_data != null; }
    }
    /// <summary>
    /// Marks the cache stale so that the next SerializedSize no longer counts this field's bytes.
    /// </summary>
    public void ClearData() {
      lock (BatteryDiagnosticsSyncLock) {
        m_data = null;
        updated = true;
      }
    }
    #endregion //Properties
    #endregion //Class Members
    #region Instance Function
    #region Properties
    public byte[] data {
      // Returns a new empty array when absent, so callers must check HasData to tell unset from
      // empty.
      get { return m_data ?? new byte[0]; }
      set {
        // Array != compares references, so only assigning a different array marks the size stale;
        // changing the contents of the current array in place leaves updated as it was.
        if (m_data != value) {
          lock (BatteryDiagnosticsSyncLock) {
            m_data = value;
            updated = true;
          }
        }
      }
    }
    #endregion //Properties
    #endregion //Instance Function
    #endregion //From Message
    #region From AbstractMessageLite
    public override void WriteTo(Stream output) {
      lock (BatteryDiagnosticsSyncLock) {
        // The size is computed before anything is written so that the CodedOutputStream is created
        // with the exact body length.
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    /// <summary>
    /// Frames the output as a length prefix, then the address varint, then the body, and the prefix
    /// counts the address as well. For an empty message and address 5, size = 0 + 1 = 1 and the
    /// buffer is 1 + 1 = 2 bytes, the prefix and then the address.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address) {
      lock (BatteryDiagnosticsSyncLock) {
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize = size + VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    /// <summary>
    /// Serializes into a MemoryStream and copies the result out; the stream is rewound first
    /// because WriteTo leaves the position at the end.
    /// </summary>
    public override byte[] GetBytes() {
      lock (BatteryDiagnosticsSyncLock) {
        byte[] dataBuffer;
        using (MemoryStream ms = new MemoryStream()) {
          this.WriteTo(ms);
          ms.Seek(0, SeekOrigin.Begin);
          dataBuffer = new byte[ms.Length];
          // Length is cast to int, so this copy assumes the message fits in an int-sized array.
          ms.Read(dataBuffer, 0, (int)ms.Length);
        }
        return dataBuffer;
      }
    }
    /// <summary>
    /// Same copy-out as GetBytes but with the delimited framing, so the result starts with the
    /// length prefix and then the address.
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
      lock (BatteryDiagnosticsSyncLock) {
        byte[] dataBuffer;
        using (MemoryStream ms = new MemoryStream()) {
          this.WriteDelimitedTo(ms, address);
          ms.Seek(0, SeekOrigin.Begin);
          dataBuffer = new byte[ms.Length];
          ms.Read(dataBuffer, 0, (int)ms.Length);
        }
        return dataBuffer;
      }
    }
    /// <summary>
    /// Writes the field only when present, then any unknown fields, in the same order that
    /// SerializedSize counts them.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (BatteryDiagnosticsSyncLock) {
        if (HasData) {
          output.writeBytes(1, data);
        }
        WriteUnknownFields(output);
      }
    }
    protected override int SerializedSize() {
      // The unknown-field size is read outside the memo, so it is never cached and reflects the
      // base state at each call.
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int currentMemoizedSize = memoizedSerializedSize;
      // Fast path: the memo and the flag are read without taking the lock.
      if (currentMemoizedSize != -1 && !updated) {
        return currentMemoizedSize + unknownFieldsSize;
      }
      lock (BatteryDiagnosticsSyncLock) {
        // Recomputes from zero under the lock; with no data present, the known-field size is 0 and
        // only unknown fields count.
        currentMemoizedSize = 0;
        if (HasData) {
          currentMemoizedSize += VarintEncodingBase.CodedOutputStream.computeBytesSize(1, data);
        }
        memoizedSerializedSize = currentMemoizedSize;
        // Cleared only after the memo is stored, so later calls take the fast path until a setter
        // or Clear runs again.
        updated = false;
      }
      return (currentMemoizedSize + unknownFieldsSize);
    }
    /// <summary>
    /// These public overloads wrap a whole array, a slice or a stream in a CodedInputStream, and
    /// all three share one parser.
    /// </summary>
    public static BatteryDiagnostics ParseBatteryDiagnostics(byte[] bytes) {
      return (BatteryDiagnostics)ParseBatteryDiagnostics(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    public static BatteryDiagnostics ParseBatteryDiagnostics(byte[] bytes, int offset, int length) {
      return (BatteryDiagnostics)ParseBatteryDiagnostics(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    public static BatteryDiagnostics ParseBatteryDiagnostics(Stream stream) {
      return (BatteryDiagnostics)ParseBatteryDiagnostics(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
    /// <summary>
    /// Builds a new instance and applies each field through its setter, which also sets updated so
    /// that the first size query recomputes.
    /// </summary>
    private static BatteryDiagnostics ParseBatteryDiagnostics(VarintEncodingBase.CodedInputStream input) {
      BatteryDiagnostics data = new BatteryDiagnostics();
      int tag;
      // readTag returning 0 ends the loop, which is how the end of input is detected.
      while ((tag = input.readTag()) != 0) {
        switch (tag) {
          // Tag 10 is field 1 as length-delimited bytes; if the field appears more than once, the
          // last value replaces the earlier ones.
          case 10: {
            data.data = input.readBytes();
            break;
          }
          default: {
            // Any other tag, including field 1 with a different wire type, goes to the base's
            // unknown-field handling, whose contents WriteUnknownFields and
            // UnknownFieldsSerializedSize later include.
            data.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return data;
    }
    #endregion //From AbstractMessageLite
  }
  /// <summary>
  /// Holds one optional unsigned integer, field 1, with the same caching, locking and framing
  /// scheme as BatteryDiagnostics but under its own static lock.
  /// </summary>
  public class EventLogInfo : VarintEncodingBase.Message {
    #region Class Members
    private bool updated = false;
    public EventLogInfo() { }
    private int memoizedSerializedSize = -1;
    private static readonly object EventLogInfoSyncLock = new object();
    public sealed class EventLogInfoBuilder : VarintEncodingBase.MessageBuilder<EventLogInfo> {
      protected override EventLogInfo Parse(VarintEncodingBase.CodedInputStream input) {
        return ParseEventLogInfo(input);
      }
    }
    #endregion
    #region From Message
    /// <summary>
    /// Field 1 as a varint gives the tag 1&lt;&lt;3|0 = 8.
    /// </summary>
    public const int SIZE_FIELD_NUMBER = 1;
    #region Class Members
    #region Constructors and Data Members
    /// <summary>
    /// Nullable so that an explicit 0 can be told apart from unset; only a present value is
    /// written.
    /// </summary>
    private uint? m_size;
    #endregion //Constructors and Data Members
    #region Properties
    public bool HasSize {
      get { return m_size != null; }
    }
    public void ClearSize() {
      lock (EventLogInfoSyncLock) {
        m_size = null;
        updated = true;
      }
    }
    #endregion //Properties
    #endregion //Class Members
    #region Instance Function
    #region Properties
    public uint size {
      get { return m_size ?? 0; }
      set {
        // Lifted comparison: null != 0 is true, so assigning 0 to an unset field makes it present
        // and marks the cache stale, while reassigning the current value does nothing.
        if (m_size != value) {
          lock (EventLogInfoSyncLock) {
            m_size = value;
            updated = true;
          }
        }
      }
    }
    #endregion //Properties
    #endregion //Instance Function
    #endregion //From Message
    #region From AbstractMessageLite
    public override void WriteTo(Stream output) {
      lock (EventLogInfoSyncLock) {
        // This local named size hides the size property inside this method; it holds the byte
        // count, not the field value.
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    public override void WriteDelimitedTo(Stream output, int address) {
      lock (EventLogInfoSyncLock) {
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize = size + VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    public override byte[] GetBytes() {
      lock (EventLogInfoSyncLock) {
        byte[] dataBuffer;
        using (MemoryStream ms = new MemoryStream()) {
          this.WriteTo(ms);
          ms.Seek(0, SeekOrigin.Begin);
          dataBuffer = new byte[ms.Length];
          ms.Read(dataBuffer, 0, (int)ms.Length);
        }
        return dataBuffer;
      }
    }
    public override byte[] GetBytesDelimited(int address) {
      lock (EventLogInfoSyncLock) {
        byte[] dataBuffer;
        using (MemoryStream ms = new MemoryStream()) {
          this.WriteDelimitedTo(ms, address);
          ms.Seek(0, SeekOrigin.Begin);
          dataBuffer = new byte[ms.Length];
          ms.Read(dataBuffer, 0, (int)ms.Length);
        }
        return dataBuffer;
      }
    }
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (EventLogInfoSyncLock) {
        if (HasSize) {
          // The uint is cast to int to match the writer's signature, and SerializedSize uses the
          // same cast, so both agree on the byte count.
          output.writeUInt32(1, (int)size);
        }
        WriteUnknownFields(output);
      }
    }
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int currentMemoizedSize = memoizedSerializedSize;
      if (currentMemoizedSize != -1 && !updated) {
        return currentMemoizedSize + unknownFieldsSize;
      }
      lock (EventLogInfoSyncLock) {
        currentMemoizedSize = 0;
        if (HasSize) {
          currentMemoizedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)size);
        }
        memoizedSerializedSize = currentMemoizedSize;
        updated = false;
      }
      return (currentMemoizedSize + unknownFieldsSize);
    }
    public static EventLogInfo ParseEventLogInfo(byte[] bytes) {
      return (EventLogInfo)ParseEventLogInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    public static EventLogInfo ParseEventLogInfo(byte[] bytes, int offset, int length) {
      return (EventLogInfo)ParseEventLogInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    public static EventLogInfo ParseEventLogInfo(Stream stream) {
      return (EventLogInfo)ParseEventLogInfo(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
    private static EventLogInfo ParseEventLogInfo(VarintEncodingBase.CodedInputStream input) {
      EventLogInfo data = new EventLogInfo();
      int tag;
      while ((tag = input.readTag()) != 0) {
        switch (tag) {
          case 8: {
            // Tag 8 reads a varint and casts it back to uint, mirroring the int cast on the write
            // side.
            data.size = (uint)input.readUInt32();
            break;
          }
          default: {
            data.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return data;
    }
    #endregion //From AbstractMessageLite
  }
  /// <summary>
  /// Holds three optional fields: two unsigned integers (fields 1 and 2) and a byte array (field
  /// 3). Each has its own presence test, but all of them share one updated flag and one memoized
  /// size.
  /// </summary>
  public class EventLogData : VarintEncodingBase.Message {
    #region Class Members
    private bool updated = false;
    public EventLogData() { }
    private int memoizedSerializedSize = -1;
    private static readonly object EventLogDataSyncLock = new object();
    public sealed class EventLogDataBuilder : VarintEncodingBase.MessageBuilder<EventLogData> {
      protected override EventLogData Parse(VarintEncodingBase.CodedInputStream input) {
        return ParseEventLogData(input);
      }
    }
    #endregion
    #region From Message
    public const int OFFSET_FIELD_NUMBER = 1;
    #region Class Members
    #region Constructors and Data Members
    /// <summary>
    /// Nullable, like m_count, so that an explicit 0 is written while an unset value is skipped.
    /// </summary>
    private uint? m_offset;
    #endregion //Constructors and Data Members
    #region Properties
    public bool HasOffset {
      get { return m_offset != null; }
    }
    public void ClearOffset() {
      lock (EventLogDataSyncLock) {
        m_offset = null;
        updated = true;
      }
    }
    #endregion //Properties
    #endregion //Class Members
    #region Instance Function
    #region Properties
    public uint offset {
      get { return m_offset ?? 0; }
      set {
        if (m_offset != value) {
          lock (EventLogDataSyncLock) {
            m_offset = value;
            updated = true;
          }
        }
      }
    }
    #endregion //Properties
    #endregion //Instance Function
    #region Class Members
    /// <summary>
    /// Field 2 as a varint gives the tag 2&lt;&lt;3|0 = 16.
    /// </summary>
    public const int COUNT_FIELD_NUMBER = 2;
    #region Constructors and Data Members
    private uint? m_count;
    #endregion //Constructors and Data Members
    #region Properties
    public bool HasCount {
      get { return m_count != null; }
    }
    public void ClearCount() {
      lock (EventLogDataSyncLock) {
        m_count = null;
        updated = true;
      }
    }
    #endregion //Properties
    #endregion //Class Members
    #region Instance Function
    #region Properties
    public uint count {
      get { return m_count ?? 0; }
      set {
        if (m_count != value) {
          lock (EventLogDataSyncLock) {
            m_count = value;
            updated = true;
          }
        }
      }
    }
    #endregion //Properties
    #endregion //Instance Function
    #region Class Members
    /// <summary>
    /// Field 3 as length-delimited bytes gives the tag 3&lt;&lt;3|2 = 26.
    /// </summary>
    public const int DATA_FIELD_NUMBER = 3;
    #region Constructors and Data Members
    private byte[] m_data;
    #endregion //Constructors and Data Members
    #region Properties
    public bool HasData {
      get { return m_data != null; }
    }
    public void ClearData() {
      lock (EventLogDataSyncLock) {
        m_data = null;
        updated = true;
      }
    }
    #endregion //Properties
    #endregion //Class Members
    #region Instance Function
    #region Properties
    public byte[] data {
      get { return m_data ?? new byte[0]; }
      set {
        // Reference comparison again: only a different array marks the cached size stale.
        if (m_data != value) {
          lock (EventLogDataSyncLock) {
            m_data = value;
            updated = true;
          }
        }
      }
    }
    #endregion //Properties
    #endregion //Instance Function
    #endregion //From Message
    #region From AbstractMessageLite
    public override void WriteTo(Stream output) {
      lock (EventLogDataSyncLock) {
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    public override void WriteDelimitedTo(Stream output, int address) {
      lock (EventLogDataSyncLock) {
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize = size + VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    public override byte[] GetBytes() {
      lock (EventLogDataSyncLock) {
        byte[] dataBuffer;
        using (MemoryStream ms = new MemoryStream()) {
          this.WriteTo(ms);
          ms.Seek(0, SeekOrigin.Begin);
          dataBuffer = new byte[ms.Length];
          ms.Read(dataBuffer, 0, (int)ms.Length);
        }
        return dataBuffer;
      }
    }
    public override byte[] GetBytesDelimited(int address) {
      lock (EventLogDataSyncLock) {
        byte[] dataBuffer;
        using (MemoryStream ms = new MemoryStream()) {
          this.WriteDelimitedTo(ms, address);
          ms.Seek(0, SeekOrigin.Begin);
          dataBuffer = new byte[ms.Length];
          ms.Read(dataBuffer, 0, (int)ms.Length);
        }
        return dataBuffer;
      }
    }
    /// <summary>
    /// Fields are written in ascending number order 1, 2, 3 and then the unknown fields; absent
    /// fields are skipped entirely, so an empty instance writes only unknown fields.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (EventLogDataSyncLock) {
        if (HasOffset) {
          output.writeUInt32(1, (int)offset);
        }
        if (HasCount) {
          output.writeUInt32(2, (int)count);
        }
        if (HasData) {
          output.writeBytes(3, data);
        }
        WriteUnknownFields(output);
      }
    }
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int currentMemoizedSize = memoizedSerializedSize;
      if (currentMemoizedSize != -1 && !updated) {
        return currentMemoizedSize + unknownFieldsSize;
      }
      lock (EventLogDataSyncLock) {
        // Each present field adds its own tagged size; for example, offset 1 and count 2 with no
        // data gives 2 + 2 = 4 bytes, one tag byte plus one value byte each.
        currentMemoizedSize = 0;
        if (HasOffset) {
          currentMemoizedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)offset);
        }
        if (HasCount) {
          currentMemoizedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (int)count);
        }
        if (HasData) {
          currentMemoizedSize += VarintEncodingBase.CodedOutputStream.computeBytesSize(3, data);
        }
        memoizedSerializedSize = currentMemoizedSize;
        updated = false;
      }
      return (currentMemoizedSize + unknownFieldsSize);
    }
    public static EventLogData ParseEventLogData(byte[] bytes) {
      return (EventLogData)ParseEventLogData(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    /// <summary>
    /// The offset parameter here is the slice start within bytes and is unrelated to the offset
    /// field.
    /// </summary>
    public static EventLogData ParseEventLogData(byte[] bytes, int offset, int length) {
      return (EventLogData)ParseEventLogData(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    public static EventLogData ParseEventLogData(Stream stream) {
      return (EventLogData)ParseEventLogData(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
    private static EventLogData ParseEventLogData(VarintEncodingBase.CodedInputStream input) {
      EventLogData data = new EventLogData();
      int tag;
      while ((tag = input.readTag()) != 0) {
        // Tags 8, 16 and 26 map to fields 1, 2 and 3; fields may arrive in any order because each
        // case only sets its own property.
        switch (tag) {
          case 8: {
            data.offset = (uint)input.readUInt32();
            break;
          }
          case 16: {
            data.count = (uint)input.readUInt32();
            break;
          }
          case 26: {
            data.data = input.readBytes();
            break;
          }
          default: {
            data.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return data;
    }
    #endregion //From AbstractMessageLite
  }
  /// <summary>
  /// Holds one optional bool, field 1, with the same write, size and parse scheme as the other
  /// messages.
  /// </summary>
  public class EventLogErase : VarintEncodingBase.Message {
    #region Class Members
    private bool updated = false;
    public EventLogErase() { }
    private int memoizedSerializedSize = -1;
    private static readonly object EventLogEraseSyncLock = new object();
    public sealed class EventLogEraseBuilder : VarintEncodingBase.MessageBuilder<EventLogErase> {
      protected override EventLogErase Parse(VarintEncodingBase.CodedInputStream input) {
        return ParseEventLogErase(input);
      }
    }
    #endregion
    #region From Message
    public const int KEEPCURRENTINCIDENTID_FIELD_NUMBER = 1;
    #region Class Members
    #region Constructors and Data Members
    /// <summary>
    /// Nullable so that an explicit false is sent on the wire while unset sends nothing; the getter
    /// maps unset to false.
    /// </summary>
    private bool? m_keepCurrentIncidentId;
    #endregion //Constructors and Data Members
    #region Properties
    public bool HasKeepCurrentIncidentId {
      get { return m_keepCurrentIncidentId != null; }
    }
    public void ClearKeepCurrentIncidentId() {
      lock (EventLogEraseSyncLock) {
        m_keepCurrentIncidentId = null;
        updated = true;
      }
    }
    #endregion //Properties
    #endregion //Class Members
    #region Instance Function
    #region Properties
    public bool keepCurrentIncidentId {
      get { return m_keepCurrentIncidentId ?? false; }
      set {
        // Assigning false to an unset field still counts as a change, since null != false is true.
        if (m_keepCurrentIncidentId != value) {
          lock (EventLogEraseSyncLock) {
            m_keepCurrentIncidentId = value;
            updated = true;
          }
        }
      }
    }
    #endregion //Properties
    #endregion //Instance Function
    #endregion //From Message
    #region From AbstractMessageLite
    public override void WriteTo(Stream output) {
      lock (EventLogEraseSyncLock) {
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    public override void WriteDelimitedTo(Stream output, int address) {
      lock (EventLogEraseSyncLock) {
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize = size + VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalBufferSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    public override byte[] GetBytes() {
      lock (EventLogEraseSyncLock) {
        byte[] dataBuffer;
        using (MemoryStream ms = new MemoryStream()) {
          this.WriteTo(ms);
          ms.Seek(0, SeekOrigin.Begin);
          dataBuffer = new byte[ms.Length];
          ms.Read(dataBuffer, 0, (int)ms.Length);
        }
        return dataBuffer;
      }
    }
    public override byte[] GetBytesDelimited(int address) {
      lock (EventLogEraseSyncLock) {
        byte[] dataBuffer;
        using (MemoryStream ms = new MemoryStream()) {
          this.WriteDelimitedTo(ms, address);
          ms.Seek(0, SeekOrigin.Begin);
          dataBuffer = new byte[ms.Length];
          ms.Read(dataBuffer, 0, (int)ms.Length);
        }
        return dataBuffer;
      }
    }
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (EventLogEraseSyncLock) {
        if (HasKeepCurrentIncidentId) {
          // Written as a varint bool under tag 8, and only when present.
          output.writeBool(1, keepCurrentIncidentId);
        }
        WriteUnknownFields(output);
      }
    }
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int currentMemoizedSize = memoizedSerializedSize;
      if (currentMemoizedSize != -1 && !updated) {
        return currentMemoizedSize + unknownFieldsSize;
      }
      lock (EventLogEraseSyncLock) {
        currentMemoizedSize = 0;
        if (HasKeepCurrentIncidentId) {
          // Counted under the same presence check as in Write, so the size and the written bytes
          // match.
          currentMemoizedSize += VarintEncodingBase.CodedOutputStream.computeBoolSize(1, keepCurrentIncidentId);
        }
        memoizedSerializedSize = currentMemoizedSize;
        updated = false;
      }
      return (currentMemoizedSize + unknownFieldsSize);
    }
    public static EventLogErase ParseEventLogErase(byte[] bytes) {
      return (EventLogErase)ParseEventLogErase(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    public static EventLogErase ParseEventLogErase(byte[] bytes, int offset, int length) {
      return (EventLogErase)ParseEventLogErase(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    public static EventLogErase ParseEventLogErase(Stream stream) {
      return (EventLogErase)ParseEventLogErase(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
    private static EventLogErase ParseEventLogErase(VarintEncodingBase.CodedInputStream input) {
      EventLogErase data = new EventLogErase();
      int tag;
      while ((tag = input.readTag()) != 0) {
        switch (tag) {
          // Tag 8 is field 1 as a varint; readBool supplies the value.
          case 8: {
            data.keepCurrentIncidentId = input.readBool();
            break;
          }
          default: {
            data.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return data;
    }
    #endregion //From AbstractMessageLite
  }
}
