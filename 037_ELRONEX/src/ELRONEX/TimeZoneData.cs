/*
 * Defines two tag-numbered binary messages that keep each optional field as a nullable value or a
 * nested-message reference, so a field that was never set can be told apart from the default its
 * getter returns. Setters and Clear methods change a field under a class-wide static lock and
 * raise an updated flag. SerializedSize recomputes and memoizes the encoded length only when that
 * flag is set or nothing is cached. WriteTo and WriteDelimitedTo size the coded stream from
 * SerializedSize before Write emits each present field and then any retained unknown fields.
 * Static Parse methods wrap bytes or a stream and read tags until a zero tag.
 */
namespace ELRONEX {
  /// <summary>
  /// Holds nine optional fields. One group is the fixedStart/fixedEnd dates with the isFixedDate
  /// flag; the other is month, dayOfWeek, week and timeOfTransition. Each is stored and written
  /// independently, and nothing in this class requires or clears one group when the other is set.
  /// </summary>
  public class AdjustmentRule : global::VarintEncodingBase.Message {
    /// <summary>
    /// These numbers match the field numbers passed to Write and SerializedSize. The parser's case
    /// labels are each number times eight plus a wire type, so renumbering here alone does not
    /// change encoding.
    /// </summary>
    public const int ADJUSTMENTMINUTES_FIELD_NUMBER = 1;
    public const int ADJUSTMENTHOURS_FIELD_NUMBER = 2;
    public const int ISFIXEDDATE_FIELD_NUMBER = 3;
    public const int FIXEDSTART_FIELD_NUMBER = 4;
    public const int FIXEDEND_FIELD_NUMBER = 5;
    public const int MONTH_FIELD_NUMBER = 6;
    public const int DAYOFWEEK_FIELD_NUMBER = 7;
    public const int WEEK_FIELD_NUMBER = 8;
    public const int TIMEOFTRANSITION_FIELD_NUMBER = 9;
    /// <summary>
    /// Static, so every AdjustmentRule instance contends on this one lock. C# locks are reentrant
    /// on the same thread, so GetBytes calling WriteTo, which calls SerializedSize, each taking
    /// this lock again, does not block itself.
    /// </summary>
    private static readonly object AdjustmentRuleSyncLock = new object();
    /// <summary>
    /// The value -1 means no size is cached. The cached value excludes unknown fields, whose size
    /// is added fresh on every call.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Set by every setter and Clear method that changes a field, and reset by SerializedSize after
    /// recomputing. This forces the next size request to rebuild the cache.
    /// </summary>
    private bool updated;
    public AdjustmentRule() {
      }
    
    
    /// <summary>
    /// A null value means the field is absent, so Write and SerializedSize skip it entirely.
    /// </summary>
    private global::System.Nullable<int> m_adjustmentMinutes;
    public bool HasAdjustmentMinutes
    {
      get
      {
        return m_adjustmentMinutes != null;
      }
    }
    public void ClearAdjustmentMinutes()
    {
  lock (AdjustmentRuleSyncLock)              {
        m_adjustmentMinutes = default(global::System.Nullable<int>);
        updated = true;
      }
    
    }
    /// <summary>
    /// Returns 0 when unset, so only HasAdjustmentMinutes distinguishes "absent" from an explicit
    /// zero. Assigning 0 makes the field present, and it is then written.
    /// </summary>
    public int adjustmentMinutes
    {
      get { return m_adjustmentMinutes ?? 0; }
      set
      {
        // Reassigning the same non-null value skips the lock and leaves updated untouched, keeping
        // the cached size valid.
        if (m_adjustmentMinutes != value || m_adjustmentMinutes == null)
        {
          lock (AdjustmentRuleSyncLock)
            {
            m_adjustmentMinutes = value;
            updated = true;
          }
        
        }
      }
    }
    
    private global::System.Nullable<int> m_adjustmentHours;
    public bool HasAdjustmentHours
    {
      get
      {
        return m_adjustmentHours != null;
      }
    }
    public void ClearAdjustmentHours()
    {
  lock (AdjustmentRuleSyncLock)              {
        m_adjustmentHours = default(global::System.Nullable<int>);
        updated = true;
      }
    
    }
    /// <summary>
    /// Same scheme as adjustmentMinutes: 0 when absent, present once assigned, including when the
    /// value assigned is 0.
    /// </summary>
    public int adjustmentHours
    {
      get { return m_adjustmentHours ?? 0; }
      set
      {
        if (m_adjustmentHours != value || m_adjustmentHours == null)
        {
          lock (AdjustmentRuleSyncLock)
            {
            m_adjustmentHours = value;
            updated = true;
          }
        
        }
      }
    }
    
