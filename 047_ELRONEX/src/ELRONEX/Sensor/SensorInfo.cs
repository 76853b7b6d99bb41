/*
 * Holds a sensor's description (its kind, name, measurement unit, decimal point, serial number,
 * full-scale value, and yellow and red percentages) and converts it to and from a tag-prefixed
 * varint byte encoding. The enum and number fields sit in nullable backing fields with Clear
 * methods, while the name counts as absent when empty. Setters and clears flag the object as
 * changed, so SerializedSize recomputes its cached byte count, which the write paths need before
 * they encode the fields in number order. The parser loops over tags until a zero tag, assigns
 * values through the same setters and passes unknown tags to the base class.
 */
namespace ELRONEX.Sensor {
  using System.IO;
  using VarintEncodingBase;
  
  public class SensorInfo : VarintEncodingBase.Message {
    /// <summary>
    /// Static, so every SensorInfo instance shares this one lock. The nested locking of GetBytes,
    /// WriteTo, SerializedSize and Write on one thread works because C# lock is reentrant.
    /// </summary>
    private static readonly object SensorInfoSyncLock = new object();
    /// <summary>
    /// Set to true by any setter or clear, and to false once SerializedSize caches a new count.
    /// </summary>
    private bool updated;
    
    /// <summary>
    /// Lets a generic readMessage call build a SensorInfo nested in another message by forwarding
    /// to the private stream parser.
    /// </summary>
    public sealed class SensorInfoBuilder : VarintEncodingBase.MessageBuilder<SensorInfo> {
      protected override SensorInfo Parse(VarintEncodingBase.CodedInputStream input) {
        return ParseSensorInfo(input);
      }
    }

      #region Enums
      /// <summary>
      /// Values from the wire are cast without a range check, so a number outside this list is kept
      /// as is. SENSOR_CARBON_MONOXIDE, value 0, is also what sensor reads as when unset.
      /// </summary>
      public enum SensorType : int {
      SENSOR_CARBON_MONOXIDE = 0,
        SENSOR_CARBON_DIOXIDE = 1,
        SENSOR_COMBUSTIBLE = 2,
        SENSOR_OXYGEN = 3,
        SENSOR_HYDROGEN_SULPHIDE = 4,
        SENSOR_HYDROGEN_CYANIDE = 5,
        SENSOR_NITROGEN_DIOXIDE = 6,
        SENSOR_CHLORINE_DIOXIDE = 7,
        SENSOR_CHLORINE = 8,
        SENSOR_PHOSPHENE = 9,
        SENSOR_AMMONIA = 10,
        SENSOR_OZONE = 11,
        SENSOR_SULPHUR_DIOXIDE = 12,
        SENSOR_NITROGEN_MONOXIDE = 13,
        SENSOR_HYDROGEN_CHLORIDE = 14,
        SENSOR_HYDROGEN = 15,
        SENSOR_ARSINE = 16,
        SENSOR_SILANE = 17,
        SENSOR_GERMANE = 18,
        SENSOR_DIBORANE = 19,
        SENSOR_FLUORINE = 20,
        SENSOR_BROMINE = 21,
        SENSOR_HYDROFLUORIC = 22,
        SENSOR_VOLATILE_ORGANIC_COMPOUND = 23,
        SENSOR_ETHYLENE_OXIDE = 24,
        SENSOR_ACOUSTIC = 25,
        SENSOR_PHOTO = 26,
        SENSOR_INERTIAL = 27,
        SENSOR_PRESSURE = 28,
        SENSOR_CAMERA = 29,
        SENSOR_PROXIMITY = 30,
        SENSOR_RANGE = 31,
        SENSOR_TEMPERATURE = 32,
        SENSOR_MOTION = 33,
        SENSOR_END = 34,

      }

      /// <summary>
      /// UNIT_NONE is what units reads as when unset. As with SensorType, the parser's cast accepts
      /// any incoming number.
      /// </summary>
      public enum Unit : int {
      UNIT_NONE = 0,
        UNIT_PSI = 1,
        UNIT_BAR = 2,
        UNIT_MPA = 3,
        UNIT_DEGREES_CELSIUS = 4,
        UNIT_DEGREES_FARENHEIT = 5,
        UNIT_PPM = 6,
        UNIT_PPB = 7,
        UNIT_MG_PER_METER3 = 8,
        UNIT_METERS = 9,
        UNIT_ACTIVATION = 10,
        UNIT_PERCENT_VOLUME = 11,
        UNIT_PERCENT_LEL = 12,
        UNIT_PERCENT_UEL = 13,
        UNIT_END = 14,

      }

