/*
 * Holds one adjustment rule as up to nine optional fields, encodes it as tagged varint and
 * length-delimited fields, and decodes it from the same format. Each field is a nullable or
 * reference value whose presence the Has properties report, and the getters fall back to 0, false,
 * SUNDAY or FIRST when a field is absent. Every setter and Clear method sets the updated flag,
 * which SerializedSize reads to decide whether its cached size can be reused. Write and
 * SerializedSize go over the fields in the same order, so the size computed first matches the
 * bytes written afterwards. ParseAdjustmentRule builds a new instance through the same setters, so
 * a parsed rule has presence only for the fields that were read.
 */
namespace ELRONEX {
  
  public class AdjustmentRule : VarintEncodingBase.Message {
    /// <summary>
    /// Set by every setter and Clear method. SerializedSize sets it back to false after
    /// recomputing, so a true value means the cached size may be stale.
    /// </summary>
    private bool updated;
    
    public AdjustmentRule() {
    }
    
    public const int ADJUSTMENTMINUTES_FIELD_NUMBER = 1;
    /// <summary>
    /// Null means the field is absent and is left out of Write and SerializedSize. A stored 0 is
    /// still present and is written.
    /// </summary>
    private int? m_adjustmentMinutes;
    /// <summary>
    /// The lock is static, so every AdjustmentRule instance shares it, and work on one rule blocks
    /// work on any other. Monitor locks are reentrant, so GetBytes can call WriteTo, which calls
    /// SerializedSize and Write, on the same thread without deadlock.
    /// </summary>
    private static readonly object AdjustmentRuleSyncLock = new object();
    public bool HasAdjustmentMinutes {
      get { return m_adjustmentMinutes.HasValue; }
    }
    public void ClearAdjustmentMinutes() { 
      lock (AdjustmentRuleSyncLock){
        m_adjustmentMinutes = null; 
        updated = true;
      }
    }
    public int adjustmentMinutes {
      get { return m_adjustmentMinutes ?? 0; }
      set {
        // The second test makes the default value count as a change when the field is absent. For
        // example, setting adjustmentMinutes to 0 on a new rule stores 0, makes
        // HasAdjustmentMinutes true and adds field 1 to the output, while setting 0 again changes
        // nothing.
        if ((m_adjustmentMinutes ?? 0) != value || !m_adjustmentMinutes.HasValue) {
          lock (AdjustmentRuleSyncLock){
            m_adjustmentMinutes = value;
            updated = true;
          }
        }
      }
    }
    
    public const int ADJUSTMENTHOURS_FIELD_NUMBER = 2;
    private int? m_adjustmentHours;
    public bool HasAdjustmentHours {
      get { return m_adjustmentHours.HasValue; }
    }
    public void ClearAdjustmentHours() { 
      lock (AdjustmentRuleSyncLock){
        m_adjustmentHours = null; 
        updated = true;
      }
    }
    public int adjustmentHours {
      get { return m_adjustmentHours ?? 0; }
      set {
        if ((m_adjustmentHours ?? 0) != value || !m_adjustmentHours.HasValue) {
          lock (AdjustmentRuleSyncLock){
            m_adjustmentHours = value;
            updated = true;
          }
        }
      }
    }
    
    public const int ISFIXEDDATE_FIELD_NUMBER = 3;
    private bool? m_isFixedDate;
    public bool HasIsFixedDate {
      get { return m_isFixedDate.HasValue; }
    }
    public void ClearIsFixedDate() { 
      lock (AdjustmentRuleSyncLock){
        m_isFixedDate = null; 
        updated = true;
      }
    }
    public bool isFixedDate {
      get { return m_isFixedDate ?? false; }
      set {
        if ((m_isFixedDate ?? false) != value || !m_isFixedDate.HasValue) {
          lock(AdjustmentRuleSyncLock){
            m_isFixedDate = value;
            updated = true;
          }
        }
      }
    }
    
    public const int FIXEDSTART_FIELD_NUMBER = 4;
    /// <summary>
    /// No Clear method exists for this field; assigning null clears it, because HasFixedStart only
    /// tests for null.
    /// </summary>
    private Date m_fixedStart;
    public bool HasFixedStart {
      get { return m_fixedStart != null; }
    }
    public Date fixedStart {
      get { return m_fixedStart; }
      set {
        if (m_fixedStart != value) {
          lock (AdjustmentRuleSyncLock){
            m_fixedStart = value;
            updated = true;
          }
        }
      }
    }
    
    public const int FIXEDEND_FIELD_NUMBER = 5;
    private Date m_fixedEnd;
    public bool HasFixedEnd {
      get { return m_fixedEnd != null; }
    }
    public Date fixedEnd {
      get { return m_fixedEnd; }
      set {
        if (m_fixedEnd != value) {
          lock (AdjustmentRuleSyncLock){
            m_fixedEnd = value;
            updated = true;
          }
        }
      }
    }
    