    private global::System.Nullable<bool> m_isFixedDate;
    public bool HasIsFixedDate
    {
      get
      {
        return m_isFixedDate != null;
      }
    }
    public void ClearIsFixedDate()
    {
  lock (AdjustmentRuleSyncLock)              {
        m_isFixedDate = default(global::System.Nullable<bool>);
        updated = true;
      }
    
    }
    /// <summary>
    /// Reads false when absent. Assigning false still marks the field present, so it is encoded as
    /// field 3.
    /// </summary>
    public bool isFixedDate
    {
      get { return m_isFixedDate ?? false; }
      set
      {
        if (m_isFixedDate != value || m_isFixedDate == null)
        {
          lock (AdjustmentRuleSyncLock)
            {
            m_isFixedDate = value;
            updated = true;
          }
        
        }
      }
    }
    
    /// <summary>
    /// Presence is a non-null reference. There is no Clear method, so assigning null is how the
    /// field is made absent again.
    /// </summary>
    private global::ELRONEX.Date m_fixedStart;
    public bool HasFixedStart
    {
      get { return m_fixedStart != null; }
    }
    public global::ELRONEX.Date fixedStart
    {
      get { return m_fixedStart; }
      set 
      { 
        // The field changes, and updated is raised, only when the != operator for Date reports a
        // difference from the current value.
        if (m_fixedStart != value)
        {
          lock (AdjustmentRuleSyncLock)
          {
            m_fixedStart = value; 
            updated = true;
          }
        
        }
      }
    }

    /// <summary>
    /// Mirrors fixedStart: absent when null, written as embedded message 5 when set.
    /// </summary>
    private global::ELRONEX.Date m_fixedEnd;
    public bool HasFixedEnd
    {
      get { return m_fixedEnd != null; }
    }
    public global::ELRONEX.Date fixedEnd
    {
      get { return m_fixedEnd; }
      set 
      { 
        if (m_fixedEnd != value)
        {
          lock (AdjustmentRuleSyncLock)
          {
            m_fixedEnd = value; 
            updated = true;
          }
        
        }
      }
    }

    private global::System.Nullable<int> m_month;
    public bool HasMonth
    {
      get
      {
        return m_month != null;
      }
    }
    public void ClearMonth()
    {
  lock (AdjustmentRuleSyncLock)              {
        m_month = default(global::System.Nullable<int>);
        updated = true;
      }
    
    }
    /// <summary>
    /// No range check is made, so any int, such as 0, 13 or a negative number, is stored and
    /// encoded exactly as given.
    /// </summary>
    public int month
    {
      get { return m_month ?? 0; }
      set
      {
        if (m_month != value || m_month == null)
        {
          lock (AdjustmentRuleSyncLock)
            {
            m_month = value;
            updated = true;
          }
        
        }
      }
    }
    
    private global::System.Nullable<AdjustmentRule.DayOfTheWeek> m_dayOfWeek;
    public bool HasDayOfWeek
    {
      get
      {
        return m_dayOfWeek != null;
      }
    }
    /// <summary>
    /// Falls back to SUNDAY, the zero member, when absent, so HasDayOfWeek must be checked to know
    /// whether Sunday was actually sent.
    /// </summary>
    public AdjustmentRule.DayOfTheWeek dayOfWeek
    {
      get { return m_dayOfWeek ?? AdjustmentRule.DayOfTheWeek.SUNDAY; }
      set
      {
        if (m_dayOfWeek != value || m_dayOfWeek == null)
        {
          lock (AdjustmentRuleSyncLock)
            {
            m_dayOfWeek = value;
            updated = true;
          }
        
        }
      }
    }
    public void ClearDayOfWeek()
    {
  lock (AdjustmentRuleSyncLock)              {
        m_dayOfWeek = default(global::System.Nullable<AdjustmentRule.DayOfTheWeek>);
        updated = true;
      }
    
    }
    
