/*
 * Holds a set of device factory settings and converts them to and from an encoded byte form. Each
 * field has a nullable backing value, a Has check, a getter that falls back to a default, and a
 * setter that stores only a changed value and marks the object as updated under one lock shared by
 * every instance. SerializedSize computes and caches the encoded length, which WriteTo and
 * WriteDelimitedTo need before they size the output stream. GetBytes and GetBytesDelimited run
 * those two against a MemoryStream. The static ParseTicFactoryConfiguration overloads read tags
 * until readTag returns 0 and send each one to a setter, and the nested builder exposes the same
 * parser through MessageBuilder.
 */
namespace TIC.Messaging {
  using VarintEncodingBase;

  /// <summary>
  /// Derives from Message, whose WriteUnknownFields, ParseUnknownField and
  /// UnknownFieldsSerializedSize handle every tag that the parser's switch does not match.
  /// </summary>
  public class TicFactoryConfiguration : Message {
    /// <summary>
    /// Goes onto the wire as its int value through writeEnum. A value read back that matches none
    /// of these members is still stored by the cast in the parser.
    /// </summary>
    public enum TicModel { //: int
      BASIC = 1,
      PLUS = 2,
      ELITE = 4
    }
    /// <summary>
    /// Each member is a separate power of two, so several accessories can be combined into one
    /// value. For example, FLASHLIGHT | COMPASS = 1 + 8 = 9, and that 9 is stored and written as a
    /// single field 8.
    /// </summary>
    public enum TicAccessories { //: int
      FLASHLIGHT = 1,
      LASERPOINTER = 2,
      RANGEFINDER = 4,
      COMPASS = 8,
      VIDEOCAPTURE = 16,
      VIDEOTRANSMITTER = 32
    }

    /// <summary>
    /// Set by every setter that changes a value and by every Clear method, and reset by
    /// SerializedSize after it recomputes. While it is false and memoizedSerializedSize is not -1,
    /// the cached size is reused.
    /// </summary>
    private bool updated = false;