    public const int MONTH_FIELD_NUMBER = 6;
    private int? m_month;
    public bool HasMonth {
      get { return m_month.HasValue; }
    }
    public void ClearMonth() { 
      lock (AdjustmentRuleSyncLock){
        m_month = null; 
        updated = true;
      }
    }
    public int month {
      get { return m_month ?? 0; }
      set {
        if ((m_month ?? 0) != value || !m_month.HasValue) {
          lock (AdjustmentRuleSyncLock){
            m_month = value;
            updated = true;
          }
        }
      }
    }
    
    public const int DAYOFWEEK_FIELD_NUMBER = 7;
    private AdjustmentRule.DayOfTheWeek? m_dayOfWeek;
    public bool HasDayOfWeek {
      get { return m_dayOfWeek != null; }
    }
    public AdjustmentRule.DayOfTheWeek dayOfWeek {
      // An absent day reads as SUNDAY, so check HasDayOfWeek to tell an absent day from a stored
      // SUNDAY.
      get { return m_dayOfWeek ?? AdjustmentRule.DayOfTheWeek.SUNDAY; }
      set {
        if ((m_dayOfWeek ?? AdjustmentRule.DayOfTheWeek.SUNDAY) != value || !m_dayOfWeek.HasValue) {
          lock (AdjustmentRuleSyncLock){
            m_dayOfWeek = value;
            updated = true;
          }
        }
      }
    }
    public void ClearDayOfWeek() {
      lock (AdjustmentRuleSyncLock){
        m_dayOfWeek = null;
        updated = true;
      }
    }
    
    public const int WEEK_FIELD_NUMBER = 8;
    private AdjustmentRule.Week? m_week;
    public bool HasWeek {
      get { return m_week != null; }
    }
    public AdjustmentRule.Week week {
      get { return m_week ?? AdjustmentRule.Week.FIRST; }
      set {
        if ((m_week ?? AdjustmentRule.Week.FIRST) != value || !m_week.HasValue) {
          lock (AdjustmentRuleSyncLock){
            m_week = value;
            updated = true;
          }
        }
      }
    }
    public void ClearWeek() {
      lock (AdjustmentRuleSyncLock){
        m_week = null;
        updated = true;
      }
    }
    
    public const int TIMEOFTRANSITION_FIELD_NUMBER = 9;
    private UtcTimeUnix m_timeOfTransition;
    public bool HasTimeOfTransition {
      get { return m_timeOfTransition != null; }
    }
    public UtcTimeUnix timeOfTransition {
      get { return m_timeOfTransition; }
      set {
        // This is a reference comparison, the same as for the Date fields. Changing fields inside
        // the same UtcTimeUnix object does not set updated; the size is recomputed while it is set.
        if (m_timeOfTransition != value) {
          lock (AdjustmentRuleSyncLock){
            m_timeOfTransition = value;
            updated = true;
          }
        }
      }
    }
    
    /// <summary>
    /// Gives readMessage a way to decode a nested rule; TimeZoneInfo passes a new instance of this
    /// builder for its two transition fields.
    /// </summary>
    public sealed class AdjustmentRuleBuilder : VarintEncodingBase.MessageBuilder<AdjustmentRule> {
      protected override AdjustmentRule Parse(VarintEncodingBase.CodedInputStream input)
      {
        return ParseAdjustmentRule(input);
      }
    }
    
