/*
 * Defines two message types that encode themselves as tagged varint fields through
 * VarintEncodingBase: one holds hours, minutes, seconds and milliseconds as int fields, the other
 * holds a single unsigned time value. Setters raise an updated flag, and SerializedSize recomputes
 * and caches the field size only when that flag is set. WriteTo and WriteDelimitedTo get that size
 * first, pass it to a new coded output stream, and then call Write. The delimited form puts a
 * varint length and a varint address before the fields. Parsing reads tags until readTag returns
 * 0, sends known tags to the property setters, and stores any other tag as an unknown field, which
 * Write and SerializedSize also include.
 */
namespace ELRONEX
{
  
  public class UtcTime : VarintEncodingBase.Message {
    /// <summary>
    /// The lock is static, so all UtcTime instances share it and a write on one instance blocks
    /// writes on every other. Nested calls such as GetBytes into WriteTo into SerializedSize take
    /// the same lock again on the same thread, and C# lock allows that.
    /// </summary>
    private static readonly object UtcTimeSyncLock = new object();
    /// <summary>
    /// Each setter that changes a value sets this flag, and SerializedSize clears it after
    /// recomputing, so true means the cached size is stale.
    /// </summary>
    private bool updated;
    /// <summary>
    /// Nullable backing fields let HasHours tell "never set" apart from zero, while the getter
    /// reports 0 in both cases.
    /// </summary>
    private int? m_hours;
    private int? m_minutes;
    private int? m_seconds;
    private int? m_milliseconds;
    
    public const int HOURS_FIELD_NUMBER = 1;
    public bool HasHours {
      get { return m_hours.HasValue; }
    }
    public int hours {
      get { return m_hours ?? 0; }
      set {
        // The comparison runs before the lock, so assigning the current value skips the lock and
        // keeps the cache valid; the first assignment of 0 still counts, because null != 0 is
        // true.
        if (m_hours != value) {
          lock (UtcTimeSyncLock) {
            m_hours = value;
            updated = true;
          }
        }
      }
    }
    
    public const int MINUTES_FIELD_NUMBER = 2;
    public bool HasMinutes {
      get { return m_minutes.HasValue; }
    }
    public int minutes {
      get { return m_minutes ?? 0; }
      set {
        if (m_minutes != value) {
          lock (UtcTimeSyncLock) {
            m_minutes = value;
            updated = true;
          }
        }
      }
    }
    
    public const int SECONDS_FIELD_NUMBER = 3;
    public bool HasSeconds {
      get { return m_seconds.HasValue; }
    }
    public int seconds {
      get { return m_seconds ?? 0; }
      set {
        if (m_seconds != value) {
          lock (UtcTimeSyncLock) {
            m_seconds = value;
            updated = true;
          }
        }
      }
    }
    
    public const int MILLISECONDS_FIELD_NUMBER = 4;
    public bool HasMilliseconds {
      get { return m_milliseconds.HasValue; }
    }
    public int milliseconds {
      get { return m_milliseconds ?? 0; }
      set {
        if (m_milliseconds != value) {
          lock (UtcTimeSyncLock) {
            m_milliseconds = value;
            updated = true;
          }
        }
      }
    }
    
    public override void WriteTo(System.IO.Stream output) {
      lock (UtcTimeSyncLock) {
        // The size is computed under the same lock that Write uses, so no setter can change a
        // field between sizing and writing.
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock (UtcTimeSyncLock) {
        // The length prefix counts the address and the fields but not its own bytes: if the fields
        // take 8 bytes and the address varint takes 2, size is 10 and a one-byte prefix makes
        // totalSize 11.
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalSize = size + VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    
    public override byte[] GetBytes() {
      lock (UtcTimeSyncLock) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
          WriteTo(stream);
          // WriteTo leaves the position at the end, so the stream is rewound before its whole
          // length is copied out.
          stream.Seek(0L, System.IO.SeekOrigin.Begin);
          byte[] bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int)stream.Length);
          return bytes;
        }
      }
    }
    