    /// <summary>
    /// Wire field number. The parser's tag for this field is (1 &lt;&lt; 3) | 0 = 8, because the
    /// low three bits hold the varint wire type.
    /// </summary>
    public const int SOFTWAREVERSIONMAJOR_FIELD_NUMBER = 1;
    /// <summary>
    /// Null means never set. The getter still reports 0, so HasSoftwareVersionMajor is the only way
    /// to tell an unset field from an explicit 0.
    /// </summary>
    private uint? m_softwareVersionMajor;
    public bool HasSoftwareVersionMajor { get { return this.m_softwareVersionMajor.HasValue; } }
    public uint softwareVersionMajor {
      get { return m_softwareVersionMajor ?? 0; }
      set {
        // Lifted nullable comparison: when the backing value is null the equality is false, so the
        // first assignment always stores the value, even 0, and makes Has true. Assigning the
        // value already held skips the lock and leaves updated alone, so the cached size stays
        // valid.
        if (!(this.m_softwareVersionMajor == value)) {
          // The lock object is static, so a write on any instance waits for Write, SerializedSize
          // or a setter running on any other instance.
          lock (TicFactoryConfigurationSyncLock) {
            this.m_softwareVersionMajor = value;
            updated = true;
          }
        }
      }
    }
    public const int SOFTWAREVERSIONMINOR_FIELD_NUMBER = 2;
    private uint? m_softwareVersionMinor;
    public bool HasSoftwareVersionMinor { get { return this.m_softwareVersionMinor.HasValue; } }
    public uint softwareVersionMinor {
      get { return m_softwareVersionMinor ?? 0; }
      set {
        if (!(this.m_softwareVersionMinor == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_softwareVersionMinor = value;
            updated = true;
          }
        }
      }
    }
    public const int SERIALNUMBER_FIELD_NUMBER = 3;
    private string m_serialNumber;
    /// <summary>
    /// Null and string.Empty both count as absent, so assigning "" over a stored serial makes
    /// HasSerialNumber false while the setter still flags an update.
    /// </summary>
    public bool HasSerialNumber { get { return (this.m_serialNumber != null && this.m_serialNumber != string.Empty); } }
    public string serialNumber {
      // Never returns null: a null backing value comes back as string.Empty.
      get { return (m_serialNumber != null && this.m_serialNumber != string.Empty) ? m_serialNumber : string.Empty; }
      set {
        if (!(this.m_serialNumber == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            // Null is accepted and stored as null, and the getter then yields an empty string.
            this.m_serialNumber = value;
            updated = true;
          }
        }
      }
    }
    public const int NFPACOMPATIBILITY_FIELD_NUMBER = 4;
    private uint? m_nfpaCompatibility;
    public bool HasNfpaCompatibility { get { return this.m_nfpaCompatibility.HasValue; } }
    /// <summary>
    /// Unlike the setter, Clear always takes the lock and marks the object updated, even when the
    /// field is already null, so the next SerializedSize recomputes. Fields 1, 2, 3, 6, 7 and 8
    /// have no Clear method.
    /// </summary>
    public void ClearNfpaCompatibility() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_nfpaCompatibility = null;
        updated = true;
      }
    }
    public uint nfpaCompatibility {
      get { return m_nfpaCompatibility ?? 0; }
      set {
        if (!(this.m_nfpaCompatibility == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_nfpaCompatibility = value;
            updated = true;
          }
        }
      }
    }
    public const int FACTORYFLAG_FIELD_NUMBER = 5;
    private uint? m_factoryFlag;
    public bool HasFactoryFlag { get { return this.m_factoryFlag.HasValue; } }
    public void ClearFactoryFlag() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_factoryFlag = null;
        updated = true;
      }
    }
    public uint factoryFlag {
      get { return m_factoryFlag ?? 0; }
      set {
        if (!(this.m_factoryFlag == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_factoryFlag = value;
            updated = true;
          }
        }
      }
    }
    public const int FACTORYTEXT_FIELD_NUMBER = 6;
    /// <summary>
    /// Optional but without a Clear method. It is written only when it is non-empty, so assigning
    /// null or string.Empty drops it from the output.
    /// </summary>
    private string m_factoryText;
    public bool HasFactoryText { get { return (this.m_factoryText != null && this.m_factoryText != string.Empty); } }
    public string factoryText {
      get { return (m_factoryText != null && this.m_factoryText != string.Empty) ? m_factoryText : string.Empty; }
      set {
        if (!(this.m_factoryText == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_factoryText = value;
            updated = true;
          }
        }
      }
    }
    public const int TICTYPE_FIELD_NUMBER = 7;
    private TicModel? m_tICtype;
    public bool HasTICtype { get { return this.m_tICtype.HasValue; } }
    public TicModel tICtype {
      // Yields BASIC when unset. Write emits field 7 unconditionally, so an unset model goes out
      // as 1 and parses back with HasTICtype true.
      get { return m_tICtype ?? TicModel.BASIC; }
      set {
        if (!(this.m_tICtype == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_tICtype = value;
            updated = true;
          }
        }
      }
    }
    public const int EQUIPMENTLIST_FIELD_NUMBER = 8;
    private TicAccessories? m_equipmentList;
    public bool HasEquipmentList { get { return this.m_equipmentList.HasValue; } }
    public TicAccessories equipmentList {
      // Yields FLASHLIGHT (1) when unset. Like field 7 it is written every time, so on the wire an
      // unset list cannot be told apart from FLASHLIGHT alone.
      get { return m_equipmentList ?? TicAccessories.FLASHLIGHT; }
      set {
        if (!(this.m_equipmentList == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_equipmentList = value;
            updated = true;
          }
        }
      }
    }
    /// <summary>
    /// Field 9 uses the fixed 32-bit wire type, so its parser tag is (9 &lt;&lt; 3) | 5 = 77 rather
    /// than the varint form 72.
    /// </summary>
    public const int SPECIALBUILDCODES_FIELD_NUMBER = 9;
    private uint? m_specialBuildCodes;
    public bool HasSpecialBuildCodes { get { return this.m_specialBuildCodes.HasValue; } }
    public void ClearSpecialBuildCodes() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_specialBuildCodes = null;
        updated = true;
      }
    }
    public uint specialBuildCodes {
      get { return m_specialBuildCodes ?? 0; }
      set {
        if (!(this.m_specialBuildCodes == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_specialBuildCodes = value;
            updated = true;
          }
        }
      }
    }
    public const int LCDBRIGHTNESS_FIELD_NUMBER = 10;
    private uint? m_lcdBrightness;
    public bool HasLcdBrightness { get { return this.m_lcdBrightness.HasValue; } }
    public void ClearLcdBrightness() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_lcdBrightness = null;
        updated = true;
      }
    }
    public uint lcdBrightness {
      get { return m_lcdBrightness ?? 0; }
      set {
        if (!(this.m_lcdBrightness == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_lcdBrightness = value;
            updated = true;
          }
        }
      }
    }
    public const int LCDCONTRAST_FIELD_NUMBER = 11;
    private uint? m_lcdContrast;
    public bool HasLcdContrast { get { return this.m_lcdContrast.HasValue; } }
    public void ClearLcdContrast() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_lcdContrast = null;
        updated = true;
      }
    }
    public uint lcdContrast {
      get { return m_lcdContrast ?? 0; }
      set {
        if (!(this.m_lcdContrast == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_lcdContrast = value;
            updated = true;
          }
        }
      }
    }
    public const int TEMPERATURESETPOINT_FIELD_NUMBER = 12;
    /// <summary>
    /// Signed field. It is written with writeInt32 and read with readInt32 directly, while the uint
    /// fields are cast to int before they are written.
    /// </summary>
    private int? m_temperatureSetPoint;
    public bool HasTemperatureSetPoint { get { return this.m_temperatureSetPoint.HasValue; } }
    public void ClearTemperatureSetPoint() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_temperatureSetPoint = null;
        updated = true;
      }
    }
    public int temperatureSetPoint {
      get { return m_temperatureSetPoint ?? 0; }
      set {
        if (!(this.m_temperatureSetPoint == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_temperatureSetPoint = value;
            updated = true;
          }
        }
      }
    }
    /// <summary>
    /// First of six compass bounds (fields 13 to 18), which are followed by six accelerometer
    /// bounds (19 to 24). Each bound is set, cleared and written on its own, and no code here
    /// compares a Min with its Max.
    /// </summary>
    public const int COMPASSXMIN_FIELD_NUMBER = 13;
    private int? m_compassXMin;
    public bool HasCompassXMin { get { return this.m_compassXMin.HasValue; } }
    public void ClearCompassXMin() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_compassXMin = null;
        updated = true;
      }
    }
    public int compassXMin {
      get { return m_compassXMin ?? 0; }
      set {
        if (!(this.m_compassXMin == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_compassXMin = value;
            updated = true;
          }
        }
      }
    }
    public const int COMPASSXMAX_FIELD_NUMBER = 14;
    private int? m_compassXMax;
    public bool HasCompassXMax { get { return this.m_compassXMax.HasValue; } }
    public void ClearCompassXMax() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_compassXMax = null;
        updated = true;
      }
    }
    public int compassXMax {
      get { return m_compassXMax ?? 0; }
      set {
        if (!(this.m_compassXMax == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_compassXMax = value;
            updated = true;
          }
        }
      }
    }
    public const int COMPASSYMIN_FIELD_NUMBER = 15;
    private int? m_compassYMin;
    public bool HasCompassYMin { get { return this.m_compassYMin.HasValue; } }
    public void ClearCompassYMin() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_compassYMin = null;
        updated = true;
      }
    }
    public int compassYMin {
      get { return m_compassYMin ?? 0; }
      set {
        if (!(this.m_compassYMin == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_compassYMin = value;
            updated = true;
          }
        }
      }
    }
    public const int COMPASSYMAX_FIELD_NUMBER = 16;
    private int? m_compassYMax;
    public bool HasCompassYMax { get { return this.m_compassYMax.HasValue; } }
    public void ClearCompassYMax() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_compassYMax = null;
        updated = true;
      }
    }
    public int compassYMax {
      get { return m_compassYMax ?? 0; }
      set {
        if (!(this.m_compassYMax == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_compassYMax = value;
            updated = true;
          }
        }
      }
    }
    public const int COMPASSZMIN_FIELD_NUMBER = 17;
    private int? m_compassZMin;
    public bool HasCompassZMin { get { return this.m_compassZMin.HasValue; } }
    public void ClearCompassZMin() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_compassZMin = null;
        updated = true;
      }
    }
    public int compassZMin {
      get { return m_compassZMin ?? 0; }
      set {
        if (!(this.m_compassZMin == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_compassZMin = value;
            updated = true;
          }
        }
      }
    }
    public const int COMPASSZMAX_FIELD_NUMBER = 18;
    private int? m_compassZMax;
    public bool HasCompassZMax { get { return this.m_compassZMax.HasValue; } }
    public void ClearCompassZMax() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_compassZMax = null;
        updated = true;
      }
    }
    public int compassZMax {
      get { return m_compassZMax ?? 0; }
      set {
        if (!(this.m_compassZMax == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_compassZMax = value;
            updated = true;
          }
        }
      }
    }
    public const int ACCELXMIN_FIELD_NUMBER = 19;
    private int? m_accelXMin;
    public bool HasAccelXMin { get { return this.m_accelXMin.HasValue; } }
    public void ClearAccelXMin() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_accelXMin = null;
        updated = true;
      }
    }
    public int accelXMin {
      get { return m_accelXMin ?? 0; }
      set {
        if (!(this.m_accelXMin == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_accelXMin = value;
            updated = true;
          }
        }
      }
    }
    public const int ACCELXMAX_FIELD_NUMBER = 20;
    private int? m_accelXMax;
    public bool HasAccelXMax { get { return this.m_accelXMax.HasValue; } }
    public void ClearAccelXMax() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_accelXMax = null;
        updated = true;
      }
    }
    public int accelXMax {
      get { return m_accelXMax ?? 0; }
      set {
        if (!(this.m_accelXMax == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_accelXMax = value;
            updated = true;
          }
        }
      }
    }
    public const int ACCELYMIN_FIELD_NUMBER = 21;
    private int? m_accelYMin;
    public bool HasAccelYMin { get { return this.m_accelYMin.HasValue; } }
    public void ClearAccelYMin() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_accelYMin = null;
        updated = true;
      }
    }
    public int accelYMin {
      get { return m_accelYMin ?? 0; }
      set {
        if (!(this.m_accelYMin == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_accelYMin = value;
            updated = true;
          }
        }
      }
    }
    public const int ACCELYMAX_FIELD_NUMBER = 22;
    private int? m_accelYMax;
    public bool HasAccelYMax { get { return this.m_accelYMax.HasValue; } }
    public void ClearAccelYMax() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_accelYMax = null;
        updated = true;
      }
    }
    public int accelYMax {
      get { return m_accelYMax ?? 0; }
      set {
        if (!(this.m_accelYMax == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_accelYMax = value;
            updated = true;
          }
        }
      }
    }
    public const int ACCELZMIN_FIELD_NUMBER = 23;
    private int? m_accelZMin;
    public bool HasAccelZMin { get { return this.m_accelZMin.HasValue; } }
    public void ClearAccelZMin() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_accelZMin = null;
        updated = true;
      }
    }
    public int accelZMin {
      get { return m_accelZMin ?? 0; }
      set {
        if (!(this.m_accelZMin == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_accelZMin = value;
            updated = true;
          }
        }
      }
    }
    public const int ACCELZMAX_FIELD_NUMBER = 24;
    private int? m_accelZMax;
    public bool HasAccelZMax { get { return this.m_accelZMax.HasValue; } }
    public void ClearAccelZMax() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_accelZMax = null;
        updated = true;
      }
    }
    public int accelZMax {
      get { return m_accelZMax ?? 0; }
      set {
        if (!(this.m_accelZMax == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_accelZMax = value;
            updated = true;
          }
        }
      }
    }
    /// <summary>
    /// Fields 25 and 26 follow the same unsigned varint pattern as fields 10 and 11.
    /// </summary>
    public const int COMPASSCALFLAG_FIELD_NUMBER = 25;
    private uint? m_compassCalFlag;
    public bool HasCompassCalFlag { get { return this.m_compassCalFlag.HasValue; } }
    public void ClearCompassCalFlag() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_compassCalFlag = null;
        updated = true;
      }
    }
    public uint compassCalFlag {
      get { return m_compassCalFlag ?? 0; }
      set {
        if (!(this.m_compassCalFlag == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_compassCalFlag = value;
            updated = true;
          }
        }
      }
    }
    /// <summary>
    /// Highest field number the parser handles; its tag is 26 &lt;&lt; 3 = 208.
    /// </summary>
    public const int FLIRCORETYPE_FIELD_NUMBER = 26;
    private uint? m_flirCoreType;
    public bool HasFlirCoreType { get { return this.m_flirCoreType.HasValue; } }
    public void ClearFlirCoreType() {
      lock (TicFactoryConfigurationSyncLock) {
        this.m_flirCoreType = null;
        updated = true;
      }
    }
    public uint flirCoreType {
      get { return m_flirCoreType ?? 0; }
      set {
        if (!(this.m_flirCoreType == value)) {
          lock (TicFactoryConfigurationSyncLock) {
            this.m_flirCoreType = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Computes the size first because CodedOutputStream.newInstance takes it as the buffer size.
    /// It then writes every field and flushes, so the bytes reach the stream before the lock is
    /// released.
    /// </summary>
    public override void WriteTo(System.IO.Stream output) {
      lock (TicFactoryConfigurationSyncLock) {
        // SerializedSize takes the same lock again. C# Monitor locks are reentrant, so the nested
        // call does not block.
        int size = this.SerializedSize();
        CodedOutputStream coded_out = CodedOutputStream.newInstance(output, size);
        this.Write(coded_out);
        coded_out.flush();
      } 
    }

    /// <summary>
    /// Frames the message as a varint length, then the address as a varint, then the body. The
    /// length counts the address bytes plus the body, but not itself.
    /// </summary>
    public override void WriteDelimitedTo(System.IO.Stream output, int address) {
      lock (TicFactoryConfigurationSyncLock) {
        // Example: a 10-byte body and an address of 5, which fits in one varint byte, give a size
        // of 11.
        int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize = size;
        // Adds the bytes needed for the length prefix itself. For a size of 11 that is one byte,
        // so the buffer totals 12 and the output begins 11, 5, then the body.
        totalBufferSize += CodedOutputStream.computeInt32SizeNoTag(size);
        CodedOutputStream coded_out = CodedOutputStream.newInstance(output, totalBufferSize);
        // Write the length of the serialized stream
        coded_out.writeInt32NoTag(size);
        // Write the packet address
        coded_out.writeUInt32NoTag(address);
        // The body comes last, so a reader must consume both prefixes before it parses fields.
        this.Write(coded_out);
        coded_out.flush();
      } 
    }

    /// <summary>
    /// Writes into a MemoryStream, then rewinds and copies the whole stream into an array of
    /// exactly the stream's length.
    /// </summary>
    public override byte[] GetBytes()
      {
        lock (TicFactoryConfigurationSyncLock) {
          byte[] result;
          using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            this.WriteTo(stream);
            // The rewind is needed because WriteTo leaves the position at the end, and a read from
            // there would return no bytes.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            result = new byte[stream.Length];
            stream.Read(result, 0, (int)stream.Length);
          }
          return result;
        }
      }

    /// <summary>
    /// Same as GetBytes, but the array starts with the length and address varints written by
    /// WriteDelimitedTo.
    /// </summary>
    public override byte[] GetBytesDelimited(int address) {
        lock (TicFactoryConfigurationSyncLock) {
          byte[] result;
          using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            this.WriteDelimitedTo(stream, address);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            result = new byte[stream.Length];
            stream.Read(result, 0, (int)stream.Length);
          }
          return result;
        }
      }

    /// <summary>
    /// Writes fields in ascending number. Fields 1, 2, 3, 7 and 8 go out every time using the
    /// getter defaults, and the rest only when their Has check is true.
    /// </summary>
    protected override void Write(CodedOutputStream output) {
      lock (TicFactoryConfigurationSyncLock) {
        // The uint is cast to int for writeUInt32. For values up to int.MaxValue the cast leaves
        // the number unchanged.
        output.writeUInt32(1, (int)this.softwareVersionMajor);
        output.writeUInt32(2, (int)this.softwareVersionMinor);
        // Not guarded by HasSerialNumber, so it is written even when unset, as an empty string.
        output.writeString(3, this.serialNumber);
        if (HasNfpaCompatibility)
          output.writeUInt32(4, (int)this.nfpaCompatibility);
        if (HasFactoryFlag)
          output.writeUInt32(5, (int)this.factoryFlag);
        if (HasFactoryText)
          output.writeString(6, this.factoryText);
        output.writeEnum(7, (int)this.tICtype);
        output.writeEnum(8, (int)this.equipmentList);
        // Takes four fixed bytes whatever the value, which matches the wire type 5 that the parser
        // expects in tag 77.
        if (HasSpecialBuildCodes)
          output.writeFixed32(9, (int)this.specialBuildCodes);
        // From field 10 on, the FIELD_NUMBER constants are used, while fields 1 to 9 use literal
        // numbers. Each must match its constant and the tag in the parser.
        if (HasLcdBrightness)
          output.writeUInt32(LCDBRIGHTNESS_FIELD_NUMBER, (int)this.lcdBrightness);
        if (HasLcdContrast)
          output.writeUInt32(LCDCONTRAST_FIELD_NUMBER, (int)this.lcdContrast);
        if (HasTemperatureSetPoint)
          output.writeInt32(TEMPERATURESETPOINT_FIELD_NUMBER, this.temperatureSetPoint);
        if (HasCompassXMin)
          output.writeInt32(COMPASSXMIN_FIELD_NUMBER, this.compassXMin);
        if (HasCompassXMax)
          output.writeInt32(COMPASSXMAX_FIELD_NUMBER, this.compassXMax);
        if (HasCompassYMin)
          output.writeInt32(COMPASSYMIN_FIELD_NUMBER, this.compassYMin);
        if (HasCompassYMax)
          output.writeInt32(COMPASSYMAX_FIELD_NUMBER, this.compassYMax);
        if (HasCompassZMin)
          output.writeInt32(COMPASSZMIN_FIELD_NUMBER, this.compassZMin);
        if (HasCompassZMax)
          output.writeInt32(COMPASSZMAX_FIELD_NUMBER, this.compassZMax);
        if (HasAccelXMin)
          output.writeInt32(ACCELXMIN_FIELD_NUMBER, this.accelXMin);
        if (HasAccelXMax)
          output.writeInt32(ACCELXMAX_FIELD_NUMBER, this.accelXMax);
        if (HasAccelYMin)
          output.writeInt32(ACCELYMIN_FIELD_NUMBER, this.accelYMin);
        if (HasAccelYMax)
          output.writeInt32(ACCELYMAX_FIELD_NUMBER, this.accelYMax);
        if (HasAccelZMin)
          output.writeInt32(ACCELZMIN_FIELD_NUMBER, this.accelZMin);
        if (HasAccelZMax)
          output.writeInt32(ACCELZMAX_FIELD_NUMBER, this.accelZMax);
        if (HasCompassCalFlag)
          output.writeUInt32(COMPASSCALFLAG_FIELD_NUMBER, (int)this.compassCalFlag);
        if (HasFlirCoreType)
          output.writeUInt32(FLIRCORETYPE_FIELD_NUMBER, (int)this.flirCoreType);
        // Tags that matched no case during parsing are written after the known fields.
        this.WriteUnknownFields(output);
      } 
    }

    /// <summary>
    /// Must cover the same fields under the same conditions as Write, because WriteTo sizes its
    /// output buffer from this result. A field added to one method but not the other mis-sizes that
    /// buffer.
    /// </summary>
    protected override int SerializedSize() {
      // The unknown-field size is read fresh on each call and added outside the cache, so
      // memoizedSerializedSize holds only the known fields.
      int unknownFieldsSize = this.UnknownFieldsSerializedSize;
      var currentSerializedSize = this.memoizedSerializedSize;
      // Fast path without the lock: the cached total is reused when one exists and no setter or
      // Clear has run since it was computed.
      if (currentSerializedSize != -1 && updated == false)
        return currentSerializedSize + unknownFieldsSize;
      
      lock (TicFactoryConfigurationSyncLock) {
        currentSerializedSize = 0;
        currentSerializedSize += CodedOutputStream.computeUInt32Size(1, (int)this.softwareVersionMajor);
        currentSerializedSize += CodedOutputStream.computeUInt32Size(2, (int)this.softwareVersionMinor);
        currentSerializedSize += CodedOutputStream.computeStringSize(3, this.serialNumber);
        if (HasNfpaCompatibility)
          currentSerializedSize += CodedOutputStream.computeUInt32Size(4, (int)this.nfpaCompatibility);
        if (HasFactoryFlag)
          currentSerializedSize += CodedOutputStream.computeUInt32Size(5, (int)this.factoryFlag);
        if (HasFactoryText)
          currentSerializedSize += CodedOutputStream.computeStringSize(6, this.factoryText);
        // Enum sizes use the int value, so a combined equipment list such as 9 is sized as one
        // value.
        currentSerializedSize += CodedOutputStream.computeEnumSize(7, (int)this.tICtype);
        currentSerializedSize += CodedOutputStream.computeEnumSize(8, (int)this.equipmentList);
        if (HasSpecialBuildCodes)
          currentSerializedSize += CodedOutputStream.computeFixed32Size(9, (int)this.specialBuildCodes);
        if (HasLcdBrightness)
          currentSerializedSize += CodedOutputStream.computeUInt32Size(LCDBRIGHTNESS_FIELD_NUMBER, (int)this.lcdBrightness);
        if (HasLcdContrast)
          currentSerializedSize += CodedOutputStream.computeUInt32Size(LCDCONTRAST_FIELD_NUMBER, (int)this.lcdContrast);
        if (HasTemperatureSetPoint)
          currentSerializedSize += CodedOutputStream.computeInt32Size(TEMPERATURESETPOINT_FIELD_NUMBER, this.temperatureSetPoint);
        if (HasCompassXMin)
          currentSerializedSize += CodedOutputStream.computeInt32Size(COMPASSXMIN_FIELD_NUMBER, this.compassXMin);
        if (HasCompassXMax)
          currentSerializedSize += CodedOutputStream.computeInt32Size(COMPASSXMAX_FIELD_NUMBER, this.compassXMax);
        if (HasCompassYMin)
          currentSerializedSize += CodedOutputStream.computeInt32Size(COMPASSYMIN_FIELD_NUMBER, this.compassYMin);
        if (HasCompassYMax)
          currentSerializedSize += CodedOutputStream.computeInt32Size(COMPASSYMAX_FIELD_NUMBER, this.compassYMax);
        if (HasCompassZMin)
          currentSerializedSize += CodedOutputStream.computeInt32Size(COMPASSZMIN_FIELD_NUMBER, this.compassZMin);
        if (HasCompassZMax)
          currentSerializedSize += CodedOutputStream.computeInt32Size(COMPASSZMAX_FIELD_NUMBER, this.compassZMax);
        if (HasAccelXMin)
          currentSerializedSize += CodedOutputStream.computeInt32Size(ACCELXMIN_FIELD_NUMBER, this.accelXMin);
        if (HasAccelXMax)
          currentSerializedSize += CodedOutputStream.computeInt32Size(ACCELXMAX_FIELD_NUMBER, this.accelXMax);
        if (HasAccelYMin)
          currentSerializedSize += CodedOutputStream.computeInt32Size(ACCELYMIN_FIELD_NUMBER, this.accelYMin);
        if (HasAccelYMax)
          currentSerializedSize += CodedOutputStream.computeInt32Size(ACCELYMAX_FIELD_NUMBER, this.accelYMax);
        if (HasAccelZMin)
          currentSerializedSize += CodedOutputStream.computeInt32Size(ACCELZMIN_FIELD_NUMBER, this.accelZMin);
        if (HasAccelZMax)
          currentSerializedSize += CodedOutputStream.computeInt32Size(ACCELZMAX_FIELD_NUMBER, this.accelZMax);
        if (HasCompassCalFlag)
          currentSerializedSize += CodedOutputStream.computeUInt32Size(COMPASSCALFLAG_FIELD_NUMBER, (int)this.compassCalFlag);
        if (HasFlirCoreType)
          currentSerializedSize += CodedOutputStream.computeUInt32Size(FLIRCORETYPE_FIELD_NUMBER, (int)this.flirCoreType);
        
        // Storing the cache and clearing updated under the lock keeps them paired, because setters
        // and Clear methods take the same lock and cannot mark an update between the two steps.
        memoizedSerializedSize = currentSerializedSize;
        updated = false;
      }
      return currentSerializedSize + unknownFieldsSize;
    }

    /// <summary>
    /// -1 means no size has been computed yet, which forces the first SerializedSize call to
    /// compute even though updated starts false.
    /// </summary>
    private int memoizedSerializedSize = -1;

    /// <summary>
    /// Static, so one lock guards every instance, and work on two separate messages on two threads
    /// still runs one at a time.
    /// </summary>
    private static readonly object TicFactoryConfigurationSyncLock = new object();

    /// <summary>
    /// The public overloads differ only in where the CodedInputStream reads from, and all three
    /// hand it to the private parser.
    /// </summary>
    public static TicFactoryConfiguration ParseTicFactoryConfiguration(byte[] bytes) {
      return ParseTicFactoryConfiguration(CodedInputStream.newInstance(bytes));
    }

    /// <summary>
    /// Reads only length bytes, starting at offset within the array.
    /// </summary>
    public static TicFactoryConfiguration ParseTicFactoryConfiguration(byte[] bytes, int offset, int length) {
      return ParseTicFactoryConfiguration(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static TicFactoryConfiguration ParseTicFactoryConfiguration(System.IO.Stream stream) {
      return ParseTicFactoryConfiguration(CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Starts from an empty message and applies each field through its public setter. Every field
    /// read therefore ends with Has true and updated set, and the first SerializedSize call on the
    /// result recomputes.
    /// </summary>
    private static TicFactoryConfiguration ParseTicFactoryConfiguration(CodedInputStream input) {
      TicFactoryConfiguration result = new TicFactoryConfiguration();

      // Each tag is (field number << 3) | wire type. For example, field 2 as a varint is 16, and
      // field 3 as a string is (3 << 3) | 2 = 26.
      for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
        switch (tag) {
          // A repeated tag overwrites the earlier value, so the last occurrence of a field wins.
          case 8: {
            result.softwareVersionMajor = (uint)input.readUInt32();
            break;
          }
          case 16: {
            result.softwareVersionMinor = (uint)input.readUInt32();
            break;
          }
          // A string field uses wire type 2, so its tag is 26, not 24.
          case 26: {
            result.serialNumber = input.readString();
            break;
          }
          case 32: {
            result.nfpaCompatibility = (uint)input.readUInt32();
            break;
          }
          case 40: {
            result.factoryFlag = (uint)input.readUInt32();
            break;
          }
          case 50: {
            result.factoryText = input.readString();
            break;
          }
          case 56: {
            result.tICtype = (TicModel)input.readEnum();
            break;
          }
          case 64: {
            result.equipmentList = (TicAccessories)input.readEnum();
            break;
          }
          case 77: {
            result.specialBuildCodes = (uint)input.readFixed32();
            break;
          }
          case 80: {
            result.lcdBrightness = (uint)input.readUInt32();
            break;
          }
          case 88: {
            result.lcdContrast = (uint)input.readUInt32();
            break;
          }
          case 96: {
            result.temperatureSetPoint = input.readInt32();
            break;
          }
          case 104: {
            result.compassXMin = input.readInt32();
            break;
          }
          case 112: {
            result.compassXMax = input.readInt32();
            break;
          }
          case 120: {
            result.compassYMin = input.readInt32();
            break;
          }
          // Tags from here on exceed 127, and the switch matches the decoded int value.
          case 128: {
            result.compassYMax = input.readInt32();
            break;
          }
          case 136: {
            result.compassZMin = input.readInt32();
            break;
          }
          case 144: {
            result.compassZMax = input.readInt32();
            break;
          }
          case 152: {
            result.accelXMin = input.readInt32();
            break;
          }
          case 160: {
            result.accelXMax = input.readInt32();
            break;
          }
          case 168: {
            result.accelYMin = input.readInt32();
            break;
          }
          case 176: {
            result.accelYMax = input.readInt32();
            break;
          }
          case 184: {
            result.accelZMin = input.readInt32();
            break;
          }
          case 192: {
            result.accelZMax = input.readInt32();
            break;
          }
          case 200: {
            result.compassCalFlag = (uint)input.readUInt32();
            break;
          }
          case 208: {
            result.flirCoreType = (uint)input.readUInt32();
            break;
          }
          // Any other tag goes to ParseUnknownField with the stream. This includes a known field
          // number with an unexpected wire type, such as field 1 sent as a string, which gives tag
          // 10.
          default: {
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      // An empty input yields a message with every field unset, whose getters return their
      // defaults.
      return result;
    }

    /// <summary>
    /// Lets generic MessageBuilder code build this type. Parse delegates to the private static
    /// parser, which the nested class is allowed to call.
    /// </summary>
    public sealed class TicFactoryConfigurationBuilder : MessageBuilder<TicFactoryConfiguration> {
      protected override TicFactoryConfiguration Parse(CodedInputStream input) {
        return ParseTicFactoryConfiguration(input);
      }
    }

  }
}