      #endregion
      
      public const int SENSOR_FIELD_NUMBER = 1;
      /// <summary>
      /// Nullable so that an explicitly set SENSOR_CARBON_MONOXIDE is present and encoded as 0. An
      /// unset sensor gives the same value from the getter but is left out of the encoding; only
      /// HasSensor tells the two apart.
      /// </summary>
      private SensorType? m_sensor;
      public bool HasSensor {
        get { return m_sensor != null; }
      }
      public SensorType sensor {
        get { return m_sensor ?? SensorType.SENSOR_CARBON_MONOXIDE; }
        set { 
          if(m_sensor!=value)
          {
	  lock (SensorInfoSyncLock) {
            m_sensor= value;
            updated = true;
	  }
          }
        }
      }
      /// <summary>
      /// Assigning the default value keeps the field present; only this method removes it.
      /// </summary>
      public void ClearSensor() {
	  lock (SensorInfoSyncLock) {
        m_sensor = null;
        updated = true;
	  }
      }
      
      public const int NAME_FIELD_NUMBER = 2;
      private string m_name;
      public bool HasName {
        get { return !string.IsNullOrEmpty((m_name)); }
      }
      /// <summary>
      /// Reads null or empty as an empty string. With no clear method, assigning either one removes
      /// the field from the encoding.
      /// </summary>
      public string name {
        get {
          if(!string.IsNullOrEmpty((m_name))) {
            return m_name;
          }
          return string.Empty;
        }
        set {
          if((m_name) != value) {
	  lock (SensorInfoSyncLock) {
            m_name = value;
            updated = true;
	  }
          }
        }
      }
      
      public const int UNITS_FIELD_NUMBER = 3;
      private Unit? m_units;
      public bool HasUnits {
        get { return m_units != null; }
      }
      public Unit units {
        get { return m_units ?? Unit.UNIT_NONE; }
        set { 
          if(m_units!=value)
          {
	  lock (SensorInfoSyncLock) {
            m_units= value;
            updated = true;
	  }
          }
        }
      }
      public void ClearUnits() {
	  lock (SensorInfoSyncLock) {
        m_units = null;
        updated = true;
	  }
      }
      
      public const int DECIMALPOINT_FIELD_NUMBER = 4;
      /// <summary>
      /// This field, serialNumber and fullScale go out as UInt32 varints. The getter returns 0 when
      /// unset, and HasDecimalPoint separates that from a real 0.
      /// </summary>
      private uint? m_decimalPoint;
      public bool HasDecimalPoint {
        get { return m_decimalPoint != null; }
      }
      public void ClearDecimalPoint() {
	  lock (SensorInfoSyncLock) {
        m_decimalPoint = null;
        updated = true;
	  }
      }
      public uint decimalPoint {
        get { return m_decimalPoint ?? 0; }
        set {
          if(m_decimalPoint!=value)
          {
	  lock (SensorInfoSyncLock) {
            m_decimalPoint= value;
            updated = true;
	  }
          }
        }
      }
      
      /// <summary>
      /// Field 6 is declared before field 5 (serialNumber, further down), but Write and
      /// SerializedSize go by number, so declaration order has no effect on the bytes.
      /// </summary>
      public const int FULLSCALE_FIELD_NUMBER = 6;
      private uint? m_fullScale;
      public bool HasFullScale {
        get { return m_fullScale != null; }
      }
      public void ClearFullScale() {
	  lock (SensorInfoSyncLock) {
        m_fullScale = null;
        updated = true;
	  }
      }
      public uint fullScale {
        get { return m_fullScale ?? 0; }
        set {
          if(m_fullScale!=value)
          {
	  lock (SensorInfoSyncLock) {
            m_fullScale= value;
            updated = true;
	  }
          }
        }
      }
      
      public const int YELLOWPERCENT_FIELD_NUMBER = 7;
      /// <summary>
      /// Signed and encoded with SInt32, which zigzag-maps the sign so small negatives stay short:
      /// -1 becomes 1, 1 becomes 2 and -2 becomes 3.
      /// </summary>
      private int? m_yellowPercent;
      public bool HasYellowPercent {
        get { return m_yellowPercent != null; }
      }
      public void ClearYellowPercent() {
	  lock (SensorInfoSyncLock) {
        m_yellowPercent = null;
        updated = true;
	  }
      }
      public int yellowPercent {
        get { return m_yellowPercent ?? 0; }
        set {
          if(m_yellowPercent!=value)
          {
	  lock (SensorInfoSyncLock) {
            m_yellowPercent= value;
            updated = true;
	  }
          }
        }
      }
      
