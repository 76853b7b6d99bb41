/*
 * Holds time zone data as up to six optional fields: an offset, two Date messages, two nested
 * AdjustmentRule messages and a flag. It encodes them as tagged varint and length-delimited fields
 * and decodes them with ParseTimeZoneInfo. Setters and Clear methods set updated. SerializedSize
 * reuses its cached size only when updated is false and none of the four nested messages is
 * present, and WriteTo and WriteDelimitedTo rely on that size as the buffer size before calling
 * Write. Nested rules are decoded through AdjustmentRule.AdjustmentRuleBuilder.
 */
namespace ELRONEX {
  
  public class TimeZoneInfo : VarintEncodingBase.Message {
    /// <summary>
    /// True after any setter or Clear call, and false again after SerializedSize recomputes the
    /// size.
    /// </summary>
    private bool updated;
    
    public TimeZoneInfo() {
    }
    
    public const int STANDARDUTCOFFSET_FIELD_NUMBER = 1;
    private int? m_standardUtcOffset;
    /// <summary>
    /// This lock is static and shared by every TimeZoneInfo instance. It is a different object from
    /// the lock in AdjustmentRule, so holding it does not stop another thread from changing a
    /// nested rule.
    /// </summary>
    private static readonly object TimeZoneInfoSyncLock = new object();
    public bool HasStandardUtcOffset {
      get { return m_standardUtcOffset.HasValue; }
    }
    public void ClearStandardUtcOffset() { 
      lock (TimeZoneInfoSyncLock){
        m_standardUtcOffset = null; 
        updated = true;
      }
    }
    public int standardUtcOffset {
      get { return m_standardUtcOffset ?? 0; }
      set {
        // An absent field takes the new value even when it equals the default, so setting 0 on a
        // new instance makes HasStandardUtcOffset true and field 1 is written.
        if ((m_standardUtcOffset ?? 0) != value || !m_standardUtcOffset.HasValue) {
          lock (TimeZoneInfoSyncLock){
            m_standardUtcOffset = value;
            updated = true;
          }
        }
      }
    }
    
    public const int EFFECTIVESTART_FIELD_NUMBER = 2;
    private Date m_effectiveStart;
    public bool HasEffectiveStart {
      get { return m_effectiveStart != null; }
    }
    public Date effectiveStart {
      get { return m_effectiveStart; }
      set {
        // This compares references. Editing fields inside the same Date object does not set
        // updated here; the size is recomputed while a nested message is set.
        if (m_effectiveStart != value) {
          lock (TimeZoneInfoSyncLock){
            m_effectiveStart = value;
            updated = true;
          }
        }
      }
    }
    
    public const int EFFECTIVEEND_FIELD_NUMBER = 3;
    private Date m_effectiveEnd;
    public bool HasEffectiveEnd {
      get { return m_effectiveEnd != null; }
    }
    public Date effectiveEnd {
      get { return m_effectiveEnd; }
      set {
        // Assigning null is the only way to clear this field, since HasEffectiveEnd tests for null
        // and there is no Clear method.
        if (m_effectiveEnd != value) {
          lock (TimeZoneInfoSyncLock){
            m_effectiveEnd = value;
            updated = true;
          }
        }
      }
    }
    
    public const int STARTTRANSITION_FIELD_NUMBER = 4;
    /// <summary>
    /// The nested rule is held by reference. Changes made inside it later do not set updated here,
    /// but SerializedSize recomputes whenever a transition is present.
    /// </summary>
    private AdjustmentRule m_startTransition;
    public bool HasStartTransition {
      get { return m_startTransition != null; }
    }
    public AdjustmentRule startTransition {
      get { return m_startTransition; }
      set {
        if (m_startTransition != value) {
          lock (TimeZoneInfoSyncLock){
            m_startTransition = value;
            updated = true;
          }
        }
      }
    }
    
    public const int ENDTRANSITION_FIELD_NUMBER = 5;
    private AdjustmentRule m_endTransition;
    public bool HasEndTransition {
      get { return m_endTransition != null; }
    }
    public AdjustmentRule endTransition {
      get { return m_endTransition; }
      set {
        if (m_endTransition != value) {
          lock (TimeZoneInfoSyncLock){
            m_endTransition = value;
            updated = true;
          }
        }
      }
    }
    
    public const int ISSOUTHERNHEMISPHERE_FIELD_NUMBER = 6;
    private bool? m_isSouthernHemisphere;
    public bool HasIsSouthernHemisphere {
      get { return m_isSouthernHemisphere.HasValue; }
    }
    public void ClearIsSouthernHemisphere() { 
      lock (TimeZoneInfoSyncLock){
        m_isSouthernHemisphere = null; 
        updated = true;
      }
    }
    public bool isSouthernHemisphere {
      get { return m_isSouthernHemisphere ?? false; }
      set {
        if ((m_isSouthernHemisphere ?? false) != value || !m_isSouthernHemisphere.HasValue) {
          lock(TimeZoneInfoSyncLock){
            m_isSouthernHemisphere = value;
            updated = true;
          }
        }
      }
    }
    
