/*
 * Holds a device configuration as a set of optional numbered fields and converts it to and from a
 * tagged binary stream. Each field keeps a nullable backing value. Its Has property reports
 * whether the field is present, its getter falls back to a default when the field is absent, and
 * its setter records a change under one lock shared by every instance. Write and SerializedSize
 * walk the fields in the same order with the same presence tests, and SerializedSize caches its
 * total until a setter or Clear raises the updated flag. ParseTicConfiguration reads tags until
 * the stream yields 0 and passes each value through the setters; unknown tags go to the base class
 * and are written back after the known fields.
 */
using System.IO;
using VarintEncodingBase;

namespace TIC {
namespace Messaging{
  
  //================================================================================
  // TIC configuration helper class
  //================================================================================
  
  public class TicConfiguration : Message {

    //================================================================================
    // enum valid for several fields
    //================================================================================
    public enum ModeType {
      /// <summary>
      /// Shared by compassEnableFlag, videoTransmitterEnableFlag and videoRecorderEnableFlag;
      /// ALWAYS_OFF (0) is what those getters return when their field is absent.
      /// </summary>
      ALWAYS_OFF                  = 0,
      ALWAYS_ON                   = 1,
      LOCAL_CONTROLLED_OFF        = 2,
      LOCAL_CONTROLLED_ON         = 3,
    }
    public enum StateType {
      OFF                         = 0,
      ON                          = 1,
    }
    
    //================================================================================
    // Fields
    //================================================================================
    
    private bool updated = false;
    /// <summary>
    /// Static, so one lock serves all instances: a setter on one configuration waits while any
    /// other is serializing. C# locks are re-entrant, so the nested locking chain GetBytes,
    /// WriteTo, SerializedSize and Write does not block its own thread. The updated flag above is
    /// set under this lock by every setter and Clear, and cleared only by SerializedSize.
    /// </summary>
    private static readonly object TicConfigurationSyncLock = new object();    

    //================================================================================
    // languageSetting
    //================================================================================
    public enum LanguageType {
      ENGLISH                     = 0,
    }
    /// <summary>
    /// Parsing matches this field on tag 8, which is field number 1 times eight plus wire type 0.
    /// </summary>
    public const int LANGUAGESETTING_FIELD_NUMBER = 1;
    /// <summary>
    /// Null means the field was never assigned; no Clear method exists for this field, so once set
    /// it stays present.
    /// </summary>
    private System.Nullable<LanguageType> m_languageSetting = (System.Nullable<LanguageType>)null;

    public bool HasLanguageSetting {
      get { return m_languageSetting != null; }
    }