    private global::System.Nullable<AdjustmentRule.Week> m_week;
    public bool HasWeek
    {
      get
      {
        return m_week != null;
      }
    }
    /// <summary>
    /// Falls back to FIRST, the zero member, when absent.
    /// </summary>
    public AdjustmentRule.Week week
    {
      get { return m_week ?? AdjustmentRule.Week.FIRST; }
      set
      {
        if (m_week != value || m_week == null)
        {
          lock (AdjustmentRuleSyncLock)
            {
            m_week = value;
            updated = true;
          }
        
        }
      }
    }
    public void ClearWeek()
    {
  lock (AdjustmentRuleSyncLock)              {
        m_week = default(global::System.Nullable<AdjustmentRule.Week>);
        updated = true;
      }
    
    }
    
    /// <summary>
    /// Presence is a non-null reference, and it is written as embedded message 9. Like the Date
    /// fields, it has no Clear method.
    /// </summary>
    private global::ELRONEX.UtcTimeUnix m_timeOfTransition;
    public bool HasTimeOfTransition
    {
      get { return m_timeOfTransition != null; }
    }
    public global::ELRONEX.UtcTimeUnix timeOfTransition
    {
      get { return m_timeOfTransition; }
      set 
      { 
        if (m_timeOfTransition != value)
        {
          lock (AdjustmentRuleSyncLock)
          {
            m_timeOfTransition = value; 
            updated = true;
          }
        
        }
      }
    }