    /// <summary>
    /// -1 marks that no size has been computed yet, which makes SerializedSize run the full
    /// calculation.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// The size is computed first and passed to the output stream as its buffer size, then the
    /// fields are written and flushed.
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
      lock(AdjustmentRuleSyncLock) {
        int size = SerializedSize();
        VarintEncodingBase.CodedOutputStream codedOutput = VarintEncodingBase.CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock(AdjustmentRuleSyncLock) {
        // For example, a 3-byte body with address 200 gives size = 3 + 2 = 5, because 200 needs
        // two varint bytes, and bufferSize = 5 + 1 = 6.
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
    /// The stream is rewound to position 0 before reading, because WriteTo leaves it at the end;
    /// the array is sized to the stream's whole length.
    /// </summary>
    public override byte[] GetBytes() {
      lock(AdjustmentRuleSyncLock) {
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
      lock(AdjustmentRuleSyncLock) {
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
    /// Fields are written in ascending field number and only when present, and unknown fields kept
    /// from parsing are written last.
    /// </summary>
    protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock(AdjustmentRuleSyncLock) {
        if (HasAdjustmentMinutes) {
          output.writeInt32(1, adjustmentMinutes);
        }
        if (HasAdjustmentHours) {
          output.writeInt32(2, adjustmentHours);
        }
        if (HasIsFixedDate) {
          output.writeBool(3, isFixedDate);
        }
        if (HasFixedStart) {
          output.writeMessage(4, fixedStart);
        }
        if (HasFixedEnd) {
          output.writeMessage(5, fixedEnd);
        }
        if (HasMonth) {
          output.writeInt32(6, month);
        }
        if (HasDayOfWeek) {
          output.writeEnum(7, (int)dayOfWeek);
        }
        if (HasWeek) {
          output.writeEnum(8, (int)week);
        }
        if (HasTimeOfTransition) {
          output.writeMessage(9, timeOfTransition);
        }
        WriteUnknownFields(output);
      }
    }
    
    /// <summary>
    /// When the cache cannot be used, the sizes of all present fields are added up under the lock
    /// and stored, and updated is cleared.
    /// </summary>
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // Returns the cached size without taking the lock when no nested message is set. Unknown
      // fields are always added freshly.
      if (size != -1 && !updated && !HasFixedStart && !HasFixedEnd && !HasTimeOfTransition)return size + unknownFieldsSize;
      lock(AdjustmentRuleSyncLock) {
        size = 0;
        if (HasAdjustmentMinutes) {
          size += VarintEncodingBase.CodedOutputStream.computeInt32Size(1, adjustmentMinutes);
        }
        if (HasAdjustmentHours) {
          size += VarintEncodingBase.CodedOutputStream.computeInt32Size(2, adjustmentHours);
        }
        if (HasIsFixedDate) {
          size += VarintEncodingBase.CodedOutputStream.computeBoolSize(3, isFixedDate);
        }
        if (HasFixedStart) {
          size += VarintEncodingBase.CodedOutputStream.computeMessageSize(4, fixedStart);
        }
        if (HasFixedEnd) {
          size += VarintEncodingBase.CodedOutputStream.computeMessageSize(5, fixedEnd);
        }
        if (HasMonth) {
          size += VarintEncodingBase.CodedOutputStream.computeInt32Size(6, month);
        }
        if (HasDayOfWeek) {
          size += VarintEncodingBase.CodedOutputStream.computeEnumSize(7, (int)dayOfWeek);
        }
        if (HasWeek) {
          size += VarintEncodingBase.CodedOutputStream.computeEnumSize(8, (int)week);
        }
        if (HasTimeOfTransition) {
          size += VarintEncodingBase.CodedOutputStream.computeMessageSize(9, timeOfTransition);
        }
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + unknownFieldsSize;
    }
    
    public static AdjustmentRule ParseAdjustmentRule(byte[] bytes) {
      return ParseAdjustmentRule(VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    public static AdjustmentRule ParseAdjustmentRule(byte[] bytes, int offset, int length) {
      return ParseAdjustmentRule(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    public static AdjustmentRule ParseAdjustmentRule(System.IO.Stream stream) {
      return ParseAdjustmentRule(VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
    private static AdjustmentRule ParseAdjustmentRule(VarintEncodingBase.CodedInputStream input) {
      AdjustmentRule result = new AdjustmentRule();
      int tag;
      // Reads tags until readTag returns 0. A field that occurs more than once is set again, so
      // the last value read wins.
      while ((tag = input.readTag()) != 0) {
        switch (tag) {
          // Each case value is the field number shifted left by three with the wire type in the
          // low bits: 8 is field 1 as a varint.
          case 8: {
            result.adjustmentMinutes = input.readInt32();
            break;
          }
          case 16: {
            result.adjustmentHours = input.readInt32();
            break;
          }
          case 24: {
            result.isFixedDate = input.readBool();
            break;
          }
          // 34 is field 4 with wire type 2, a length-delimited nested Date. A second occurrence
          // replaces the first Date object and is not merged into it.
          case 34: {
            result.fixedStart = input.readMessage<Date>(new Date.DateBuilder());
            break;
          }
          case 42: {
            result.fixedEnd = input.readMessage<Date>(new Date.DateBuilder());
            break;
          }
          case 48: {
            result.month = input.readInt32();
            break;
          }
          case 56: {
            // The integer read is cast straight to the enum, so a value outside 0 to 6 is stored
            // as it stands.
            result.dayOfWeek = (AdjustmentRule.DayOfTheWeek)input.readEnum();
            break;
          }
          case 64: {
            result.week = (AdjustmentRule.Week)input.readEnum();
            break;
          }
          case 74: {
            result.timeOfTransition = input.readMessage<UtcTimeUnix>(new UtcTimeUnix.UtcTimeUnixBuilder());
            break;
          }
          // Any other tag, including a known field number with a different wire type, is handed to
          // ParseUnknownField, which keeps it for WriteUnknownFields.
          default: {
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return result;
    }
    #region Nested types
    /// <summary>
    /// These numbers are what writeEnum puts on the wire for field 7, so changing them changes the
    /// encoded data.
    /// </summary>
    public enum DayOfTheWeek {
      SUNDAY = 0, 
      MONDAY = 1, 
      TUESDAY = 2, 
      WEDNESDAY = 3, 
      THURSDAY = 4, 
      FRIDAY = 5, 
      SATURDAY = 6, 
    }
    /// <summary>
    /// LAST is 4, right after FOURTH, and field 8 encodes it as that number.
    /// </summary>
    public enum Week {
      FIRST = 0, 
      SECOND = 1, 
      THIRD = 2, 
      FOURTH = 3, 
      LAST = 4, 
    }
    #endregion
  }
}