    public LanguageType languageSetting {
      // ENGLISH is returned when unset, and Write emits field 1 unconditionally, so an instance
      // that never set it still serializes ENGLISH.
      get { return m_languageSetting ?? LanguageType.ENGLISH; }
      set { 
        // Lifted comparison: a null backing value never equals a real value, so the first
        // assignment always marks the field present and sets updated, even for ENGLISH. Assigning
        // the current value skips the lock and leaves the cached size valid.
        if(m_languageSetting != value) {
          lock (TicConfigurationSyncLock) {
            m_languageSetting = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // TemperatureUnitType
    //================================================================================
    public enum TemperatureUnitType {
      FAHRENHEIT                  = 0,
      CELSIUS                     = 1,
    }
    public const int TEMPERATUREUNIT_FIELD_NUMBER = 2;
    private TemperatureUnitType? m_temperatureUnit = (TemperatureUnitType?)null;

    public bool HasTemperatureUnit {
      get { return m_temperatureUnit != null; }
    }

    public TemperatureUnitType temperatureUnit {
      // Falls back to FAHRENHEIT (0); like fields 1 and 3, field 2 is written even when absent, so
      // a reader always receives a unit.
      get { return m_temperatureUnit ?? TemperatureUnitType.FAHRENHEIT; }
      set { 
        if(m_temperatureUnit != value) {
          lock (TicConfigurationSyncLock) {
            m_temperatureUnit = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // rangeFinderUnit
    //================================================================================
    public enum RangeFinderUnitType {
      FEET                        = 0,
      METERS                      = 1,
    }
    public const int RANGEFINDERUNIT_FIELD_NUMBER = 3;
    private RangeFinderUnitType? m_rangeFinderUnit = (RangeFinderUnitType?)null;

    public bool HasRangeFinderUnit {
      get { return m_rangeFinderUnit != null; }
    }

    public RangeFinderUnitType rangeFinderUnit {
      // Falls back to FEET (0); field 3 is always written, so absence and FEET produce the same
      // bytes.
      get { return m_rangeFinderUnit ?? RangeFinderUnitType.FEET; }
      set { 
        if(m_rangeFinderUnit != value) {
          lock (TicConfigurationSyncLock) {
            m_rangeFinderUnit = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // compassEnableFlag
    //================================================================================
    public const int COMPASSENABLEFLAG_FIELD_NUMBER = 4;
    private ModeType? m_compassEnableFlag = (ModeType?)null;

    public bool HasCompassEnableFlag {
      get { return m_compassEnableFlag != null; }
    }

    public ModeType compassEnableFlag {
      // Returns ALWAYS_OFF when absent, but unlike fields 1 to 3 this field is left out of the
      // output when absent, so a reader can tell "unset" from an explicit ALWAYS_OFF.
      get { return m_compassEnableFlag ?? ModeType.ALWAYS_OFF; }
      set { 
        if(m_compassEnableFlag != value) {
          lock (TicConfigurationSyncLock) {
            m_compassEnableFlag = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Resets the field to absent so Write and SerializedSize skip tag 4. It sets updated even when
    /// the field was already null, which forces one extra size recomputation.
    /// </summary>
    public void ClearCompassEnableFlag() {
      lock (TicConfigurationSyncLock) {
        m_compassEnableFlag = (ModeType?)null;
        updated = true;
      }
    }

    //================================================================================
    // compassDisplayFlag
    //================================================================================
    public enum CompassDisplaySettingType {
      TEXT                        = 0,
      ICON                        = 1,
    }
    public const int COMPASSDISPLAYFLAG_FIELD_NUMBER = 5;
    private CompassDisplaySettingType? m_compassDisplayFlag = (CompassDisplaySettingType?)null;

    public bool HasCompassDisplayFlag {
      get { return m_compassDisplayFlag != null; }
    }

    public CompassDisplaySettingType compassDisplayFlag {
      // Falls back to TEXT (0) when absent; only written when HasCompassDisplayFlag holds.
      get { return m_compassDisplayFlag ?? CompassDisplaySettingType.TEXT; }
      set { 
        if(m_compassDisplayFlag != value) {
          lock (TicConfigurationSyncLock) {
            m_compassDisplayFlag = value;
            updated = true;
          }
        }
      }
    }

    public void ClearCompassDisplayFlag() {
      lock (TicConfigurationSyncLock) {
        m_compassDisplayFlag = (CompassDisplaySettingType?)null;
        updated = true;
      }
    }

    //================================================================================
    // compassTrueNorthFlag
    //================================================================================
    public enum CompassSettingType {
      MAGNETIC_NORTH              = 0,
      TRUE_NORTH                  = 1,
    }
    public const int COMPASSTRUENORTHFLAG_FIELD_NUMBER = 6;
    private CompassSettingType? m_compassTrueNorthFlag = (CompassSettingType?)null;

    public bool HasCompassTrueNorthFlag {
      get { return m_compassTrueNorthFlag != null; }
    }

    public CompassSettingType compassTrueNorthFlag {
      // Falls back to MAGNETIC_NORTH (0) when absent; omitted from output when absent.
      get { return m_compassTrueNorthFlag ?? CompassSettingType.MAGNETIC_NORTH; }
      set { 
        if(m_compassTrueNorthFlag != value) {
          lock (TicConfigurationSyncLock) {
            m_compassTrueNorthFlag = value;
            updated = true;
          }
        }
      }
    }

    public void ClearCompassTrueNorthFlag() {
      lock (TicConfigurationSyncLock) {
        m_compassTrueNorthFlag = (CompassSettingType?)null;
        updated = true;
      }
    }

    //================================================================================
    // compassDeclinationAngle
    //================================================================================
    public const int COMPASSDECLINATIONANGLE_FIELD_NUMBER = 7;
    /// <summary>
    /// Encoded as a fixed-width float (wire type 5), not a varint, which is why its parse tag is 61
    /// rather than a multiple of eight.
    /// </summary>
    private System.Nullable<float> m_compassDeclinationAngle = (System.Nullable<float>)null;

    public bool HasCompassDeclinationAngle {
      get { return m_compassDeclinationAngle != null; }
    }

    public void ClearCompassDeclinationAngle() {
      lock (TicConfigurationSyncLock) {
        m_compassDeclinationAngle = (System.Nullable<float>)null;
        updated = true;
      }
    }
    public float compassDeclinationAngle {
      // Returns 0f when absent. Check HasCompassDeclinationAngle to tell a real zero angle from a
      // missing one.
      get { return m_compassDeclinationAngle ?? 0f; }
      set { 
        // A NaN never compares equal, so assigning NaN always takes the lock and sets updated,
        // even if NaN is already stored.
        if(m_compassDeclinationAngle != value) {
          lock (TicConfigurationSyncLock) {
            m_compassDeclinationAngle = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // plusModeEnableFlag
    //================================================================================
    public const int PLUSMODEENABLEFLAG_FIELD_NUMBER = 8;
    /// <summary>
    /// Unsigned backing value; Write casts it to int for the writer and the parser casts readUInt32
    /// back to uint.
    /// </summary>
    private System.Nullable<uint> m_plusModeEnableFlag = (System.Nullable<uint>)null;

    public bool HasPlusModeEnableFlag {
      get { return m_plusModeEnableFlag != null; }
    }

    public void ClearPlusModeEnableFlag() {
      lock (TicConfigurationSyncLock) {
        m_plusModeEnableFlag = (System.Nullable<uint>)null;
        updated = true;
      }
    }
    public uint plusModeEnableFlag {
      // Returns 0 when absent; use HasPlusModeEnableFlag to distinguish an explicit 0.
      get { return m_plusModeEnableFlag ?? 0; }
      set { 
        if(m_plusModeEnableFlag != value) {
          lock (TicConfigurationSyncLock) {
            m_plusModeEnableFlag = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // videoTransmitterEnableFlag
    //================================================================================
    public const int VIDEOTRANSMITTERENABLEFLAG_FIELD_NUMBER = 9;
    private ModeType? m_videoTransmitterEnableFlag = (ModeType?)null;

    public bool HasVideoTransmitterEnableFlag {
      get { return m_videoTransmitterEnableFlag != null; }
    }

    public ModeType videoTransmitterEnableFlag {
      // Returns ALWAYS_OFF when absent; field 9 is only written when present.
      get { return m_videoTransmitterEnableFlag ?? ModeType.ALWAYS_OFF; }
      set { 
        if(m_videoTransmitterEnableFlag != value) {
          lock (TicConfigurationSyncLock) {
            m_videoTransmitterEnableFlag = value;
            updated = true;
          }
        }
      }
    }

    public void ClearVideoTransmitterEnableFlag() {
      lock (TicConfigurationSyncLock) {
        m_videoTransmitterEnableFlag = (ModeType?)null;
        updated = true;
      }
    }

    //================================================================================
    // VideoTransmissionChannelType
    //================================================================================
    public enum VideoTransmissionChannelType {
      /// <summary>
      /// This enum has no 0 member; its first value is A = 1.
      /// </summary>
      A                           = 1,
      B                           = 2,
    }
    public const int VIDEOTRANSMITTERCHANNELFLAG_FIELD_NUMBER = 10;
    private VideoTransmissionChannelType? m_videoTransmitterChannelFlag = (VideoTransmissionChannelType?)null;

    public bool HasVideoTransmitterChannelFlag {
      get { return m_videoTransmitterChannelFlag != null; }
    }

    public VideoTransmissionChannelType videoTransmitterChannelFlag {
      // The getter returns A when absent, so an unset channel and an explicit A read the same
      // here; only HasVideoTransmitterChannelFlag tells them apart, and only the explicit one is
      // written.
      get { return m_videoTransmitterChannelFlag ?? VideoTransmissionChannelType.A; }
      set { 
        if(m_videoTransmitterChannelFlag != value) {
          lock (TicConfigurationSyncLock) {
            m_videoTransmitterChannelFlag = value;
            updated = true;
          }
        }
      }
    }

    public void ClearVideoTransmitterChannelFlag() {
      lock (TicConfigurationSyncLock) {
        m_videoTransmitterChannelFlag = (VideoTransmissionChannelType?)null;
        updated = true;
      }
    }

    //================================================================================
    // videoRecorderEnableFlag
    //================================================================================
    public enum CameraType {
      BASIC                       = 1,
      PLUS                        = 2,
      ELITE                       = 4,
    }
    public const int VIDEORECORDERENABLEFLAG_FIELD_NUMBER = 11;
    private ModeType? m_videoRecorderEnableFlag = (ModeType?)null;

    public bool HasVideoRecorderEnableFlag {
      get { return m_videoRecorderEnableFlag != null; }
    }

    public ModeType videoRecorderEnableFlag {
      // Returns ALWAYS_OFF when absent; field 11 is written only when present.
      get { return m_videoRecorderEnableFlag ?? ModeType.ALWAYS_OFF; }
      set { 
        if(m_videoRecorderEnableFlag != value) {
          lock (TicConfigurationSyncLock) {
            m_videoRecorderEnableFlag = value;
            updated = true;
          }
        }
      }
    }

    public void ClearVideoRecorderEnableFlag() {
      lock (TicConfigurationSyncLock) {
        m_videoRecorderEnableFlag = (ModeType?)null;
        updated = true;
      }
    }

    //================================================================================
    // rTCDisplayFlag
    //================================================================================
    public const int RTCDISPLAYFLAG_FIELD_NUMBER = 12;
    /// <summary>
    /// Signed and written with writeInt32, in contrast to the uint fields 8, 13 and 19 and the
    /// SInt32 fields 17 and 18.
    /// </summary>
    private System.Nullable<int> m_rTCDisplayFlag = (System.Nullable<int>)null;

    public bool HasRTCDisplayFlag {
      get { return m_rTCDisplayFlag != null; }
    }

    public void ClearRTCDisplayFlag() {
      lock (TicConfigurationSyncLock) {
        m_rTCDisplayFlag = (System.Nullable<int>)null;
        updated = true;
      }
    }
    public int rTCDisplayFlag {
      // Returns 0 when absent.
      get { return m_rTCDisplayFlag ?? 0; }
      set { 
        if(m_rTCDisplayFlag != value) {
          lock (TicConfigurationSyncLock) {
            m_rTCDisplayFlag = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // displayMode
    //================================================================================
    public const int DISPLAYMODE_FIELD_NUMBER = 13;
    private System.Nullable<uint> m_displayMode = (System.Nullable<uint>)null;

    public bool HasDisplayMode {
      get { return m_displayMode != null; }
    }

    public void ClearDisplayMode() {
      lock (TicConfigurationSyncLock) {
        m_displayMode = (System.Nullable<uint>)null;
        updated = true;
      }
    }
    public uint displayMode {
      // Returns 0 when absent; Write casts this uint to int before passing it to writeUInt32.
      get { return m_displayMode ?? 0; }
      set { 
        if(m_displayMode != value) {
          lock (TicConfigurationSyncLock) {
            m_displayMode = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // bootMsgLine1
    //================================================================================
    public const int BOOTMSGLINE1_FIELD_NUMBER = 14;
    /// <summary>
    /// Null until set; an empty string is treated the same as null throughout.
    /// </summary>
    private string m_bootMsgLine1 = null;

    public bool HasBootMsgLine1 {
      get { return !(string.IsNullOrEmpty(m_bootMsgLine1)); }
    }
    public string bootMsgLine1 {
      get {
        // Never returns null: both null and empty come back as string.Empty.
        if (!(string.IsNullOrEmpty(m_bootMsgLine1))) {
          return m_bootMsgLine1;
        }
        else {
          return string.Empty;
        }
      }
      set {
        // String inequality compares contents, so reassigning equal text leaves updated untouched,
        // while switching between null and "" still counts as a change.
        if(m_bootMsgLine1 != value) {
          lock (TicConfigurationSyncLock) {
            m_bootMsgLine1 = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // bootMsgLine2
    //================================================================================
    public const int BOOTMSGLINE2_FIELD_NUMBER = 15;
    private string m_bootMsgLine2 = null;

    public bool HasBootMsgLine2 {
      get { return !(string.IsNullOrEmpty(m_bootMsgLine2)); }
    }
    public string bootMsgLine2 {
      get {
        if (!(string.IsNullOrEmpty(m_bootMsgLine2))) {
          return m_bootMsgLine2;
        }
        else {
          return string.Empty;
        }
      }
      set {
        if(m_bootMsgLine2 != value) {
          lock (TicConfigurationSyncLock) {
            m_bootMsgLine2 = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // bootMsgLine3
    //================================================================================
    public const int BOOTMSGLINE3_FIELD_NUMBER = 16;
    private string m_bootMsgLine3 = null;

    public bool HasBootMsgLine3 {
      get { return !(string.IsNullOrEmpty(m_bootMsgLine3)); }
    }
    public string bootMsgLine3 {
      get {
        if (!(string.IsNullOrEmpty(m_bootMsgLine3))) {
          return m_bootMsgLine3;
        }
        else {
          return string.Empty;
        }
      }
      set {
        if(m_bootMsgLine3 != value) {
          lock (TicConfigurationSyncLock) {
            m_bootMsgLine3 = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // videoSegmentLength
    //================================================================================
    public const int VIDEOSEGMENTLENGTH_FIELD_NUMBER = 17;
    /// <summary>
    /// Written with writeSInt32 and read with readSInt32; the writer and reader must stay paired or
    /// negative and positive values will be misread.
    /// </summary>
    private System.Nullable<int> m_videoSegmentLength = (System.Nullable<int>)null;

    public bool HasVideoSegmentLength {
      get { return m_videoSegmentLength != null; }
    }

    public void ClearVideoSegmentLength() {
      lock (TicConfigurationSyncLock) {
        m_videoSegmentLength = (System.Nullable<int>)null;
        updated = true;
      }
    }
    public int videoSegmentLength {
      // Returns 0 when absent.
      get { return m_videoSegmentLength ?? 0; }
      set { 
        if(m_videoSegmentLength != value) {
          lock (TicConfigurationSyncLock) {
            m_videoSegmentLength = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // videoUSBSpeed
    //================================================================================
    public const int VIDEOUSBSPEED_FIELD_NUMBER = 18;
    /// <summary>
    /// Also uses the SInt32 writer and reader, matching field 17.
    /// </summary>
    private System.Nullable<int> m_videoUSBSpeed = (System.Nullable<int>)null;

    public bool HasVideoUSBSpeed {
      get { return m_videoUSBSpeed != null; }
    }

    public void ClearVideoUSBSpeed() {
      lock (TicConfigurationSyncLock) {
        m_videoUSBSpeed = (System.Nullable<int>)null;
        updated = true;
      }
    }
    public int videoUSBSpeed {
      get { return m_videoUSBSpeed ?? 0; }
      set { 
        if(m_videoUSBSpeed != value) {
          lock (TicConfigurationSyncLock) {
            m_videoUSBSpeed = value;
            updated = true;
          }
        }
      }
    }

    //================================================================================
    // zoomEnabled
    //================================================================================
    public const int ZOOMENABLED_FIELD_NUMBER = 19;
    /// <summary>
    /// Unsigned like fields 8 and 13; written through writeUInt32 after a cast to int.
    /// </summary>
    private System.Nullable<uint> m_zoomEnabled = (System.Nullable<uint>)null;

    public bool HasZoomEnabled {
      get { return m_zoomEnabled != null; }
    }

    public void ClearZoomEnabled() {
      lock (TicConfigurationSyncLock) {
        m_zoomEnabled = (System.Nullable<uint>)null;
        updated = true;
      }
    }
    public uint zoomEnabled {
      // Returns 0 when absent; HasZoomEnabled distinguishes an explicit 0.
      get { return m_zoomEnabled ?? 0; }
      set { 
        if(m_zoomEnabled != value) {
          lock (TicConfigurationSyncLock) {
            m_zoomEnabled = value;
            updated = true;
          }
        }
      }
    }


    /// <summary>
    /// Lets the generic MessageBuilder produce TicConfiguration instances by forwarding to the
    /// private stream parser, which the nested class can reach.
    /// </summary>
    public sealed class TicConfigurationBuilder : MessageBuilder<TicConfiguration> {
      protected override TicConfiguration Parse(CodedInputStream input) {
        return ParseTicConfiguration(input);
      }
    }


    //================================================================================
    // Functions to write TIC configuration to output stream
    //================================================================================
    
    // From Message
    public override void WriteTo(Stream output) {
      // The size is computed before the coded stream is created because newInstance receives it
      // for the buffer; flush pushes the buffered bytes into the underlying stream.
      lock (TicConfigurationSyncLock) {
        int size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    // From Message
    public override void WriteDelimitedTo(Stream output, int address) {
      // The length prefix counts the address plus the message body, not itself. Example: with a
      // 10-byte body and an address whose varint takes 1 byte, size is 11; if 11 needs a 1-byte
      // prefix, the buffer holds 12 bytes.
      lock (TicConfigurationSyncLock) {
        int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize = size;
        totalBufferSize += CodedOutputStream.computeInt32SizeNoTag(size);
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, totalBufferSize);
        // The order is length, then address, then body; a reader must consume them in this order
        // to find the body.
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    // From Message
    public override byte[] GetBytes() {
      // Serializes into a memory buffer and copies it out; the whole copy runs under the shared
      // lock so no setter can change fields midway.
      lock (TicConfigurationSyncLock) {
        byte[] data;
        using (MemoryStream output = new MemoryStream()) {
          WriteTo(output);
          // After writing, the position sits at the end; without rewinding, Read would return no
          // bytes and the array would stay zero-filled.
          output.Seek(0, SeekOrigin.Begin);
          data = new byte[output.Length];
          // The stream length is cast to int, so the copy assumes the serialized message fits an
          // int-sized array.
          output.Read(data, 0, (int)output.Length);
        };
        return data;
      }
    }

    // From Message
    public override byte[] GetBytesDelimited(int address) {
      // Same copy as GetBytes, but the bytes begin with the length prefix and address written by
      // WriteDelimitedTo.
      lock (TicConfigurationSyncLock) {
        byte[] data;
        using (MemoryStream output = new MemoryStream()) {
          WriteDelimitedTo(output, address);
          output.Seek(0, SeekOrigin.Begin);
          data = new byte[output.Length];
          output.Read(data, 0, (int)output.Length);
      };
      return data;
      }
    }

    /// <summary>
    /// Emits fields in ascending number order. Field numbers here must stay in step with the switch
    /// in ParseTicConfiguration and with the sums in SerializedSize, since the buffer is sized from
    /// that total.
    /// </summary>
    protected override void Write(CodedOutputStream output) {
      lock (TicConfigurationSyncLock) {
        // Fields 1 to 3 are written without a presence check, using the getter defaults when
        // unset.
        output.writeEnum(1, (int) languageSetting);
        output.writeEnum(2, (int) temperatureUnit);
        output.writeEnum(3, (int) rangeFinderUnit);
        // From field 4 on, each field is written only when present, so cleared or never-set fields
        // produce no bytes.
        if (HasCompassEnableFlag) {
          output.writeEnum(4, (int) compassEnableFlag);
        }
        if (HasCompassDisplayFlag) {
          output.writeEnum(5, (int) compassDisplayFlag);
        }
        if (HasCompassTrueNorthFlag) {
          output.writeEnum(6, (int) compassTrueNorthFlag);
        }
        if (HasCompassDeclinationAngle) {
          output.writeFloat(7, compassDeclinationAngle);
        }
        if (HasPlusModeEnableFlag) {
          output.writeUInt32(8, (int) plusModeEnableFlag);
        }
        if (HasVideoTransmitterEnableFlag) {
          output.writeEnum(9, (int) videoTransmitterEnableFlag);
        }
        if (HasVideoTransmitterChannelFlag) {
          output.writeEnum(10, (int) videoTransmitterChannelFlag);
        }
        if (HasVideoRecorderEnableFlag) {
          output.writeEnum(11, (int) videoRecorderEnableFlag);
        }
        if (HasRTCDisplayFlag) {
          output.writeInt32(12, rTCDisplayFlag);
        }
        if (HasDisplayMode) {
          output.writeUInt32(13, (int) displayMode);
        }
        if (HasBootMsgLine1) {
          // Strings go out as length-delimited fields (wire type 2), hence parse tags 114, 122 and
          // 130.
          output.writeString(14, bootMsgLine1);
        }
        if (HasBootMsgLine2) {
          output.writeString(15, bootMsgLine2);
        }
        if (HasBootMsgLine3) {
          output.writeString(16, bootMsgLine3);
        }
        if (HasVideoSegmentLength) {
          // SInt32 encoding for fields 17 and 18; it must match the readSInt32 calls in the
          // parser.
          output.writeSInt32(17, videoSegmentLength);
        }
        if (HasVideoUSBSpeed) {
          output.writeSInt32(18, videoUSBSpeed);
        }
        if (HasZoomEnabled) {
          output.writeUInt32(19, (int) zoomEnabled);
        }
        // Unknown fields gathered during parsing are written last, after every known field.
        base.WriteUnknownFields(output);
      }
    }
    
    //================================================================================
    // Functions to return serialized size of TIC configuration
    //================================================================================
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// memoizedSerializedSize starts at -1, meaning no size has been computed yet; after that it
    /// holds the known-field total from the last recomputation.
    /// </summary>
    protected override int SerializedSize() {
      // Unknown-field size is fetched on every call and is not part of the cache, so changes to
      // unknown fields do not need the updated flag.
      int totalSerializedSize = base.UnknownFieldsSerializedSize;
      int thisSerializedSize = memoizedSerializedSize;
      // Fast path, taken outside the lock: a cached value exists and no setter or Clear has run
      // since the last computation.
      if (thisSerializedSize != -1 && !updated) {
        return thisSerializedSize + totalSerializedSize;
      }

      lock (TicConfigurationSyncLock) {
        thisSerializedSize = 0;
        // Each term must mirror the matching write in Write, including the always-written fields 1
        // to 3; a mismatch would undersize or oversize the buffer allocated in WriteTo.
        thisSerializedSize += CodedOutputStream.computeEnumSize(1, (int) languageSetting);
        thisSerializedSize += CodedOutputStream.computeEnumSize(2, (int) temperatureUnit);
        thisSerializedSize += CodedOutputStream.computeEnumSize(3, (int) rangeFinderUnit);
        if (HasCompassEnableFlag) {
          thisSerializedSize += CodedOutputStream.computeEnumSize(4, (int) compassEnableFlag);
        }
        if (HasCompassDisplayFlag) {
          thisSerializedSize += CodedOutputStream.computeEnumSize(5, (int) compassDisplayFlag);
        }
        if (HasCompassTrueNorthFlag) {
          thisSerializedSize += CodedOutputStream.computeEnumSize(6, (int) compassTrueNorthFlag);
        }
        if (HasCompassDeclinationAngle) {
          thisSerializedSize += CodedOutputStream.computeFloatSize(7, compassDeclinationAngle);
        }
        if (HasPlusModeEnableFlag) {
          thisSerializedSize += CodedOutputStream.computeUInt32Size(8, (int) plusModeEnableFlag);
        }
        if (HasVideoTransmitterEnableFlag) {
          thisSerializedSize += CodedOutputStream.computeEnumSize(9, (int) videoTransmitterEnableFlag);
        }
        if (HasVideoTransmitterChannelFlag) {
          thisSerializedSize += CodedOutputStream.computeEnumSize(10, (int) videoTransmitterChannelFlag);
        }
        if (HasVideoRecorderEnableFlag) {
          thisSerializedSize += CodedOutputStream.computeEnumSize(11, (int) videoRecorderEnableFlag);
        }
        if (HasRTCDisplayFlag) {
          thisSerializedSize += CodedOutputStream.computeInt32Size(12, rTCDisplayFlag);
        }
        if (HasDisplayMode) {
          thisSerializedSize += CodedOutputStream.computeUInt32Size(13, (int) displayMode);
        }
        if (HasBootMsgLine1) {
          thisSerializedSize += CodedOutputStream.computeStringSize(14, bootMsgLine1);
        }
        if (HasBootMsgLine2) {
          thisSerializedSize += CodedOutputStream.computeStringSize(15, bootMsgLine2);
        }
        if (HasBootMsgLine3) {
          thisSerializedSize += CodedOutputStream.computeStringSize(16, bootMsgLine3);
        }
        if (HasVideoSegmentLength) {
          thisSerializedSize += CodedOutputStream.computeSInt32Size(17, videoSegmentLength);
        }
        if (HasVideoUSBSpeed) {
          thisSerializedSize += CodedOutputStream.computeSInt32Size(18, videoUSBSpeed);
        }
        if (HasZoomEnabled) {
          thisSerializedSize += CodedOutputStream.computeUInt32Size(19, (int) zoomEnabled);
        }
        // Storing the total and clearing updated happen together under the lock, so the next call
        // takes the fast path until a setter or Clear runs.
        memoizedSerializedSize = thisSerializedSize;
        updated = false;
      }
      // Example: if known fields total 20 bytes and unknown fields 6, callers get 26, while only
      // 20 is cached.
      return thisSerializedSize + totalSerializedSize;
    }

    //================================================================================
    // Functions to return building object used for serializing TIC configuration
    //================================================================================
    public static TicConfiguration ParseTicConfiguration(byte[] bytes) {
      // Wraps the whole array; the offset overload below limits parsing to a slice.
      return ParseTicConfiguration(CodedInputStream.newInstance(bytes));
    }
    public static TicConfiguration ParseTicConfiguration(byte[] bytes, int offset, int length) {
      return ParseTicConfiguration(CodedInputStream.newInstance(bytes, offset, length));
    }
    public static TicConfiguration ParseTicConfiguration(Stream stream) {
      // Parses straight from a stream; all three public overloads end in the private parser.
      return ParseTicConfiguration(CodedInputStream.newInstance(stream));
    }
    /// <summary>
    /// A freshly parsed instance has updated set by its setters, so its first SerializedSize call
    /// always recomputes.
    /// </summary>
    private static TicConfiguration ParseTicConfiguration(CodedInputStream input) {
      TicConfiguration response = new TicConfiguration();
      int tag;
      // Loops until readTag returns 0; each tag is consumed before its value is read.
      while ((tag = input.readTag()) != 0) {
        // Each case value is the field number times eight plus the wire type, for example 24 is
        // field 3 with varint type 0.
        switch (tag) {
          case 8: {
            // The cast keeps whatever integer was read, even one no LanguageType member names, and
            // the setter marks the field present.
            response.languageSetting = (LanguageType) input.readEnum();
          }
            break;
          case 16: {
            response.temperatureUnit = (TemperatureUnitType) input.readEnum();
          }
            break;
          case 24: {
            response.rangeFinderUnit = (RangeFinderUnitType) input.readEnum();
          }
            break;
          case 32: {
            response.compassEnableFlag = (ModeType) input.readEnum();
          }
            break;
          case 40: {
            response.compassDisplayFlag = (CompassDisplaySettingType) input.readEnum();
          }
            break;
          case 48: {
            response.compassTrueNorthFlag = (CompassSettingType) input.readEnum();
          }
            break;
          // 61 is field 7 times eight plus wire type 5, the fixed 32-bit encoding used for floats.
          case 61: {
            response.compassDeclinationAngle = input.readFloat();
          }
            break;
          case 64: {
            // Read as an int and cast to uint, the reverse of the cast done in Write.
            response.plusModeEnableFlag = (uint) input.readUInt32();
          }
            break;
          case 72: {
            response.videoTransmitterEnableFlag = (ModeType) input.readEnum();
          }
            break;
          case 80: {
            response.videoTransmitterChannelFlag = (VideoTransmissionChannelType) input.readEnum();
          }
            break;
          case 88: {
            response.videoRecorderEnableFlag = (ModeType) input.readEnum();
          }
            break;
          case 96: {
            response.rTCDisplayFlag = input.readInt32();
          }
            break;
          case 104: {
            response.displayMode = (uint) input.readUInt32();
          }
            break;
          // 114 is field 14 times eight plus wire type 2; a parsed empty string leaves
          // HasBootMsgLine1 false.
          case 114: {
            response.bootMsgLine1 = input.readString();
          }
            break;
          case 122: {
            response.bootMsgLine2 = input.readString();
          }
            break;
          // 130 is field 16 times eight plus wire type 2, the first tag here whose value exceeds
          // one varint byte.
          case 130: {
            response.bootMsgLine3 = input.readString();
          }
            break;
          // 136 is field 17 times eight plus wire type 0; the value is decoded by the SInt32
          // reader.
          case 136: {
            response.videoSegmentLength = input.readSInt32();
          }
            break;
          case 144: {
            response.videoUSBSpeed = input.readSInt32();
          }
            break;
          case 152: {
            response.zoomEnabled = (uint) input.readUInt32();
          }
            break;
          // Any tag not listed, including a known field number arriving with a different wire
          // type, is handed to the base class, which keeps it for WriteUnknownFields.
          default: {
            response.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      // Fields absent from the input stay null, so their Has properties report false.
      return response;
    }
  }
} // namespace Messaging
} // namespace TIC