      public const int REDPERCENT_FIELD_NUMBER = 8;
      /// <summary>
      /// Uses the same SInt32 encoding as yellowPercent, as field 8. No bounds are applied, so
      /// values outside 0 to 100 are stored unchanged.
      /// </summary>
      private int? m_redPercent;
      public bool HasRedPercent {
        get { return m_redPercent != null; }
      }
      public void ClearRedPercent() {
	  lock (SensorInfoSyncLock) {
        m_redPercent = null;
        updated = true;
	  }
      }
      public int redPercent {
        get { return m_redPercent ?? 0; }
        set {
          if(m_redPercent!=value)
          {
	  lock (SensorInfoSyncLock) {
            m_redPercent= value;
            updated = true;
	  }
          }
        }
      }
      
      public const int SERIALNUMBER_FIELD_NUMBER = 5;
      private uint? m_serialNumber;
      public bool HasSerialNumber {
        get { return m_serialNumber != null; }
      }
      public void ClearSerialNumber() {
	  lock (SensorInfoSyncLock) {
        m_serialNumber = null;
        updated = true;
	  }
      }
      public uint serialNumber {
        get { return m_serialNumber ?? 0; }
        set {
          if(m_serialNumber!=value)
          {
	  lock (SensorInfoSyncLock) {
            m_serialNumber= value;
            updated = true;
	  }
          }
        }
      }
      
