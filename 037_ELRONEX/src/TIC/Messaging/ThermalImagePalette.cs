/*
 * Holds one thermal image palette's settings as a tag-numbered binary message and converts it to
 * and from bytes. Each of the eighteen fields lives in a nullable backing field. A setter stores a
 * changed value under one static lock that all instances share, then raises the updated flag,
 * which tells SerializedSize to recompute its cached byte count. Writing goes through WriteTo or
 * WriteDelimitedTo, which size the output first and then call Write; GetBytes and
 * GetBytesDelimited run those into a memory stream. Parsing goes from the public
 * ParseThermalImagePalette overloads, or from the nested builder, into one tag loop that fills a
 * new instance through the same setters.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace TIC.Messaging {
  public class ThermalImagePalette : VarintEncodingBase.Message {
    /// <summary>
    /// The values from 128 up repeat the first fourteen with 128 added, so each NO_ISOTHERMS member
    /// is its base member with bit 7 set; RAINBOW is 3 and RAINBOW_NO_ISOTHERMS is 3 + 128 = 131.
    /// As varints these high values take two bytes on the wire instead of one.
    /// </summary>
    public enum LookUpTableMode {
      WHITE_HOT = 0,
      BLACK_HOT = 1,
      FUSION = 2,
      RAINBOW = 3,
      GLOWBOW = 4,
      IRONBOW_1 = 5,
      IRONBOW_2 = 6,
      SEPIA = 7,
      COLOR_1 = 8,
      COLOR_2 = 9,
      ICEFIRE = 10,
      RAIN = 11,
      REDHOT = 12,
      GREENHOT = 13,
      WHITE_HOT_NO_ISOTHERMS = 128,
      BLACK_HOT_NO_ISOTHERMS = 129,
      FUSION_NO_ISOTHERMS = 130,
      RAINBOW_NO_ISOTHERMS = 131,
      GLOWBOW_NO_ISOTHERMS = 132,
      IRONBOW_1_NO_ISOTHERMS = 133,
      IRONBOW_2_NO_ISOTHERMS = 134,
      SEPIA_NO_ISOTHERMS = 135,
      COLOR_1_NO_ISOTHERMS = 136,
      COLOR_2_NO_ISOTHERMS = 137,
      ICEFIRE_NO_ISOTHERMS = 138,
      RAIN_NO_ISOTHERMS = 139,
      REDHOT_NO_ISOTHERMS = 140,
      GREENHOT_NO_ISOTHERMS = 141,
    }
    public enum GainMode {
      AUTO = 0,
      LOW_ONLY = 1,
      HIGH_ONLY = 2,
    }
    /// <summary>
    /// No member has the value 4. A parsed 4 still casts into this type as an unnamed value, since
    /// C# enum casts do not check membership.
    /// </summary>
    public enum AutomaticGainControlMode {
      PLATEAU_HISTOGRAM = 0,
      ONCE_BRIGHT = 1,
      AUTO_BRIGHT = 2,
      MANUAL = 3,
      LINEAR = 5,
    }
    public enum RegionOfInterestMode {
      NONE = 0,
      TOP_THIRD = 1,
      MIDDLE = 2,
      BOTTOM_THIRD = 3,
    }
    public enum TempDisplayType {
      DISPLAY_OFF = 0,
      NUMERIC_ONLY = 1,
      THERMOMETER_ONLY = 2,
      NUMERIC_AND_THERMOMETER = 3,
    }
    #region Nested types
    /// <summary>
    /// Lets generic MessageBuilder code produce this type. Parse hands the stream to the private
    /// tag loop, which this nested class may call because it sits inside ThermalImagePalette.
    /// </summary>
    public sealed class ThermalImagePaletteBuilder : MessageBuilder<ThermalImagePalette> {
      #region implement abstract methods
      protected override ThermalImagePalette Parse(CodedInputStream input) {
        return ThermalImagePalette.ParseThermalImagePalette(input);
      }
      #endregion
    }
    #endregion

    #region Constants
    /// <summary>
    /// Field numbers shared by Write and SerializedSize. The parser's case labels are these numbers
    /// shifted left three bits with the wire type in the low bits, so field 1 as a varint is 8, and
    /// field 3 as a string is 3 × 8 + 2 = 26.
    /// </summary>
    public const int INDEX_FIELD_NUMBER = 1;
    public const int TEMPERATUREDISPLAY_FIELD_NUMBER = 2;
    public const int SHORTLABEL_FIELD_NUMBER = 3;
    public const int LABEL_FIELD_NUMBER = 4;
    public const int PALETTEID_FIELD_NUMBER = 5;
    public const int LOOKUPTABLE_FIELD_NUMBER = 6;
    public const int GAIN_FIELD_NUMBER = 7;
    public const int DIGITALDETAILENHANCEMENTFILTERGAIN_FIELD_NUMBER = 8;
    public const int DIGITALDETAILENHANCEMENTFILTERCONTROL_FIELD_NUMBER = 9;
    public const int DIGITALDETAILENHANCEMENTSPATIALTHRESHOLD_FIELD_NUMBER = 10;
    public const int AUTOMATICGAINCONTROLMEAN_FIELD_NUMBER = 11;
    public const int AUTOMATICGAINCONTROLGAIN_FIELD_NUMBER = 12;
    public const int AUTOMATICGAINCONTROLPLATEU_FIELD_NUMBER = 13;
    public const int AUTOMATICGAINCONTROL_FIELD_NUMBER = 14;
    public const int REGIONOFINTEREST_FIELD_NUMBER = 15;
    public const int CONTRAST_FIELD_NUMBER = 16;
    public const int BRIGHTNESS_FIELD_NUMBER = 17;
    public const int BRIGHTNESSBIAS_FIELD_NUMBER = 18;


    #endregion
    #region Private variables
    /// <summary>
    /// Being static, this one lock guards all instances at once. Monitor locks are re-entrant,
    /// which lets WriteTo hold it while SerializedSize and Write take it again on the same thread.
    /// </summary>
    private static readonly object ThermalImagePaletteSyncLock = new object();
    /// <summary>
    /// Raised by any setter that changes a value and cleared only by SerializedSize after it
    /// recomputes; while it is false, the memoized size is trusted.
    /// </summary>
    private bool updated;
    /// <summary>
    /// Null means the field was never set. The public getters turn null into a default, and the Has
    /// properties read these fields directly.
    /// </summary>
    private uint? m_index = null;
    private ThermalImagePalette.TempDisplayType? m_temperatureDisplay = null;
    private string m_shortLabel = null;
    private string m_label = null;
    private uint? m_paletteId = null;
    private ThermalImagePalette.LookUpTableMode? m_lookUpTable = null;
    private ThermalImagePalette.GainMode? m_gain = null;
    private uint? m_digitalDetailEnhancementFilterGain = null;
    private uint? m_digitalDetailEnhancementFilterControl = null;
    private uint? m_digitalDetailEnhancementSpatialThreshold = null;
    private uint? m_automaticGainControlMean = null;
    private uint? m_automaticGainControlGain = null;
    private uint? m_automaticGainControlPlateu = null;
    private ThermalImagePalette.AutomaticGainControlMode? m_automaticGainControl = null;
    private ThermalImagePalette.RegionOfInterestMode? m_regionOfInterest = null;
    private uint? m_contrast = null;
    private uint? m_brightness = null;
    private int? m_brightnessBias = null;
    #endregion
    #region Properties
    // Use C# properties to access the values in the class
    // For primitive fields, you can check for the existence of a value by Has{Property} that returns a bool
    // This allows you to differiante between not set and having the default value
    // You can also access the value directly via the properties but it returns default type values (ex. 0 for int)

    public bool HasIndex {
      get { return m_index != null; }
    }

    public uint index {
      get { return m_index ?? default(uint); }
      set { 
        // The nullable is compared to the lifted value, so setting 0 on an unset field counts as a
        // change. The field becomes set and updated is raised, even though the getter already
        // returned 0.
        if (m_index != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_index = value;
            updated = true;
          }
        }
      }
    }
    public bool HasTemperatureDisplay {
      get { return m_temperatureDisplay != null; }
    }

    public ThermalImagePalette.TempDisplayType temperatureDisplay {
      // An unset display reads as DISPLAY_OFF, the enum's zero member, and that is what Write
      // sends for it.
      get { return m_temperatureDisplay ?? ThermalImagePalette.TempDisplayType.DISPLAY_OFF; }
      set { 
        if (m_temperatureDisplay != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_temperatureDisplay = value;
            updated = true;
          }
        }
      }
    }
    public bool HasShortLabel {
      // Unlike the numeric Has checks, this one treats an empty string like null, so assigning an
      // empty short label leaves HasShortLabel false.
      get { return !String.IsNullOrEmpty(m_shortLabel); }
    }

    public string shortLabel {
      get { return m_shortLabel ?? String.Empty; }
      set { 
        // String inequality compares contents, so assigning an equal string does not raise
        // updated. Assigning null to a set label does raise it, and the field becomes unset.
        if (m_shortLabel != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_shortLabel = value;
            updated = true;
          }
        }
      }
    }
    public bool HasLabel {
      get { return !String.IsNullOrEmpty(m_label); }
    }

    public string label {
      get { return m_label ?? String.Empty; }
      set { 
        if (m_label != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_label = value;
            updated = true;
          }
        }
      }
    }
    public bool HasPaletteId {
      get { return m_paletteId != null; }
    }

    public uint paletteId {
      get { return m_paletteId ?? default(uint); }
      set { 
        if (m_paletteId != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_paletteId = value;
            updated = true;
          }
        }
      }
    }
    public bool HasLookUpTable {
      get { return m_lookUpTable != null; }
    }

    public ThermalImagePalette.LookUpTableMode lookUpTable {
      // An unset table reads as WHITE_HOT, value 0.
      get { return m_lookUpTable ?? ThermalImagePalette.LookUpTableMode.WHITE_HOT; }
      set { 
        if (m_lookUpTable != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_lookUpTable = value;
            updated = true;
          }
        }
      }
    }
    public bool HasGain {
      get { return m_gain != null; }
    }

    public ThermalImagePalette.GainMode gain {
      get { return m_gain ?? ThermalImagePalette.GainMode.AUTO; }
      set { 
        if (m_gain != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_gain = value;
            updated = true;
          }
        }
      }
    }
    public bool HasDigitalDetailEnhancementFilterGain {
      get { return m_digitalDetailEnhancementFilterGain != null; }
    }

    public uint digitalDetailEnhancementFilterGain {
      get { return m_digitalDetailEnhancementFilterGain ?? default(uint); }
      set { 
        if (m_digitalDetailEnhancementFilterGain != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_digitalDetailEnhancementFilterGain = value;
            updated = true;
          }
        }
      }
    }
    public bool HasDigitalDetailEnhancementFilterControl {
      get { return m_digitalDetailEnhancementFilterControl != null; }
    }

    public uint digitalDetailEnhancementFilterControl {
      get { return m_digitalDetailEnhancementFilterControl ?? default(uint); }
      set { 
        if (m_digitalDetailEnhancementFilterControl != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_digitalDetailEnhancementFilterControl = value;
            updated = true;
          }
        }
      }
    }
    public bool HasDigitalDetailEnhancementSpatialThreshold {
      get { return m_digitalDetailEnhancementSpatialThreshold != null; }
    }

    public uint digitalDetailEnhancementSpatialThreshold {
      get { return m_digitalDetailEnhancementSpatialThreshold ?? default(uint); }
      set { 
        if (m_digitalDetailEnhancementSpatialThreshold != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_digitalDetailEnhancementSpatialThreshold = value;
            updated = true;
          }
        }
      }
    }
    public bool HasAutomaticGainControlMean {
      get { return m_automaticGainControlMean != null; }
    }

    public uint automaticGainControlMean {
      get { return m_automaticGainControlMean ?? default(uint); }
      set { 
        if (m_automaticGainControlMean != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_automaticGainControlMean = value;
            updated = true;
          }
        }
      }
    }
    public bool HasAutomaticGainControlGain {
      get { return m_automaticGainControlGain != null; }
    }

    public uint automaticGainControlGain {
      get { return m_automaticGainControlGain ?? default(uint); }
      set { 
        if (m_automaticGainControlGain != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_automaticGainControlGain = value;
            updated = true;
          }
        }
      }
    }
    public bool HasAutomaticGainControlPlateu {
      get { return m_automaticGainControlPlateu != null; }
    }

    public uint automaticGainControlPlateu {
      get { return m_automaticGainControlPlateu ?? default(uint); }
      set { 
        if (m_automaticGainControlPlateu != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_automaticGainControlPlateu = value;
            updated = true;
          }
        }
      }
    }
    public bool HasAutomaticGainControl {
      get { return m_automaticGainControl != null; }
    }

    public ThermalImagePalette.AutomaticGainControlMode automaticGainControl {
      get { return m_automaticGainControl ?? ThermalImagePalette.AutomaticGainControlMode.PLATEAU_HISTOGRAM; }
      set { 
        if (m_automaticGainControl != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_automaticGainControl = value;
            updated = true;
          }
        }
      }
    }
    public bool HasRegionOfInterest {
      get { return m_regionOfInterest != null; }
    }

    public ThermalImagePalette.RegionOfInterestMode regionOfInterest {
      get { return m_regionOfInterest ?? ThermalImagePalette.RegionOfInterestMode.NONE; }
      set { 
        if (m_regionOfInterest != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_regionOfInterest = value;
            updated = true;
          }
        }
      }
    }
    public bool HasContrast {
      get { return m_contrast != null; }
    }

    public uint contrast {
      get { return m_contrast ?? default(uint); }
      set { 
        if (m_contrast != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_contrast = value;
            updated = true;
          }
        }
      }
    }
    public bool HasBrightness {
      get { return m_brightness != null; }
    }

    public uint brightness {
      get { return m_brightness ?? default(uint); }
      set { 
        if (m_brightness != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_brightness = value;
            updated = true;
          }
        }
      }
    }
    public bool HasBrightnessBias {
      get { return m_brightnessBias != null; }
    }

    public int brightnessBias {
      get { return m_brightnessBias ?? default(int); }
      set { 
        if (m_brightnessBias != value) {
          lock (ThermalImagePaletteSyncLock) { 
            m_brightnessBias = value;
            updated = true;
          }
        }
      }
    }
    #endregion
    #region methods
    #region Writing methods
    /// <summary>
    /// Writes the data to the given stream, if the stream is correctly positioned then it can be read back as this message type.
    /// </summary>
    /// <param name="output">The Stream to write to, it must be at the correct position.</param>
    public override void WriteTo(Stream output) {
      // SerializedSize runs before the coded stream is made, because newInstance takes the total;
      // flush follows Write while the lock is still held.
      lock (ThermalImagePaletteSyncLock) { 
        int size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override void WriteDelimitedTo(Stream output, int address) {
      lock (ThermalImagePaletteSyncLock) {
        // The length prefix counts the address varint plus the body, but not itself. With a
        // 20-byte body and address 5, the address takes one byte, serializedSize is 21, the prefix
        // for 21 takes one more byte, and size comes to 22.
        int serializedSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int size = serializedSize;
        size += CodedOutputStream.computeInt32SizeNoTag(serializedSize);
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        // Order on the wire is length, then address, then the fields, so a reader must take the
        // prefix and the address in that order before parsing the body.
        codedOutput.writeInt32NoTag(serializedSize);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override byte[] GetBytes() {
      // The lock is held across the whole copy, so no setter on another thread can change a field
      // between sizing and writing.
      lock (ThermalImagePaletteSyncLock) {
        byte[] data;
        using (MemoryStream ms = new MemoryStream()) {
          WriteTo(ms);
          // WriteTo leaves the position at the end, so the stream is rewound before the whole
          // length is copied into an array of exactly that size.
          ms.Seek(0, SeekOrigin.Begin);
          data = new byte[ms.Length];
          ms.Read(data, 0, (int)ms.Length);
        }
        return data;
      }
    }

    /// <summary>
    /// Same as GetBytes, but the bytes start with the length-and-address prefix from
    /// WriteDelimitedTo.
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
      lock (ThermalImagePaletteSyncLock) {
        byte[] data;
        using (MemoryStream ms = new MemoryStream()) {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, SeekOrigin.Begin);
          data = new byte[ms.Length];
          ms.Read(data, 0, (int)ms.Length);
        }
        return data;
      }
    }

    /// <summary>
    /// Writes the data to the given CodedOutputStream.
    /// </summary>
    /// <param name="output">The CodedOutputStream to write to.</param>
    protected override void Write(CodedOutputStream output) {
      // All eighteen fields are handed to the writer whether set or not, through the getters, so
      // an unset one goes in as 0, an empty string or its enum's zero member. Unsigned values are
      // cast to int to fit the writer's parameters.
      lock (ThermalImagePaletteSyncLock) { 
        output.writeUInt32(ThermalImagePalette.INDEX_FIELD_NUMBER, (int)index);
        output.writeEnum(ThermalImagePalette.TEMPERATUREDISPLAY_FIELD_NUMBER, (int)temperatureDisplay);
        output.writeString(ThermalImagePalette.SHORTLABEL_FIELD_NUMBER, shortLabel);
        output.writeString(ThermalImagePalette.LABEL_FIELD_NUMBER, label);
        output.writeUInt32(ThermalImagePalette.PALETTEID_FIELD_NUMBER, (int)paletteId);
        output.writeEnum(ThermalImagePalette.LOOKUPTABLE_FIELD_NUMBER, (int)lookUpTable);
        output.writeEnum(ThermalImagePalette.GAIN_FIELD_NUMBER, (int)gain);
        output.writeUInt32(ThermalImagePalette.DIGITALDETAILENHANCEMENTFILTERGAIN_FIELD_NUMBER, (int)digitalDetailEnhancementFilterGain);
        output.writeUInt32(ThermalImagePalette.DIGITALDETAILENHANCEMENTFILTERCONTROL_FIELD_NUMBER, (int)digitalDetailEnhancementFilterControl);
        output.writeUInt32(ThermalImagePalette.DIGITALDETAILENHANCEMENTSPATIALTHRESHOLD_FIELD_NUMBER, (int)digitalDetailEnhancementSpatialThreshold);
        output.writeUInt32(ThermalImagePalette.AUTOMATICGAINCONTROLMEAN_FIELD_NUMBER, (int)automaticGainControlMean);
        output.writeUInt32(ThermalImagePalette.AUTOMATICGAINCONTROLGAIN_FIELD_NUMBER, (int)automaticGainControlGain);
        output.writeUInt32(ThermalImagePalette.AUTOMATICGAINCONTROLPLATEU_FIELD_NUMBER, (int)automaticGainControlPlateu);
        output.writeEnum(ThermalImagePalette.AUTOMATICGAINCONTROL_FIELD_NUMBER, (int)automaticGainControl);
        output.writeEnum(ThermalImagePalette.REGIONOFINTEREST_FIELD_NUMBER, (int)regionOfInterest);
        output.writeUInt32(ThermalImagePalette.CONTRAST_FIELD_NUMBER, (int)contrast);
        output.writeUInt32(ThermalImagePalette.BRIGHTNESS_FIELD_NUMBER, (int)brightness);
        // The only signed field uses the SInt32 zigzag form, which keeps small negative values
        // small: -1 goes out as 1 and -2 as 3.
        output.writeSInt32(ThermalImagePalette.BRIGHTNESSBIAS_FIELD_NUMBER, brightnessBias);
        // Whatever the base class holds for unknown tags is appended after the known fields.
        base.WriteUnknownFields(output);
      }
    }
    #region Size calculations
    /// <summary>
    /// -1 marks that no size is cached yet. The cached value covers only the known fields.
    /// </summary>
    private int memoizedSerializedSize = -1;
    protected override int SerializedSize() {
      // Unknown fields are sized fresh on every call and added on top, which is why only the
      // known-field part is cached.
      int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // Fast path, taken without the lock: a cached size exists and no setter has changed a value
      // since it was computed.
      if ((size != -1) && !updated)
        return size + unknownFieldsSerializedSize;

      lock (ThermalImagePaletteSyncLock) { 
        // This sum must mirror Write field by field, with the same getters and casts, or the total
        // passed to CodedOutputStream.newInstance will not match what Write emits.
        size = 0;
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.INDEX_FIELD_NUMBER, (int)index);
        size += CodedOutputStream.computeEnumSize(ThermalImagePalette.TEMPERATUREDISPLAY_FIELD_NUMBER, (int)temperatureDisplay);
        size += CodedOutputStream.computeStringSize(ThermalImagePalette.SHORTLABEL_FIELD_NUMBER, shortLabel);
        size += CodedOutputStream.computeStringSize(ThermalImagePalette.LABEL_FIELD_NUMBER, label);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.PALETTEID_FIELD_NUMBER, (int)paletteId);
        size += CodedOutputStream.computeEnumSize(ThermalImagePalette.LOOKUPTABLE_FIELD_NUMBER, (int)lookUpTable);
        size += CodedOutputStream.computeEnumSize(ThermalImagePalette.GAIN_FIELD_NUMBER, (int)gain);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.DIGITALDETAILENHANCEMENTFILTERGAIN_FIELD_NUMBER, (int)digitalDetailEnhancementFilterGain);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.DIGITALDETAILENHANCEMENTFILTERCONTROL_FIELD_NUMBER, (int)digitalDetailEnhancementFilterControl);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.DIGITALDETAILENHANCEMENTSPATIALTHRESHOLD_FIELD_NUMBER, (int)digitalDetailEnhancementSpatialThreshold);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.AUTOMATICGAINCONTROLMEAN_FIELD_NUMBER, (int)automaticGainControlMean);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.AUTOMATICGAINCONTROLGAIN_FIELD_NUMBER, (int)automaticGainControlGain);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.AUTOMATICGAINCONTROLPLATEU_FIELD_NUMBER, (int)automaticGainControlPlateu);
        size += CodedOutputStream.computeEnumSize(ThermalImagePalette.AUTOMATICGAINCONTROL_FIELD_NUMBER, (int)automaticGainControl);
        size += CodedOutputStream.computeEnumSize(ThermalImagePalette.REGIONOFINTEREST_FIELD_NUMBER, (int)regionOfInterest);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.CONTRAST_FIELD_NUMBER, (int)contrast);
        size += CodedOutputStream.computeUInt32Size(ThermalImagePalette.BRIGHTNESS_FIELD_NUMBER, (int)brightness);
        size += CodedOutputStream.computeSInt32Size(ThermalImagePalette.BRIGHTNESSBIAS_FIELD_NUMBER, brightnessBias);
        memoizedSerializedSize = size;
        // Cleared inside the lock after the new total is stored, so the next call can take the
        // fast path.
        updated = false;
      }
      return size + unknownFieldsSerializedSize;
    }
    #endregion

    #endregion

    #region Parsing methods
    public static ThermalImagePalette ParseThermalImagePalette(byte[] bytes) {
      CodedInputStream input = CodedInputStream.newInstance(bytes);
      return ParseThermalImagePalette(input);
    }
    public static ThermalImagePalette ParseThermalImagePalette(byte[] bytes, int offset, int length) {
      CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
      return ParseThermalImagePalette(input);
    }
    public static ThermalImagePalette ParseThermalImagePalette(Stream stream) {
      CodedInputStream input = CodedInputStream.newInstance(stream);
      return ParseThermalImagePalette(input);
    }
    private static ThermalImagePalette ParseThermalImagePalette(CodedInputStream input) {
      ThermalImagePalette result = new ThermalImagePalette();
      int tag;
      // readTag returns 0 at the end of input, which ends the loop. Each known tag assigns through
      // its setter, so a repeated field keeps its last value, and each assignment also raises
      // updated.
      while((tag = input.readTag()) != 0) {
        switch(tag) {
          case 8: {
            result.index = (uint)input.readUInt32();
            break;
          }
          case 16: {
            // readEnum's int is cast with no range check, so a number outside TempDisplayType is
            // kept as an unnamed value and written back unchanged.
            result.temperatureDisplay = (ThermalImagePalette.TempDisplayType)input.readEnum();
            break;
          }
          case 26: {
            result.shortLabel = input.readString();
            break;
          }
          case 34: {
            result.label = input.readString();
            break;
          }
          case 40: {
            result.paletteId = (uint)input.readUInt32();
            break;
          }
          case 48: {
            result.lookUpTable = (ThermalImagePalette.LookUpTableMode)input.readEnum();
            break;
          }
          case 56: {
            result.gain = (ThermalImagePalette.GainMode)input.readEnum();
            break;
          }
          case 64: {
            result.digitalDetailEnhancementFilterGain = (uint)input.readUInt32();
            break;
          }
          case 72: {
            result.digitalDetailEnhancementFilterControl = (uint)input.readUInt32();
            break;
          }
          case 80: {
            result.digitalDetailEnhancementSpatialThreshold = (uint)input.readUInt32();
            break;
          }
          case 88: {
            result.automaticGainControlMean = (uint)input.readUInt32();
            break;
          }
          case 96: {
            result.automaticGainControlGain = (uint)input.readUInt32();
            break;
          }
          case 104: {
            result.automaticGainControlPlateu = (uint)input.readUInt32();
            break;
          }
          case 112: {
            result.automaticGainControl = (ThermalImagePalette.AutomaticGainControlMode)input.readEnum();
            break;
          }
          case 120: {
            result.regionOfInterest = (ThermalImagePalette.RegionOfInterestMode)input.readEnum();
            break;
          }
          // Field 16 is the first whose tag reaches 128 (16 × 8 + 0), so from here the tags
          // themselves take two bytes as varints.
          case 128: {
            result.contrast = (uint)input.readUInt32();
            break;
          }
          case 136: {
            result.brightness = (uint)input.readUInt32();
            break;
          }
          case 144: {
            // The zigzag read undoes the SInt32 form used in Write, turning 1 back into -1.
            result.brightnessBias = (int)input.readSInt32();
            break;
          }
          default: {
            // Any other tag goes to the base class, including a known field number that arrives
            // with a different wire type; for example, field 1 sent as a string has tag 10 and
            // falls through to here.
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      // Fields absent from the input stay null, so their Has properties report false on the
      // result.
      return result;
    }
    #endregion
    #endregion
    #region LocalSettings
    /// <summary>
    /// Kept only in memory: neither Write nor SerializedSize reads it, so the bytes carry no image
    /// and the parser never sets it.
    /// </summary>
    private System.Windows.Media.ImageSource paletteImageSource;
    public System.Windows.Media.ImageSource PaletteImageSource
    {
        get { return this.paletteImageSource; }
        set
        {
            if (this.paletteImageSource != value)
            {
                this.paletteImageSource = value;
            }
        }
    }

    public ThermalImagePalette Clone()
    {
        try
        {
            // Round-trips through bytes so the copy shares no backing fields with this instance.
            // The image source reference is assigned by hand because the bytes lack it.
            byte[] bytes = GetBytes();
            ThermalImagePalette clone = ThermalImagePalette.ParseThermalImagePalette(bytes);
            clone.PaletteImageSource = PaletteImageSource;
            return clone;
        }
        catch
        {
            // If serializing or parsing throws, the original instance itself is returned, so a
            // caller that changes the result would then change this object.
            return this;
        }
    }
    #endregion
  }

}