    public override byte[] GetBytesDelimited(int address) {
      lock (UtcTimeSyncLock) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
          WriteDelimitedTo(stream, address);
          stream.Seek(0L, System.IO.SeekOrigin.Begin);
          byte[] bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int)stream.Length);
          return bytes;
        }
      }
    }
    
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (UtcTimeSyncLock) {
        // All four fields are written every time, including unset ones, which go out as 0; after a
        // round trip through ParseUtcTime, HasHours and the other Has properties are therefore
        // true.
        output.writeInt32(1, hours);
        output.writeInt32(2, minutes);
        output.writeInt32(3, seconds);
        output.writeInt32(4, milliseconds);
        WriteUnknownFields(output);
      }
    }
    /// <summary>
    /// -1 marks a size that has never been computed, so the first SerializedSize call on a new
    /// instance always does the full calculation.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    protected override int SerializedSize() {
      // The unknown-field size is read on every call and is never cached, so fields added by
      // ParseUnknownField are counted even on a cache hit.
      int unknownSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // A cache hit returns without taking the lock.
      if (size != -1 && !updated) return size + unknownSize;
      
      lock (UtcTimeSyncLock) {
        size = 0;
        size += VarintEncodingBase.CodedOutputStream.computeInt32Size(1, hours);
        size += VarintEncodingBase.CodedOutputStream.computeInt32Size(2, minutes);
        size += VarintEncodingBase.CodedOutputStream.computeInt32Size(3, seconds);
        size += VarintEncodingBase.CodedOutputStream.computeInt32Size(4, milliseconds);
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + unknownSize;
    }
    
    public static UtcTime ParseUtcTime(byte[] bytes) {
      return ParseUtcTime(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    
    public static UtcTime ParseUtcTime(byte[] bytes, int offset, int length) {
      return ParseUtcTime(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    
    public static UtcTime ParseUtcTime(System.IO.Stream stream) {
      return ParseUtcTime(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
    
    private static UtcTime ParseUtcTime(VarintEncodingBase.CodedInputStream input) {
      UtcTime message = new UtcTime();
      // A tag is the field number shifted left by 3 plus the wire type; with varint type 0, fields
      // 1 to 4 give 8, 16, 24 and 32, and the same number with any other wire type goes to the
      // default branch.
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 8:
            // Values are assigned through the properties, so updated is set; if a tag repeats, the
            // last value wins.
            message.hours = input.readInt32();
            break;
          case 16:
            message.minutes = input.readInt32();
            break;
          case 24:
            message.seconds = input.readInt32();
            break;
          case 32:
            message.milliseconds = input.readInt32();
            break;
          default:
            message.ParseUnknownField(tag, input);
            break;
        }
      }
      return message;
    }
    
    /// <summary>
    /// Lets the generic MessageBuilder base parse a UtcTime by delegating to the private parser,
    /// which this nested class can reach.
    /// </summary>
    public sealed class UtcTimeBuilder : VarintEncodingBase.MessageBuilder<UtcTime> {
      protected override UtcTime Parse(VarintEncodingBase.CodedInputStream input) {
        return UtcTime.ParseUtcTime(input);
      }
    }
  }
  
  
  public class UtcTimeUnix : VarintEncodingBase.Message {
    /// <summary>
    /// This lock is separate from the UtcTime lock, but it is shared by every UtcTimeUnix instance.
    /// </summary>
    private static readonly object UtcTimeUnixSyncLock = new object();
    private bool updated;
    private uint? m_time;
    
    public const int TIME_FIELD_NUMBER = 1;
    public bool HasTime {
      get { return m_time.HasValue; }
    }
    /// <summary>
    /// Clearing makes Write and SerializedSize leave out field 1; updated is set even if the field
    /// was already unset, which forces a recompute.
    /// </summary>
    public void ClearTime() {
      lock (UtcTimeUnixSyncLock) {
        m_time = null;
        updated = true;
      }
    }
    public uint time {
      get { return m_time ?? 0u; }
      set {
        // uint? compared with uint: an unset field differs from any value, so the first assignment
        // of 0u is stored.
        if (m_time != value) {
          lock (UtcTimeUnixSyncLock) {
            m_time = value;
            updated = true;
          }
        }
      }
    }
    
    public override void WriteTo(System.IO.Stream output) {
      lock (UtcTimeUnixSyncLock) {
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock (UtcTimeUnixSyncLock) {
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalSize = size + VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, totalSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    
    public override byte[] GetBytes() {
      lock (UtcTimeUnixSyncLock) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
          WriteTo(stream);
          stream.Seek(0L, System.IO.SeekOrigin.Begin);
          byte[] bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int)stream.Length);
          return bytes;
        }
      }
    }
    
    public override byte[] GetBytesDelimited(int address) {
      lock (UtcTimeUnixSyncLock) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
          WriteDelimitedTo(stream, address);
          stream.Seek(0L, System.IO.SeekOrigin.Begin);
          byte[] bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int)stream.Length);
          return bytes;
        }
      }
    }
    
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (UtcTimeUnixSyncLock) {
        if (HasTime) {
          // Unlike UtcTime, the field is written only when set, so an unset time produces only the
          // unknown fields and is still unset after parsing; the value is cast to int before it is
          // passed on.
          output.writeUInt32(1, (int)time);
        }
        WriteUnknownFields(output);
      }
    }
    private int memoizedSerializedSize = -1;
    
    protected override int SerializedSize() {
      int unknownSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      if (size != -1 && !updated) return size + unknownSize;
      
      lock (UtcTimeUnixSyncLock) {
        size = 0;
        if (HasTime) {
          // The size calculation follows the same HasTime test as Write, so the stream size given
          // in WriteTo matches the bytes written; when time is unset, size stays 0.
          size += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int)time);
        }
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + unknownSize;
    }
    
    public static UtcTimeUnix ParseUtcTimeUnix(byte[] bytes) {
      return ParseUtcTimeUnix(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    
    public static UtcTimeUnix ParseUtcTimeUnix(byte[] bytes, int offset, int length) {
      return ParseUtcTimeUnix(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    
    public static UtcTimeUnix ParseUtcTimeUnix(System.IO.Stream stream) {
      return ParseUtcTimeUnix(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
    
    private static UtcTimeUnix ParseUtcTimeUnix(VarintEncodingBase.CodedInputStream input) {
      UtcTimeUnix message = new UtcTimeUnix();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        // Tag 8 is field 1 with varint wire type 0; any other tag, including field 1 with a
        // different wire type, is kept as an unknown field.
        if (tag == 8) {
          message.time = (uint)input.readUInt32();
        } else {
          message.ParseUnknownField(tag, input);
        }
      }
      return message;
    }
    
    /// <summary>
    /// Lets the generic MessageBuilder base build a UtcTimeUnix through the private parser.
    /// </summary>
    public sealed class UtcTimeUnixBuilder : VarintEncodingBase.MessageBuilder<UtcTimeUnix> {
      protected override UtcTimeUnix Parse(VarintEncodingBase.CodedInputStream input) {
        return UtcTimeUnix.ParseUtcTimeUnix(input);
      }
    }
  }
  
}