      /// <summary>
      /// The size is computed first because the coded stream is created with that byte count. flush
      /// then pushes the bytes to output while the lock is still held.
      /// </summary>
      public override void WriteTo(Stream output) {
      lock (SensorInfoSyncLock) {
        int size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
      }
      
      /// <summary>
      /// Writes a varint length, then the address, then the fields, and the length includes the
      /// address. With a 10-byte body and address 300, the address takes 2 varint bytes and size is
      /// 12; its prefix takes 1 byte, so 13 bytes go out.
      /// </summary>
      public override void WriteDelimitedTo(Stream output, int address) {
      lock (SensorInfoSyncLock) {
        int size = SerializedSize();
        size+= CodedOutputStream.computeUInt32SizeNoTag(address);
        int delimitedSize = size;
        delimitedSize +=
        CodedOutputStream.computeInt32SizeNoTag(size);
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, delimitedSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
      }

      public override byte[] GetBytes() {
      lock (SensorInfoSyncLock) {
        using (var ms = new MemoryStream()) {
          WriteTo (ms);
          // The rewind is needed because WriteTo leaves the position at the end of what it wrote.
          ms.Seek (0, SeekOrigin.Begin);

          byte[] bytes = new byte[ms.Length];
          ms.Read (bytes, 0, (int)ms.Length);
          return bytes;
        }
      }
      }

      /// <summary>
      /// Produces the same framing as WriteDelimitedTo, copied into a new array.
      /// </summary>
      public override byte[] GetBytesDelimited(int address) {
      lock (SensorInfoSyncLock) { 
        using (var ms = new MemoryStream()) {
          WriteDelimitedTo (ms, address);
          ms.Seek (0, SeekOrigin.Begin);

          byte[] bytes = new byte[ms.Length];
          ms.Read (bytes, 0, (int)ms.Length);
          return bytes;
        }
      }
      }

      /// <summary>
      /// Fields go out in number order 1 to 8, each only when present, followed by any kept unknown
      /// fields. Each check mirrors one in SerializedSize so that the precomputed count matches the
      /// bytes.
      /// </summary>
      protected override void Write(VarintEncodingBase.CodedOutputStream output) {
      lock (SensorInfoSyncLock) {
        if (this.HasSensor) {
          output.writeEnum(1, (int) sensor);
        }
        if (this.HasName) {
          output.writeString(2, name);
        }
        if (this.HasUnits) {
          output.writeEnum(3, (int) units);
        }
        if (this.HasDecimalPoint) {
          // In the default unchecked context, the (int) cast keeps the uint's 32 bits unchanged,
          // so values above int.MaxValue reach writeUInt32 as negative ints.
          output.writeUInt32(4, (int) decimalPoint);
        }
        if (this.HasSerialNumber) {
          output.writeUInt32(5, (int) serialNumber);
        }
        if (this.HasFullScale) {
          output.writeUInt32(6, (int) fullScale);
        }
        if (this.HasYellowPercent) {
          output.writeSInt32(7, yellowPercent);
        }
        if (this.HasRedPercent) {
          output.writeSInt32(8, redPercent);
        }
        WriteUnknownFields(output);
      }
      }
      
      /// <summary>
      /// Byte count of the known fields, and -1 before the first computation. The unknown-field
      /// size is read fresh and added on each call.
      /// </summary>
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize() {
        int saveUnknownFieldsSize = UnknownFieldsSerializedSize;
        int size = memoizedSerializedSize;
        // Reuses the cache when one exists and nothing has changed since it was taken.
        if (size != -1 && !updated) return size + saveUnknownFieldsSize;

      lock (SensorInfoSyncLock) {
        size = 0;
        if (this.HasSensor) {
          size += CodedOutputStream.computeEnumSize(1, (int) sensor);
        }
        if (this.HasName) {
          size += CodedOutputStream.computeStringSize(2, name);
        }
        if (this.HasUnits) {
          size += CodedOutputStream.computeEnumSize(3, (int) units);
        }
        if (this.HasDecimalPoint) {
          size += CodedOutputStream.computeUInt32Size(4, (int) decimalPoint);
        }
        if (this.HasSerialNumber) {
          size += CodedOutputStream.computeUInt32Size(5, (int) serialNumber);
        }
        if (this.HasFullScale) {
          size += CodedOutputStream.computeUInt32Size(6, (int) fullScale);
        }
        if (this.HasYellowPercent) {
          // The SInt32 sizing matches the writeSInt32 calls in Write, so a small negative
          // percentage costs as few bytes as a small positive one.
          size += CodedOutputStream.computeSInt32Size(7, yellowPercent);
        }
        if (this.HasRedPercent) {
          size += CodedOutputStream.computeSInt32Size(8, redPercent);
        }
        memoizedSerializedSize = size;
        // Cleared only after the new count is stored, so later calls can reuse it until the next
        // change.
        updated = false;
      }
        return size + saveUnknownFieldsSize;
      }
      
      /// <summary>
      /// The byte array, slice and stream overloads all feed the private parser below.
      /// </summary>
      public static SensorInfo ParseSensorInfo(byte[] bytes) {
        return ParseSensorInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes));
      }
      public static SensorInfo ParseSensorInfo(byte[] bytes, int offset, int length) {
        return ParseSensorInfo(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
      }
      public static SensorInfo ParseSensorInfo(Stream stream) {
        return ParseSensorInfo(VarintEncodingBase.CodedInputStream.newInstance(stream));
      }
      /// <summary>
      /// Starts empty and fills through the setters, so each parsed field marks the object updated
      /// and the first size request recomputes.
      /// </summary>
      private static SensorInfo ParseSensorInfo(VarintEncodingBase.CodedInputStream input) {
        var sensorInfo = new SensorInfo ();

        while (true) {
          // Each tag is the field number times eight plus a wire type. 8, 24, 32, 40, 48, 56 and
          // 64 are fields 1 and 3 to 8 with wire type 0, and 18 is field 2 with wire type 2. A
          // known field number arriving with another wire type falls to default.
          int tag = input.readTag ();

          switch (tag) {
            // A zero tag ends parsing. A field tag seen twice keeps the later value.
            case 0:
              return sensorInfo;
            case 8: {
              sensorInfo.sensor = (SensorType)input.readEnum ();
              break;
            }
            case 18: {
              sensorInfo.name = input.readString ();
              break;
            }
            case 24: {
              sensorInfo.units = (Unit)input.readEnum ();
              break;
            }
            case 32: {
              // The (uint) cast turns the int read back into the same 32 bits, matching the (int)
              // cast in Write.
              sensorInfo.decimalPoint = (uint)input.readUInt32 ();
              break;
            }
            case 40: {
              sensorInfo.serialNumber = (uint)input.readUInt32 ();
              break;
            }
            case 48: {
              sensorInfo.fullScale = (uint)input.readUInt32 ();
              break;
            }
            case 56: {
              // readSInt32 reverses the zigzag mapping used on write, so a -1 sent as 1 is read
              // back as -1.
              sensorInfo.yellowPercent = input.readSInt32 ();
              break;
            }
            case 64: {
              sensorInfo.redPercent = input.readSInt32 ();
              break;
            }
            default: {
              // Tags not matched above go to the base class's ParseUnknownField, and the loop
              // continues.
              sensorInfo.ParseUnknownField(tag, input);
              break;
            }
          }
        }
      }
  }
}
