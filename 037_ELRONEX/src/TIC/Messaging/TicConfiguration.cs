/*
 * Holds a device configuration message: each field is stored as a nullable value and encoded with
 * a protobuf-style tag/varint format through CodedOutputStream and CodedInputStream. Setters and
 * Clear methods mark the object as changed, under a lock that every instance shares.
 * SerializedSize recomputes and memoizes the body size only after such a change, and the writing
 * methods use that size to allocate the output before Write emits the fields. Parsing runs the
 * other way: it reads tags until readTag returns 0, sends each known tag through the matching
 * setter, and passes every other tag to the base class.
 */
using System.IO;
using VarintEncodingBase;

namespace TIC.Messaging
{
  public class TicConfiguration : Message
  {
    
    #region Constructors and Initializers
    
    /// <summary>
    /// Leaves every field null, so every Has property is false until a setter or the parser assigns
    /// that field.
    /// </summary>
    public TicConfiguration() {}
    
    #endregion
    
    public sealed class TicConfigurationBuilder : MessageBuilder<TicConfiguration>
    {
      /// <summary>
      /// Delegates to the private CodedInputStream overload, so builder parsing and the public
      /// ParseTicConfiguration overloads decode the same way; as a nested class the builder can
      /// reach that private method.
      /// </summary>
      protected override TicConfiguration Parse(CodedInputStream input) { return TicConfiguration.ParseTicConfiguration(input); }
      
    }
    
    #region Declarations
    
    public enum LanguageType
    {
      ENGLISH = 0,
    }
    
    public enum CameraType
    {
      BASIC = 1,
      PLUS = 2,
      ELITE = 4,
    }
    
    public enum TemperatureUnitType
    {
      FAHRENHEIT = 0,
      CELSIUS = 1,
    }
    
    public enum RangeFinderUnitType
    {
      FEET = 0,
      METERS = 1,
    }
    
    /// <summary>
    /// Shared by compassEnableFlag, videoTransmitterEnableFlag and videoRecorderEnableFlag; each of
    /// those getters falls back to ALWAYS_OFF when the field is unset.
    /// </summary>
    public enum ModeType
    {
      ALWAYS_OFF = 0,
      ALWAYS_ON = 1,
      LOCAL_CONTROLLED_OFF = 2,
      LOCAL_CONTROLLED_ON = 3,
    }
    
    public enum CompassSettingType
    {
      MAGNETIC_NORTH = 0,
      TRUE_NORTH = 1,
    }
    
    public enum CompassDisplaySettingType
    {
      TEXT = 0,
      ICON = 1,
    }
    
    /// <summary>
    /// Has no zero member, yet the getter falls back to A (1) when unset; a parsed 0 is still
    /// stored through the cast, as an undefined value.
    /// </summary>
    public enum VideoTransmissionChannelType
    {
      A = 1,
      B = 2,
    }
    
    public enum StateType
    {
      OFF = 0,
      ON = 1,
    }
    
    /// <summary>
    /// Static, so one lock serializes setters, Clear calls, writes and size computation across
    /// every instance, not just this one. C# locks are re-entrant, which lets GetBytes, WriteTo and
    /// Write nest it on one thread.
    /// </summary>
    private static readonly object TicConfigurationSyncLock = new object();
    
    /// <summary>
    /// Dirty flag. Any setter that changes a value and every Clear call set it; SerializedSize
    /// resets it after it recomputes the memoized size.
    /// </summary>
    private bool updated;
    /// <summary>
    /// Null means unset. The Has properties test these fields and the getters substitute a default,
    /// so reading back a default value does not show whether the field was ever set.
    /// </summary>
    private LanguageType? m_languageSetting;
    private TemperatureUnitType? m_temperatureUnit;
    private RangeFinderUnitType? m_rangeFinderUnit;
    private ModeType? m_compassEnableFlag;
    private CompassDisplaySettingType? m_compassDisplayFlag;
    private CompassSettingType? m_compassTrueNorthFlag;
    private float? m_compassDeclinationAngle;
    private uint? m_plusModeEnableFlag;
    private ModeType? m_videoTransmitterEnableFlag;
    private VideoTransmissionChannelType? m_videoTransmitterChannelFlag;
    private ModeType? m_videoRecorderEnableFlag;
    private int? m_rTCDisplayFlag;
    private uint? m_displayMode;
    private string m_bootMsgLine1;
    private string m_bootMsgLine2;
    private string m_bootMsgLine3;
    private int? m_videoSegmentLength;
    private int? m_videoUSBSpeed;
    private uint? m_zoomEnabled;
    #endregion
    