    public sealed class TimeZoneInfoBuilder : VarintEncodingBase.MessageBuilder<TimeZoneInfo> {
      protected override TimeZoneInfo Parse(VarintEncodingBase.CodedInputStream input)
      {
        return ParseTimeZoneInfo(input);
      }
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// SerializedSize must run before Write, because its result sizes the output buffer.
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
      lock(TimeZoneInfoSyncLock) {
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock(TimeZoneInfoSyncLock) {
        // size is the body size plus the address varint. This value is the length prefix, so the
        // prefix counts the address bytes. For example, a 10-byte body with address 5 gives size =
        // 11 and a total of 12 bytes.
        int size = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
        int bufferSize = size + VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, bufferSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Serializes into a MemoryStream, rewinds it to the start and copies all of its bytes into a
    /// new array.
    /// </summary>
    public override byte[] GetBytes() {
      lock(TimeZoneInfoSyncLock) {
        byte[] result;
        using(System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
          WriteTo(stream);
          stream.Seek(0, System.IO.SeekOrigin.Begin);
          result = new byte[stream.Length];
          stream.Read(result, 0, (int)stream.Length);
        }
        return result;
      }
    }

    public override byte[] GetBytesDelimited(int address) {
      lock(TimeZoneInfoSyncLock) {
        byte[] result;
        using(System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
          WriteDelimitedTo(stream, address);
          stream.Seek(0, System.IO.SeekOrigin.Begin);
          result = new byte[stream.Length];
          stream.Read(result, 0, (int)stream.Length);
        }
        return result;
      }
    }
    
    /// <summary>
    /// Only present fields are written, in field-number order, followed by the unknown fields kept
    /// from parsing.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock(TimeZoneInfoSyncLock) {
        if (HasStandardUtcOffset) {
          output.writeInt32(1, standardUtcOffset);
        }
        if (HasEffectiveStart) {
          output.writeMessage(2, effectiveStart);
        }
        if (HasEffectiveEnd) {
          output.writeMessage(3, effectiveEnd);
        }
        if (HasStartTransition) {
          output.writeMessage(4, startTransition);
        }
        if (HasEndTransition) {
          output.writeMessage(5, endTransition);
        }
        if (HasIsSouthernHemisphere) {
          output.writeBool(6, isSouthernHemisphere);
        }
        WriteUnknownFields(output);
      }
    }
    
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // With any of the four message fields set, this test fails, so the size is rebuilt on every
      // call; for example, a cached size of 7 is reused only when those four are all null and no
      // setter has run since.
      if (size != -1 && !updated && !HasEffectiveStart && !HasEffectiveEnd && !HasStartTransition && !HasEndTransition)return size + unknownFieldsSize;
      lock(TimeZoneInfoSyncLock) {
        size = 0;
        if (HasStandardUtcOffset) {
          size += VarintEncodingBase.CodedOutputStream.computeInt32Size(1, standardUtcOffset);
        }
        if (HasEffectiveStart) {
          size += VarintEncodingBase.CodedOutputStream.computeMessageSize(2, effectiveStart);
        }
        if (HasEffectiveEnd) {
          size += VarintEncodingBase.CodedOutputStream.computeMessageSize(3, effectiveEnd);
        }
        if (HasStartTransition) {
          size += VarintEncodingBase.CodedOutputStream.computeMessageSize(4, startTransition);
        }
        if (HasEndTransition) {
          size += VarintEncodingBase.CodedOutputStream.computeMessageSize(5, endTransition);
        }
        if (HasIsSouthernHemisphere) {
          size += VarintEncodingBase.CodedOutputStream.computeBoolSize(6, isSouthernHemisphere);
        }
        // Only the known fields are cached; the unknown fields size is added on each return.
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + unknownFieldsSize;
    }
    
    public static TimeZoneInfo ParseTimeZoneInfo(byte[] bytes) {
      return ParseTimeZoneInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    public static TimeZoneInfo ParseTimeZoneInfo(byte[] bytes, int offset, int length) {
      return ParseTimeZoneInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    public static TimeZoneInfo ParseTimeZoneInfo(System.IO.Stream stream) {
      return ParseTimeZoneInfo(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
    private static TimeZoneInfo ParseTimeZoneInfo(VarintEncodingBase.CodedInputStream input) {
      TimeZoneInfo result = new TimeZoneInfo();
      int tag;
      // Reads tags until readTag returns 0. Repeated fields overwrite earlier values, and repeated
      // messages replace the earlier object.
      while ((tag = input.readTag()) != 0) {
        switch (tag) {
          case 8: {
            result.standardUtcOffset = input.readInt32();
            break;
          }
          // 18 is field 2 with wire type 2, a length-delimited Date; 8 and 48 are varint fields 1
          // and 6.
          case 18: {
            result.effectiveStart = input.readMessage<Date>(new Date.DateBuilder());
            break;
          }
          case 26: {
            result.effectiveEnd = input.readMessage<Date>(new Date.DateBuilder());
            break;
          }
          // 34 and 42 are fields 4 and 5, each decoded as a complete AdjustmentRule by its
          // builder.
          case 34: {
            result.startTransition = input.readMessage<AdjustmentRule>(new AdjustmentRule.AdjustmentRuleBuilder());
            break;
          }
          case 42: {
            result.endTransition = input.readMessage<AdjustmentRule>(new AdjustmentRule.AdjustmentRuleBuilder());
            break;
          }
          case 48: {
            result.isSouthernHemisphere = input.readBool();
            break;
          }
          // Unrecognised tags are kept by ParseUnknownField and written back out by
          // WriteUnknownFields.
          default: {
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return result;
    }
  }
}