    /// <summary>
    /// The size is computed first because newInstance is given it for the coded stream. The whole
    /// write holds the lock so fields cannot change between sizing and writing.
    /// </summary>
    public override void WriteTo(global::System.IO.Stream output) {
  lock (AdjustmentRuleSyncLock) {  int size = this.SerializedSize();
      global::VarintEncodingBase.CodedOutputStream codedOutput = global::VarintEncodingBase.CodedOutputStream.newInstance(output, size);
      Write(codedOutput);
      codedOutput.flush();
  }  }
    /// <summary>
    /// Frames the message as a varint length, then the address as an unsigned varint, then the
    /// body. The length counts the address bytes plus the body but not itself. For example, a
    /// 5-byte body with a 1-byte address varint gives size 6, and sztotal adds the byte count of
    /// the varint for 6.
    /// </summary>
    public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
  lock (AdjustmentRuleSyncLock) {  int size = this.SerializedSize() + global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
      int sztotal = size;
        sztotal += global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
  global::VarintEncodingBase.CodedOutputStream codedOutput = global::VarintEncodingBase.CodedOutputStream.newInstance(output, sztotal);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
      Write(codedOutput);
      codedOutput.flush();
  }  }
    /// <summary>
    /// Serializes into a MemoryStream, rewinds it, and copies exactly Length bytes out into a fresh
    /// array.
    /// </summary>
    public override byte[] GetBytes() {
  lock (AdjustmentRuleSyncLock) {      using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
      this.WriteTo(memoryStream);
      memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
      var streamBytes = new byte[memoryStream.Length];
      memoryStream.Read(streamBytes, 0, (int)memoryStream.Length);
      return streamBytes;
      }
  }  }
    /// <summary>
    /// Same buffering as GetBytes, but the bytes carry the length-and-address prefix produced by
    /// WriteDelimitedTo.
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
  lock (AdjustmentRuleSyncLock) {      using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
      this.WriteDelimitedTo(memoryStream, address);
      memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
      var streamBytes = new byte[memoryStream.Length];
      memoryStream.Read(streamBytes, 0, (int)memoryStream.Length);
      return streamBytes;
      }
  }  }

    /// <summary>
    /// Emits only present fields, in ascending field number, using the same Has checks as
    /// SerializedSize so the predicted size matches the bytes written. Retained unknown fields
    /// always follow the known ones.
    /// </summary>
    protected override void Write(global::VarintEncodingBase.CodedOutputStream output) {
  lock (AdjustmentRuleSyncLock) {      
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
        output.writeEnum(7, (int) dayOfWeek);
      }
      if (HasWeek) {
        output.writeEnum(8, (int) week);
      }
      if (HasTimeOfTransition) {
        output.writeMessage(9, timeOfTransition);
      }
      WriteUnknownFields(output);
  }  }
    /// <summary>
    /// The fast path reads the cache without the lock. A rebuild sums each present field's tagged
    /// size inside the lock, then stores the sum and clears updated.
    /// </summary>
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // A cached size is reused only if one exists and no setter or Clear has run since it was
      // computed.
      if (size != -1 && !updated) {
        return size + unknownFieldsSize;
      }
      
  lock (AdjustmentRuleSyncLock) {      size = 0;
      if (HasAdjustmentMinutes) {
        size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(1, adjustmentMinutes);
      }
      if (HasAdjustmentHours) {
        size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(2, adjustmentHours);
      }
      if (HasIsFixedDate) {
        size += global::VarintEncodingBase.CodedOutputStream.computeBoolSize(3, isFixedDate);
      }
      if (HasFixedStart) {
        size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(4, fixedStart);
      }
      if (HasFixedEnd) {
        size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(5, fixedEnd);
      }
      if (HasMonth) {
        size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(6, month);
      }
      if (HasDayOfWeek) {
        size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(7, (int) dayOfWeek);
      }
      if (HasWeek) {
        size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(8, (int) week);
      }
      if (HasTimeOfTransition) {
        size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(9, timeOfTransition);
      }
      memoizedSerializedSize = size;
      updated = false;
  }
      return size + unknownFieldsSize;
    }

    /// <summary>
    /// Parses an entire byte array as one undelimited message.
    /// </summary>
    public static AdjustmentRule ParseAdjustmentRule(byte[] bytes) {
      global::VarintEncodingBase.CodedInputStream input = global::VarintEncodingBase.CodedInputStream.newInstance(bytes);
      return ParseAdjustmentRule(input);
    }

    /// <summary>
    /// Parses only the length bytes starting at offset, for a message embedded in a larger buffer.
    /// </summary>
    public static AdjustmentRule ParseAdjustmentRule(byte[] bytes, int offset, int length) {
      global::VarintEncodingBase.CodedInputStream input = global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
      return ParseAdjustmentRule(input);
    }
    
    /// <summary>
    /// Reads the message directly from a stream through a coded input wrapper.
    /// </summary>
    public static AdjustmentRule ParseAdjustmentRule(global::System.IO.Stream stream) {
      global::VarintEncodingBase.CodedInputStream input = global::VarintEncodingBase.CodedInputStream.newInstance(stream);
      return ParseAdjustmentRule(input);
    }

    /// <summary>
    /// Each tag packs the field number above three wire-type bits. For example, 34 is (4 &lt;&lt;
    /// 3) | 2, which is field 4 length-delimited, and 8 is (1 &lt;&lt; 3) | 0, which is field 1 as
    /// a varint. A tag of 0 ends the loop. A field seen twice keeps its last value. A known field
    /// number arriving with another wire type matches no case and is stored as unknown.
    /// </summary>
    private static AdjustmentRule ParseAdjustmentRule(global::VarintEncodingBase.CodedInputStream input) {
      var builder = new AdjustmentRule();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 8: {
            builder.adjustmentMinutes = input.readInt32();
            continue;
          }
          case 16: {
            builder.adjustmentHours = input.readInt32();
            continue;
          }
          case 24: {
            builder.isFixedDate = input.readBool();
            continue;
          }
          case 34: {
            builder.fixedStart = input.readMessage<global::ELRONEX.Date>(new global::ELRONEX.Date.DateBuilder());
            continue;
          }
          case 42: {
            builder.fixedEnd = input.readMessage<global::ELRONEX.Date>(new global::ELRONEX.Date.DateBuilder());
            continue;
          }
          case 48: {
            builder.month = input.readInt32();
            continue;
          }
          case 56: {
            // The cast does not check the value, so an integer outside DayOfTheWeek is kept as a
            // raw number and written back unchanged.
            builder.dayOfWeek = (global::ELRONEX.AdjustmentRule.DayOfTheWeek) input.readEnum();
            continue;
          }
          case 64: {
            builder.week = (global::ELRONEX.AdjustmentRule.Week) input.readEnum();
            continue;
          }
          case 74: {
            builder.timeOfTransition = input.readMessage<global::ELRONEX.UtcTimeUnix>(new global::ELRONEX.UtcTimeUnix.UtcTimeUnixBuilder());
            continue;
          }
        }
        
        // Reached only when no case matched, since every case ends in continue. The field is kept
        // so WriteUnknownFields can re-emit it.
        builder.ParseUnknownField(tag, input);
      }
      
      return builder;
    }
    /// <summary>
    /// The numeric values are what writeEnum puts on the wire, so renumbering members changes the
    /// encoding.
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
    /// Uses the same raw-int encoding as DayOfTheWeek. LAST is 4, directly after FOURTH.
    /// </summary>
    public enum Week {
      FIRST = 0,
      SECOND = 1,
      THIRD = 2,
      FOURTH = 3,
      LAST = 4,
    }

    /// <summary>
    /// Lets readMessage build an AdjustmentRule when it is embedded in another message, in the same
    /// way DateBuilder is used for fixedStart.
    /// </summary>
    public sealed class AdjustmentRuleBuilder : global::VarintEncodingBase.MessageBuilder<AdjustmentRule> {
      protected override AdjustmentRule Parse(global::VarintEncodingBase.CodedInputStream input) {
        return AdjustmentRule.ParseAdjustmentRule(input);
      }
    }
    
  }
  
  /// <summary>
  /// Carries two optional enum fields, numbered 1 and 2. It follows the same presence, locking and
  /// size-caching scheme as AdjustmentRule, with its own static lock.
  /// </summary>
  public class UserDataState : global::VarintEncodingBase.Message {
    public const int RESOURCE_FIELD_NUMBER = 1;
    public const int CHANGE_FIELD_NUMBER = 2;
    private static readonly object UserDataStateSyncLock = new object();
    private int memoizedSerializedSize = -1;
    private bool updated;
    public UserDataState() {
      }
    
    /// <summary>
    /// There is no zero member, yet the resource getter falls back to USER_DATA_LOGS (1) when
    /// absent. So a message that omits the field reads the same as one naming logs, except through
    /// HasResource.
    /// </summary>
    public enum RESOURCE {
      USER_DATA_LOGS = 1,
      USER_DATA_TAGS = 2,
      USER_DATA_CONFIG = 3,
      USER_DATA_USAGE_STATS = 4,
      USER_DATA_OVERHAUL = 5,
      USER_DATA_BLUETOOTH_BONDING = 6,
    }
    
    /// <summary>
    /// NONE is the zero member and the fallback when change is absent.
    /// </summary>
    public enum CHANGE {
      NONE = 0,
      RESET = 1,
    }
    
    private global::System.Nullable<UserDataState.RESOURCE> m_resource;
    public bool HasResource
    {
      get
      {
        return m_resource != null;
      }
    }
    public UserDataState.RESOURCE resource
    {
      get { return m_resource ?? UserDataState.RESOURCE.USER_DATA_LOGS; }
      set
      {
        // An unchanged non-null assignment skips the lock, so updated stays false and the cached
        // size is kept.
        if (m_resource != value || m_resource == null)
        {
          lock (UserDataStateSyncLock)
            {
            m_resource = value;
            updated = true;
          }
        
        }
      }
    }
    public void ClearResource()
    {
  lock (UserDataStateSyncLock)              {
        m_resource = default(global::System.Nullable<UserDataState.RESOURCE>);
        updated = true;
      }
    
    }
    
    private global::System.Nullable<UserDataState.CHANGE> m_change;
    public bool HasChange
    {
      get
      {
        return m_change != null;
      }
    }
    public UserDataState.CHANGE change
    {
      get { return m_change ?? UserDataState.CHANGE.NONE; }
      set
      {
        // Reassigning the current value is a no-op that leaves the cache valid.
        if (m_change != value || m_change == null)
        {
          lock (UserDataStateSyncLock)
            {
            m_change = value;
            updated = true;
          }
        
        }
      }
    }
    public void ClearChange()
    {
  lock (UserDataStateSyncLock)              {
        m_change = default(global::System.Nullable<UserDataState.CHANGE>);
        updated = true;
      }
    
    }
    /// <summary>
    /// Sizes first and then writes, holding the lock throughout, exactly as AdjustmentRule.WriteTo
    /// does.
    /// </summary>
    public override void WriteTo(global::System.IO.Stream output) {
  lock (UserDataStateSyncLock) {  int size = this.SerializedSize();
      global::VarintEncodingBase.CodedOutputStream codedOutput = global::VarintEncodingBase.CodedOutputStream.newInstance(output, size);
      Write(codedOutput);
      codedOutput.flush();
  }  }
    /// <summary>
    /// Uses the same length, address and body framing as AdjustmentRule.WriteDelimitedTo. The
    /// length covers the address varint plus the body.
    /// </summary>
    public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
  lock (UserDataStateSyncLock) {  int size = this.SerializedSize() + global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
      int sztotal = size;
        sztotal += global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(size);
  global::VarintEncodingBase.CodedOutputStream codedOutput = global::VarintEncodingBase.CodedOutputStream.newInstance(output, sztotal);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
      Write(codedOutput);
      codedOutput.flush();
  }  }
    /// <summary>
    /// Reentrant locking lets this method hold the lock while WriteTo and SerializedSize take it
    /// again.
    /// </summary>
    public override byte[] GetBytes() {
  lock (UserDataStateSyncLock) {      using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
      this.WriteTo(memoryStream);
      memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
      var streamBytes = new byte[memoryStream.Length];
      memoryStream.Read(streamBytes, 0, (int)memoryStream.Length);
      return streamBytes;
      }
  }  }
    public override byte[] GetBytesDelimited(int address) {
  lock (UserDataStateSyncLock) {      using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
      this.WriteDelimitedTo(memoryStream, address);
      memoryStream.Seek(0, global::System.IO.SeekOrigin.Begin);
      var streamBytes = new byte[memoryStream.Length];
      memoryStream.Read(streamBytes, 0, (int)memoryStream.Length);
      return streamBytes;
      }
  }  }

    /// <summary>
    /// Writes resource as field 1 and change as field 2, only when present, followed by unknown
    /// fields.
    /// </summary>
    protected override void Write(global::VarintEncodingBase.CodedOutputStream output) {
  lock (UserDataStateSyncLock) {      
      if (HasResource) {
        output.writeEnum(1, (int) resource);
      }
      if (HasChange) {
        output.writeEnum(2, (int) change);
      }
      WriteUnknownFields(output);
  }  }
    /// <summary>
    /// The cache covers only the two known fields. Unknown-field bytes are added on each return.
    /// </summary>
    protected override int SerializedSize() {
      int unknownFieldsSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      if (size != -1 && !updated) {
        return size + unknownFieldsSize;
      }
      
  lock (UserDataStateSyncLock) {      size = 0;
      if (HasResource) {
        size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(1, (int) resource);
      }
      if (HasChange) {
        size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(2, (int) change);
      }
      memoizedSerializedSize = size;
      updated = false;
  }
      return size + unknownFieldsSize;
    }

    public static UserDataState ParseUserDataState(byte[] bytes) {
      global::VarintEncodingBase.CodedInputStream input = global::VarintEncodingBase.CodedInputStream.newInstance(bytes);
      return ParseUserDataState(input);
    }

    public static UserDataState ParseUserDataState(byte[] bytes, int offset, int length) {
      global::VarintEncodingBase.CodedInputStream input = global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length);
      return ParseUserDataState(input);
    }
    
    public static UserDataState ParseUserDataState(global::System.IO.Stream stream) {
      global::VarintEncodingBase.CodedInputStream input = global::VarintEncodingBase.CodedInputStream.newInstance(stream);
      return ParseUserDataState(input);
    }

    /// <summary>
    /// Tag 8 is field 1 and tag 16 is field 2, both as varints. Casting does not validate, so
    /// out-of-range enum numbers survive the round trip.
    /// </summary>
    private static UserDataState ParseUserDataState(global::VarintEncodingBase.CodedInputStream input) {
      var builder = new UserDataState();
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          case 8: {
            builder.resource = (global::ELRONEX.UserDataState.RESOURCE) input.readEnum();
            continue;
          }
          case 16: {
            builder.change = (global::ELRONEX.UserDataState.CHANGE) input.readEnum();
            continue;
          }
        }
        
        builder.ParseUnknownField(tag, input);
      }
      
      return builder;
    }
  
    /// <summary>
    /// Exposes ParseUserDataState to readMessage so this type can be decoded as an embedded field.
    /// </summary>
    public sealed class UserDataStateBuilder : global::VarintEncodingBase.MessageBuilder<UserDataState> {
      protected override UserDataState Parse(global::VarintEncodingBase.CodedInputStream input) {
        return UserDataState.ParseUserDataState(input);
      }
    }
    
  }
  
}