    #region Public Accessors
    
    public bool HasLanguageSetting { get { return m_languageSetting != null; } }
    /// <summary>
    /// The setter compares the nullable field with the new value, so on a fresh object even the
    /// default (ENGLISH) counts as a change: the field becomes non-null and updated is set.
    /// Assigning the same value again leaves updated alone and keeps the memoized size.
    /// </summary>
    public LanguageType languageSetting { get { return m_languageSetting ?? LanguageType.ENGLISH; } set { 
                                                                                                          lock(TicConfigurationSyncLock) { if (m_languageSetting != value) {m_languageSetting = value; updated = true;} } } }
    public bool HasTemperatureUnit { get { return m_temperatureUnit != null; } }
    /// <summary>
    /// Like languageSetting and rangeFinderUnit, this field has no Clear method, and Write emits it
    /// whether or not it is set.
    /// </summary>
    public TemperatureUnitType temperatureUnit { get { return m_temperatureUnit ?? TemperatureUnitType.FAHRENHEIT; } set { 
                                                                                                                              lock(TicConfigurationSyncLock) { if (m_temperatureUnit != value) {m_temperatureUnit = value; updated = true;} } } }
    public bool HasRangeFinderUnit { get { return m_rangeFinderUnit != null; } }
    public RangeFinderUnitType rangeFinderUnit { get { return m_rangeFinderUnit ?? RangeFinderUnitType.FEET; } set { 
                                                                                                                       lock(TicConfigurationSyncLock) { if (m_rangeFinderUnit != value) {m_rangeFinderUnit = value; updated = true;} } } }
    public bool HasCompassEnableFlag { get { return m_compassEnableFlag != null; } }
    /// <summary>
    /// Example: on a new object HasCompassEnableFlag is false and field 4 is not written. Assigning
    /// ALWAYS_OFF, which equals the getter's default, makes it true and adds field 4 with value 0
    /// to the output.
    /// </summary>
    public ModeType compassEnableFlag { get { return m_compassEnableFlag ?? ModeType.ALWAYS_OFF; } set { 
                                                                                                            lock(TicConfigurationSyncLock) { if (m_compassEnableFlag != value) {m_compassEnableFlag = value; updated = true;} } } }
    /// <summary>
    /// Sets updated even when the field was already null, so the next SerializedSize call
    /// recomputes.
    /// </summary>
    public void ClearCompassEnableFlag() { lock(TicConfigurationSyncLock) { m_compassEnableFlag = null; updated = true;} }
    public bool HasCompassDisplayFlag { get { return m_compassDisplayFlag != null; } }
    public CompassDisplaySettingType compassDisplayFlag { get { return m_compassDisplayFlag ?? CompassDisplaySettingType.TEXT; } set { 
                                                                                                                                      lock(TicConfigurationSyncLock) { if (m_compassDisplayFlag != value) {m_compassDisplayFlag = value; updated = true;} } } }
    public void ClearCompassDisplayFlag() { lock(TicConfigurationSyncLock) { m_compassDisplayFlag = null; updated = true;} }
    public bool HasCompassTrueNorthFlag { get { return m_compassTrueNorthFlag != null; } }
    public CompassSettingType compassTrueNorthFlag { get { return m_compassTrueNorthFlag ?? CompassSettingType.MAGNETIC_NORTH; } set { 
                                                                                                                                      lock(TicConfigurationSyncLock) { if (m_compassTrueNorthFlag != value) {m_compassTrueNorthFlag = value; updated = true;} } } }
    public void ClearCompassTrueNorthFlag() { lock(TicConfigurationSyncLock) { m_compassTrueNorthFlag = null; updated = true;} }
    public bool HasCompassDeclinationAngle { get { return m_compassDeclinationAngle != null; } }
    public void ClearCompassDeclinationAngle() { lock(TicConfigurationSyncLock) { m_compassDeclinationAngle = null; updated = true;} }
    /// <summary>
    /// A float field: when present it costs a one-byte tag plus four fixed bytes on the wire.
    /// </summary>
    public float compassDeclinationAngle { get { return m_compassDeclinationAngle ?? 0f; } set { 
                                                                                                 lock(TicConfigurationSyncLock) { if (m_compassDeclinationAngle != value) {m_compassDeclinationAngle = value; updated = true;} } } }
    public bool HasPlusModeEnableFlag { get { return m_plusModeEnableFlag != null; } }
    public void ClearPlusModeEnableFlag() { lock(TicConfigurationSyncLock) { m_plusModeEnableFlag = null; updated = true;} }
    public uint plusModeEnableFlag { get { return m_plusModeEnableFlag ?? 0; } set { 
                                                                                     lock(TicConfigurationSyncLock) { if (m_plusModeEnableFlag != value) {m_plusModeEnableFlag = value; updated = true;} } } }
    public bool HasVideoTransmitterEnableFlag { get { return m_videoTransmitterEnableFlag != null; } }
    public ModeType videoTransmitterEnableFlag { get { return m_videoTransmitterEnableFlag ?? ModeType.ALWAYS_OFF; } set { 
                                                                                                                           lock(TicConfigurationSyncLock) { if (m_videoTransmitterEnableFlag != value) {m_videoTransmitterEnableFlag = value; updated = true;} } } }
    public void ClearVideoTransmitterEnableFlag() { lock(TicConfigurationSyncLock) { m_videoTransmitterEnableFlag = null; updated = true;} }
    public bool HasVideoTransmitterChannelFlag { get { return m_videoTransmitterChannelFlag != null; } }
    public VideoTransmissionChannelType videoTransmitterChannelFlag { get { return m_videoTransmitterChannelFlag ?? VideoTransmissionChannelType.A; } set { 
                                                                                                                                                            lock(TicConfigurationSyncLock) { if (m_videoTransmitterChannelFlag != value) {m_videoTransmitterChannelFlag = value; updated = true;} } } }
    public void ClearVideoTransmitterChannelFlag() { lock(TicConfigurationSyncLock) { m_videoTransmitterChannelFlag = null; updated = true;} }
    public bool HasVideoRecorderEnableFlag { get { return m_videoRecorderEnableFlag != null; } }
    public ModeType videoRecorderEnableFlag { get { return m_videoRecorderEnableFlag ?? ModeType.ALWAYS_OFF; } set { 
                                                                                                                    lock(TicConfigurationSyncLock) { if (m_videoRecorderEnableFlag != value) {m_videoRecorderEnableFlag = value; updated = true;} } } }
    public void ClearVideoRecorderEnableFlag() { lock(TicConfigurationSyncLock) { m_videoRecorderEnableFlag = null; updated = true;} }
    public bool HasRTCDisplayFlag { get { return m_rTCDisplayFlag != null; } }
    public void ClearRTCDisplayFlag() { lock(TicConfigurationSyncLock) { m_rTCDisplayFlag = null; updated = true;} }
    /// <summary>
    /// Written as a plain int32 varint, unlike the zigzag SInt32 fields further down, so negative
    /// values take the long varint form.
    /// </summary>
    public int rTCDisplayFlag { get { return m_rTCDisplayFlag ?? 0; } set { 
                                                                           lock(TicConfigurationSyncLock) { if (m_rTCDisplayFlag != value) {m_rTCDisplayFlag = value; updated = true;} } } }
    public bool HasDisplayMode { get { return m_displayMode != null; } }
    public void ClearDisplayMode() { lock(TicConfigurationSyncLock) { m_displayMode = null; updated = true;} }
    public uint displayMode { get { return m_displayMode ?? 0; } set { 
                                                                        lock(TicConfigurationSyncLock) { if (m_displayMode != value) {m_displayMode = value; updated = true;} } } }
    /// <summary>
    /// Presence for the boot message lines means non-empty, not non-null. Assigning string.Empty
    /// stores it and sets updated, but HasBootMsgLine1 stays false and Write skips field 14.
    /// </summary>
    public bool HasBootMsgLine1 { get { return string.IsNullOrEmpty(m_bootMsgLine1) == false; } }
    /// <summary>
    /// The getter turns null into string.Empty, so callers never receive null.
    /// </summary>
    public string bootMsgLine1 { get { return m_bootMsgLine1 ?? string.Empty; } set { 
                                                                                     lock(TicConfigurationSyncLock) { if (m_bootMsgLine1 != value) {m_bootMsgLine1 = value; updated = true;} } } }
    public bool HasBootMsgLine2 { get { return string.IsNullOrEmpty(m_bootMsgLine2) == false; } }
    public string bootMsgLine2 { get { return m_bootMsgLine2 ?? string.Empty; } set { 
                                                                                     lock(TicConfigurationSyncLock) { if (m_bootMsgLine2 != value) {m_bootMsgLine2 = value; updated = true;} } } }
    public bool HasBootMsgLine3 { get { return string.IsNullOrEmpty(m_bootMsgLine3) == false; } }
    public string bootMsgLine3 { get { return m_bootMsgLine3 ?? string.Empty; } set { 
                                                                                     lock(TicConfigurationSyncLock) { if (m_bootMsgLine3 != value) {m_bootMsgLine3 = value; updated = true;} } } }
    public bool HasVideoSegmentLength { get { return m_videoSegmentLength != null; } }
    public void ClearVideoSegmentLength() { lock(TicConfigurationSyncLock) { m_videoSegmentLength = null; updated = true;} }
    /// <summary>
    /// Encoded with zigzag SInt32, so small negatives stay short; for example, -1 maps to 1 and
    /// takes one byte.
    /// </summary>
    public int videoSegmentLength { get { return m_videoSegmentLength ?? 0; } set { 
                                                                                    lock(TicConfigurationSyncLock) { if (m_videoSegmentLength != value) {m_videoSegmentLength = value; updated = true;} } } }
    public bool HasVideoUSBSpeed { get { return m_videoUSBSpeed != null; } }
    public void ClearVideoUSBSpeed() { lock(TicConfigurationSyncLock) { m_videoUSBSpeed = null; updated = true;} }
    public int videoUSBSpeed { get { return m_videoUSBSpeed ?? 0; } set { 
                                                                          lock(TicConfigurationSyncLock) { if (m_videoUSBSpeed != value) {m_videoUSBSpeed = value; updated = true;} } } }
    public bool HasZoomEnabled { get { return m_zoomEnabled != null; } }
    public void ClearZoomEnabled() { lock(TicConfigurationSyncLock) { m_zoomEnabled = null; updated = true;} }
    public uint zoomEnabled { get { return m_zoomEnabled ?? 0; } set { 
                                                                       lock(TicConfigurationSyncLock) { if (m_zoomEnabled != value) {m_zoomEnabled = value; updated = true;} } } }
    #endregion
    
    #region Public methods
    /// <summary>
    /// Computes the size first because CodedOutputStream.newInstance receives it along with the
    /// stream. Write then emits the fields, and flush pushes the buffered bytes to output. The
    /// whole sequence runs under the shared lock, so no setter can change a field between sizing
    /// and writing.
    /// </summary>
    public override void WriteTo(Stream output)
    {
      lock(TicConfigurationSyncLock)
      {
        int size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    
    /// <summary>
    /// Frames the message as a varint length, then the address as an unsigned varint, then the
    /// body. The length covers the address plus the body but not itself.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address)
    {
      lock(TicConfigurationSyncLock)
      {
        // Example: a 10-byte body with address 5 gives size 10 + 1 = 11, since 5 fits in one
        // varint byte.
        int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalWriteMessageLength = size;
        // Adds the length prefix's own bytes: 11 needs one, so 12 bytes are written in total.
        totalWriteMessageLength += CodedOutputStream.computeInt32SizeNoTag(size);
        
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, totalWriteMessageLength);
        // The prefix goes before the address and body so a reader learns how many bytes follow
        // before reading them.
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }
    
    /// <summary>
    /// Serializes into a MemoryStream and copies it out. WriteTo takes the lock again inside, which
    /// is allowed because the same thread already holds it.
    /// </summary>
    public override byte[] GetBytes()
    {
      lock(TicConfigurationSyncLock)
      {
        byte[] bytes;
        using(MemoryStream rawOut = new MemoryStream())
        {
          WriteTo(rawOut);
          // WriteTo leaves the position at the end, so the stream is rewound before the Read that
          // fills the array.
          rawOut.Seek(0, SeekOrigin.Begin);
          bytes = new byte[rawOut.Length];
          rawOut.Read(bytes, 0, (int) rawOut.Length);
        }
        return bytes;
      }
    }
    
    /// <summary>
    /// Same as GetBytes, but the bytes start with WriteDelimitedTo's length prefix and address,
    /// followed by the body.
    /// </summary>
    public override byte[] GetBytesDelimited(int address)
    {
      lock(TicConfigurationSyncLock)
      {
        byte[] bytes;
        using(MemoryStream rawOut = new MemoryStream())
        {
          WriteDelimitedTo(rawOut, address);
          rawOut.Seek(0, SeekOrigin.Begin);
          bytes = new byte[rawOut.Length];
          rawOut.Read(bytes, 0, (int) rawOut.Length);
        }
        return bytes;
      }
    }
    
    #endregion
    
    #region Private details
    /// <summary>
    /// Field numbers used on the wire. The parser's case labels are these numbers times eight plus
    /// the wire type: 0 for varint, 5 for 32-bit, 2 for length-delimited.
    /// </summary>
    public const int LANGUAGESETTING_FIELD_NUMBER = 1;
    
    public const int TEMPERATUREUNIT_FIELD_NUMBER = 2;
    
    public const int RANGEFINDERUNIT_FIELD_NUMBER = 3;
    
    public const int COMPASSENABLEFLAG_FIELD_NUMBER = 4;
    
    public const int COMPASSDISPLAYFLAG_FIELD_NUMBER = 5;
    
    public const int COMPASSTRUENORTHFLAG_FIELD_NUMBER = 6;
    
    public const int COMPASSDECLINATIONANGLE_FIELD_NUMBER = 7;
    
    public const int PLUSMODEENABLEFLAG_FIELD_NUMBER = 8;
    
    public const int VIDEOTRANSMITTERENABLEFLAG_FIELD_NUMBER = 9;
    
    public const int VIDEOTRANSMITTERCHANNELFLAG_FIELD_NUMBER = 10;
    
    public const int VIDEORECORDERENABLEFLAG_FIELD_NUMBER = 11;
    
    public const int RTCDISPLAYFLAG_FIELD_NUMBER = 12;
    
    public const int DISPLAYMODE_FIELD_NUMBER = 13;
    
    public const int BOOTMSGLINE1_FIELD_NUMBER = 14;
    
    public const int BOOTMSGLINE2_FIELD_NUMBER = 15;
    
    public const int BOOTMSGLINE3_FIELD_NUMBER = 16;
    
    public const int VIDEOSEGMENTLENGTH_FIELD_NUMBER = 17;
    
    public const int VIDEOUSBSPEED_FIELD_NUMBER = 18;
    
    public const int ZOOMENABLED_FIELD_NUMBER = 19;
    /// <summary>
    /// Emits fields in ascending field-number order, then the base class's unknown fields. The
    /// conditions here must match SerializedSize exactly, because WriteTo and WriteDelimitedTo size
    /// the output and the length prefix from that method.
    /// </summary>
    protected override void Write(CodedOutputStream output)
    {
      lock(TicConfigurationSyncLock)
      {
        // Fields 1 to 3 are written unconditionally, using the getter default when unset. A fresh
        // object therefore still encodes three tag/value pairs of two bytes each, 6 bytes in
        // total.
        output.writeEnum(1, (int)languageSetting);
        output.writeEnum(2, (int)temperatureUnit);
        output.writeEnum(3, (int)rangeFinderUnit);
        if (HasCompassEnableFlag)
        {
          output.writeEnum(4, (int)compassEnableFlag);
        }
        if (HasCompassDisplayFlag)
        {
          output.writeEnum(5, (int)compassDisplayFlag);
        }
        if (HasCompassTrueNorthFlag)
        {
          output.writeEnum(6, (int)compassTrueNorthFlag);
        }
        if (HasCompassDeclinationAngle)
        {
          output.writeFloat(7, compassDeclinationAngle);
        }
        if (HasPlusModeEnableFlag)
        {
          // The uint is cast to int for writeUInt32; SerializedSize applies the same cast, so the
          // sizes and the bytes agree.
          output.writeUInt32(8, (int)plusModeEnableFlag);
        }
        if (HasVideoTransmitterEnableFlag)
        {
          output.writeEnum(9, (int)videoTransmitterEnableFlag);
        }
        if (HasVideoTransmitterChannelFlag)
        {
          // From here the named constants replace literal numbers; both name the same field
          // numbers.
          output.writeEnum(VIDEOTRANSMITTERCHANNELFLAG_FIELD_NUMBER, (int)videoTransmitterChannelFlag);
        }
        if (HasVideoRecorderEnableFlag)
        {
          output.writeEnum(VIDEORECORDERENABLEFLAG_FIELD_NUMBER, (int)videoRecorderEnableFlag);
        }
        if (HasRTCDisplayFlag)
        {
          output.writeInt32(RTCDISPLAYFLAG_FIELD_NUMBER, rTCDisplayFlag);
        }
        if (HasDisplayMode)
        {
          output.writeUInt32(DISPLAYMODE_FIELD_NUMBER, (int)displayMode);
        }
        if (HasBootMsgLine1)
        {
          // Field 14 is length-delimited: tag 114, then a varint length, then the string bytes.
          output.writeString(BOOTMSGLINE1_FIELD_NUMBER, bootMsgLine1);
        }
        if (HasBootMsgLine2)
        {
          output.writeString(BOOTMSGLINE2_FIELD_NUMBER, bootMsgLine2);
        }
        if (HasBootMsgLine3)
        {
          // Field 16 is the first whose tag, 16 × 8 + 2 = 130, no longer fits in one varint byte,
          // so its tag costs two bytes.
          output.writeString(BOOTMSGLINE3_FIELD_NUMBER, bootMsgLine3);
        }
        if (HasVideoSegmentLength)
        {
          output.writeSInt32(VIDEOSEGMENTLENGTH_FIELD_NUMBER, videoSegmentLength);
        }
        if (HasVideoUSBSpeed)
        {
          output.writeSInt32(VIDEOUSBSPEED_FIELD_NUMBER, videoUSBSpeed);
        }
        if (HasZoomEnabled)
        {
          output.writeUInt32(ZOOMENABLED_FIELD_NUMBER, (int)zoomEnabled);
        }
        // Unknown fields come last; SerializedSize adds their size separately, outside the memo.
        base.WriteUnknownFields(output);
      }
    }
    
    /// <summary>
    /// -1 means no size has been computed yet. The memo holds only this class's fields, not the
    /// unknown fields.
    /// </summary>
    private int memoizedSerializedSize = -1;
    protected override int SerializedSize()
    {
      // Read on every call and never memoized, so a change in the base class's unknown fields
      // shows up without touching updated.
      int cachedUnknownSerializedSize = this.UnknownFieldsSerializedSize;
      int tempSerializedSize = this.memoizedSerializedSize;
      // Reuses the memo only when one exists and no setter or Clear call has run since; otherwise
      // the sum is rebuilt field by field.
      if (tempSerializedSize != -1 && updated == false)
      {
        return tempSerializedSize + cachedUnknownSerializedSize;
      }
      lock(TicConfigurationSyncLock)
      {
        tempSerializedSize = 0;
        // Each compute call counts both the tag and the value bytes. These three fields are
        // counted unconditionally, matching Write.
        tempSerializedSize += CodedOutputStream.computeEnumSize(1, (int)languageSetting);
        tempSerializedSize += CodedOutputStream.computeEnumSize(2, (int)temperatureUnit);
        tempSerializedSize += CodedOutputStream.computeEnumSize(3, (int)rangeFinderUnit);
        if (HasCompassEnableFlag)
        {
          tempSerializedSize += CodedOutputStream.computeEnumSize(4, (int)compassEnableFlag);
        }
        if (HasCompassDisplayFlag)
        {
          tempSerializedSize += CodedOutputStream.computeEnumSize(5, (int)compassDisplayFlag);
        }
        if (HasCompassTrueNorthFlag)
        {
          tempSerializedSize += CodedOutputStream.computeEnumSize(6, (int)compassTrueNorthFlag);
        }
        if (HasCompassDeclinationAngle)
        {
          tempSerializedSize += CodedOutputStream.computeFloatSize(7, compassDeclinationAngle);
        }
        if (HasPlusModeEnableFlag)
        {
          tempSerializedSize += CodedOutputStream.computeUInt32Size(8, (int)plusModeEnableFlag);
        }
        if (HasVideoTransmitterEnableFlag)
        {
          tempSerializedSize += CodedOutputStream.computeEnumSize(9, (int)videoTransmitterEnableFlag);
        }
        if (HasVideoTransmitterChannelFlag)
        {
          tempSerializedSize += CodedOutputStream.computeEnumSize(VIDEOTRANSMITTERCHANNELFLAG_FIELD_NUMBER, (int)videoTransmitterChannelFlag);
        }
        if (HasVideoRecorderEnableFlag)
        {
          tempSerializedSize += CodedOutputStream.computeEnumSize(VIDEORECORDERENABLEFLAG_FIELD_NUMBER, (int)videoRecorderEnableFlag);
        }
        if (HasRTCDisplayFlag)
        {
          tempSerializedSize += CodedOutputStream.computeInt32Size(RTCDISPLAYFLAG_FIELD_NUMBER, rTCDisplayFlag);
        }
        if (HasDisplayMode)
        {
          tempSerializedSize += CodedOutputStream.computeUInt32Size(DISPLAYMODE_FIELD_NUMBER, (int)displayMode);
        }
        if (HasBootMsgLine1)
        {
          tempSerializedSize += CodedOutputStream.computeStringSize(BOOTMSGLINE1_FIELD_NUMBER, bootMsgLine1);
        }
        if (HasBootMsgLine2)
        {
          tempSerializedSize += CodedOutputStream.computeStringSize(BOOTMSGLINE2_FIELD_NUMBER, bootMsgLine2);
        }
        if (HasBootMsgLine3)
        {
          tempSerializedSize += CodedOutputStream.computeStringSize(BOOTMSGLINE3_FIELD_NUMBER, bootMsgLine3);
        }
        if (HasVideoSegmentLength)
        {
          tempSerializedSize += CodedOutputStream.computeSInt32Size(VIDEOSEGMENTLENGTH_FIELD_NUMBER, videoSegmentLength);
        }
        if (HasVideoUSBSpeed)
        {
          tempSerializedSize += CodedOutputStream.computeSInt32Size(VIDEOUSBSPEED_FIELD_NUMBER, videoUSBSpeed);
        }
        if (HasZoomEnabled)
        {
          tempSerializedSize += CodedOutputStream.computeUInt32Size(ZOOMENABLED_FIELD_NUMBER, (int)zoomEnabled);
        }
        // Stores the memo and clears updated together under the lock, so both match the fields
        // just measured.
        memoizedSerializedSize = tempSerializedSize;
        updated = false;
        
      }
      return tempSerializedSize + cachedUnknownSerializedSize;
    }
    
    #endregion
    
    /// <summary>
    /// Parses a whole byte array as one message with no length prefix or address, which is the form
    /// GetBytes produces, not GetBytesDelimited.
    /// </summary>
    public static TicConfiguration ParseTicConfiguration(byte[] bytes)
    {
      CodedInputStream input = CodedInputStream.newInstance(bytes);
      return ParseTicConfiguration(input);
    }
    
    /// <summary>
    /// Parses only length bytes starting at offset, for a message embedded in a larger buffer.
    /// </summary>
    public static TicConfiguration ParseTicConfiguration(byte[] bytes, int offset, int length)
    {
      CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
      return ParseTicConfiguration(input);
    }
    
    public static TicConfiguration ParseTicConfiguration(Stream stream)
    {
      CodedInputStream input = CodedInputStream.newInstance(stream);
      return ParseTicConfiguration(input);
    }
    
    /// <summary>
    /// Builds the result through the public setters, so each decoded field leaves it marked updated
    /// and the first SerializedSize call computes the size from scratch. Fields may arrive in any
    /// order, and a repeated tag overwrites the earlier value.
    /// </summary>
    private static TicConfiguration ParseTicConfiguration(CodedInputStream input)
    {
      TicConfiguration result = new TicConfiguration();
      // A tag of 0 ends the loop; under protobuf conventions readTag returns 0 when the input is
      // exhausted.
      for (int tag = input.readTag(); tag != 0; tag = input.readTag())
      {
        switch (tag)
        {
          // Tag 8 is field 1 with wire type 0 (1 × 8 + 0). The varint is cast to the enum without
          // checking that it names a defined member.
          case 8:
          {
            result.languageSetting = (LanguageType) input.readEnum();
            break;
          }
          case 16:
          {
            result.temperatureUnit = (TemperatureUnitType) input.readEnum();
            break;
          }
          case 24:
          {
            result.rangeFinderUnit = (RangeFinderUnitType) input.readEnum();
            break;
          }
          case 32:
          {
            result.compassEnableFlag = (ModeType) input.readEnum();
            break;
          }
          case 40:
          {
            result.compassDisplayFlag = (CompassDisplaySettingType) input.readEnum();
            break;
          }
          case 48:
          {
            result.compassTrueNorthFlag = (CompassSettingType) input.readEnum();
            break;
          }
          // Tag 61 is field 7 with wire type 5 (7 × 8 + 5), a fixed four-byte float.
          case 61:
          {
            result.compassDeclinationAngle = input.readFloat();
            break;
          }
          case 64:
          {
            result.plusModeEnableFlag = (uint) input.readUInt32();
            break;
          }
          case 72:
          {
            result.videoTransmitterEnableFlag = (ModeType) input.readEnum();
            break;
          }
          case 80:
          {
            result.videoTransmitterChannelFlag = (VideoTransmissionChannelType) input.readEnum();
            break;
          }
          case 88:
          {
            result.videoRecorderEnableFlag = (ModeType) input.readEnum();
            break;
          }
          case 96:
          {
            result.rTCDisplayFlag = input.readInt32();
            break;
          }
          case 104:
          {
            result.displayMode = (uint) input.readUInt32();
            break;
          }
          // Tag 114 is field 14 with wire type 2 (14 × 8 + 2), a length-prefixed string.
          case 114:
          {
            result.bootMsgLine1 = input.readString();
            break;
          }
          case 122:
          {
            result.bootMsgLine2 = input.readString();
            break;
          }
          case 130:
          {
            result.bootMsgLine3 = input.readString();
            break;
          }
          // Tag 136 is field 17 as a zigzag varint; readSInt32 undoes the zigzag mapping used when
          // writing.
          case 136:
          {
            result.videoSegmentLength = input.readSInt32();
            break;
          }
          case 144:
          {
            result.videoUSBSpeed = input.readSInt32();
            break;
          }
          case 152:
          {
            result.zoomEnabled = (uint) input.readUInt32();
            break;
          }
          // Any other tag goes to the base class's ParseUnknownField instead of a setter,
          // including a known field number that arrives with a different wire type.
          default:
          {
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return result;
    }
    
  }
  
}
