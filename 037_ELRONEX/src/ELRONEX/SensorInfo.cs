/*
 * Describes one sensor with up to eight optional fields: type, name, unit, decimal point, serial
 * number, full scale and two signed percentages. It uses the same pattern as the other
 * tag-and-varint messages here: each field has a nullable backing value, a Has flag and a Clear
 * method, and every change sets updated. SerializedSize caches the body size until the next
 * change, and WriteTo, WriteDelimitedTo and GetBytes use that size to frame the output. The three
 * ParseSensorInfo overloads feed a single tag loop, which SensorInfoBuilder also exposes. One
 * static lock guards the setters, the Clear methods and all writing.
 */
using VarintEncodingBase;

namespace ELRONEX {
	namespace Sensor {
		public class SensorInfo: Message {
			/// <summary>
			/// Cached body size without unknown fields; -1 means not yet computed. It is valid only
			/// while updated is false.
			/// </summary>
			private int memoizedSerializedSize = -1;
			public enum SensorType{
				SENSOR_CARBON_MONOXIDE =  0,
				SENSOR_CARBON_DIOXIDE =  1,
				SENSOR_COMBUSTIBLE =  2,
				SENSOR_OXYGEN =  3,
				SENSOR_HYDROGEN_SULPHIDE =  4,
				SENSOR_HYDROGEN_CYANIDE =  5,
				SENSOR_NITROGEN_DIOXIDE =  6,
				SENSOR_CHLORINE_DIOXIDE =  7,
				SENSOR_CHLORINE =  8,
				SENSOR_PHOSPHENE =  9,
				SENSOR_AMMONIA =  10,
				SENSOR_OZONE =  11,
				SENSOR_SULPHUR_DIOXIDE =  12,
				SENSOR_NITROGEN_MONOXIDE =  13,
				SENSOR_HYDROGEN_CHLORIDE =  14,
				SENSOR_HYDROGEN =  15,
				SENSOR_ARSINE =  16,
				SENSOR_SILANE =  17,
				SENSOR_GERMANE =  18,
				SENSOR_DIBORANE =  19,
				SENSOR_FLUORINE =  20,
				SENSOR_BROMINE =  21,
				SENSOR_HYDROFLUORIC =  22,
				SENSOR_VOLATILE_ORGANIC_COMPOUND =  23,
				SENSOR_ETHYLENE_OXIDE =  24,
				SENSOR_ACOUSTIC =  25,
				SENSOR_PHOTO =  26,
				SENSOR_INERTIAL =  27,
				SENSOR_PRESSURE =  28,
				SENSOR_CAMERA =  29,
				SENSOR_PROXIMITY =  30,
				SENSOR_RANGE =  31,
				SENSOR_TEMPERATURE =  32,
				SENSOR_MOTION =  33,
				SENSOR_END =  34,
			};
			public enum Unit{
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
			};
			/// <summary>
			/// Field numbers do not follow declaration order: serial number is field 5 even though
			/// it is declared last. Write and SerializedSize therefore handle it between
			/// decimalPoint and fullScale.
			/// </summary>
			public const int SENSOR_FIELD_NUMBER = 1;
			public const int NAME_FIELD_NUMBER = 2;
			public const int UNITS_FIELD_NUMBER = 3;
			public const int DECIMALPOINT_FIELD_NUMBER = 4;
			public const int FULLSCALE_FIELD_NUMBER = 6;
			public const int YELLOWPERCENT_FIELD_NUMBER = 7;
			public const int REDPERCENT_FIELD_NUMBER = 8;
			public const int SERIALNUMBER_FIELD_NUMBER = 5;

			private bool updated = false;
			/// <summary>
			/// A null value means the field is absent. This is how an explicit
			/// SENSOR_CARBON_MONOXIDE, which is 0, differs from "not set".
			/// </summary>
			private SensorType? m_sensor = null;
			public bool HasSensor{
				get {return m_sensor != null;}
			}
			public SensorType sensor
			{
				get{
					// An unset sensor reads as SENSOR_CARBON_MONOXIDE, so callers must check
					// HasSensor to tell the two apart.
					return m_sensor ?? SensorType.SENSOR_CARBON_MONOXIDE;
				}

				set{
					// The comparison uses lifted nullable equality, so the first assignment from
					// null always counts as a change, even when the value is 0.
					if (m_sensor != value) {
						lock(SensorInfoSyncLock){
							m_sensor = value;
							this.updated = true;
						}
					}
				}
			}

			/// <summary>
			/// Clear is the only way back to absent, because the setter only takes non-null enum
			/// values.
			/// </summary>
			public void ClearSensor() {
				lock(SensorInfoSyncLock){
					m_sensor = null;
					this.updated = true;
				}
			}

			private string m_name = null;
			public bool HasName {
				// Unlike the numeric fields, the name treats "" as absent, so an empty name is
				// never written.
				get { return !string.IsNullOrEmpty(m_name); }
			}
			public string name {
				get { return !string.IsNullOrEmpty(m_name) ? m_name : ""; }
				set
				{
					if(m_name != value) {
						lock(SensorInfoSyncLock){
							m_name = value;
							this.updated = true;
						}
					}
				}
			}

			private Unit? m_units = null;
			public bool HasUnits{
				get {return m_units != null;}
			}
			public Unit units
			{
				get{
					return m_units ?? Unit.UNIT_NONE;
				}

				set{
					if (m_units != value) {
						lock(SensorInfoSyncLock){
							m_units = value;
							this.updated = true;
						}
					}
				}
			}

			public void ClearUnits() {
				lock(SensorInfoSyncLock){
					m_units = null;
					this.updated = true;
				}
			}

			/// <summary>
			/// Numeric fields keep 0 apart from absent through the nullable type. Setting 0 still
			/// writes a field 4 entry with value 0.
			/// </summary>
			private uint? m_decimalPoint = null;
			public bool HasDecimalPoint {
				get { return m_decimalPoint != null; }
			}
			public void ClearDecimalPoint() {
				lock(SensorInfoSyncLock){
					m_decimalPoint = null;
					this.updated = true;
				}
			}
			public uint decimalPoint{
				get { return m_decimalPoint ?? 0; }
				set {
					if(m_decimalPoint != value) {
						lock(SensorInfoSyncLock){
							m_decimalPoint = value;
							this.updated = true;
						}
					}
				}
			}

			private uint? m_fullScale = null;
			public bool HasFullScale {
				get { return m_fullScale != null; }
			}
			public void ClearFullScale() {
				lock(SensorInfoSyncLock){
					m_fullScale = null;
					this.updated = true;
				}
			}
			public uint fullScale{
				get { return m_fullScale ?? 0; }
				set {
					if(m_fullScale != value) {
						lock(SensorInfoSyncLock){
							m_fullScale = value;
							this.updated = true;
						}
					}
				}
			}

			/// <summary>
			/// The percentages are signed, and Write encodes them with the SInt32 calls rather than
			/// UInt32.
			/// </summary>
			private int? m_yellowPercent = null;
			public bool HasYellowPercent {
				get { return m_yellowPercent != null; }
			}
			public void ClearYellowPercent() {
				lock(SensorInfoSyncLock){
					m_yellowPercent = null;
					this.updated = true;
				}
			}
			public int yellowPercent{
				get { return m_yellowPercent ?? 0; }
				set {
					if(m_yellowPercent != value) {
						lock(SensorInfoSyncLock){
							m_yellowPercent = value;
							this.updated = true;
						}
					}
				}
			}

			private int? m_redPercent = null;
			public bool HasRedPercent {
				get { return m_redPercent != null; }
			}
			public void ClearRedPercent() {
				lock(SensorInfoSyncLock){
					m_redPercent = null;
					this.updated = true;
				}
			}
			public int redPercent{
				get { return m_redPercent ?? 0; }
				set {
					if(m_redPercent != value) {
						lock(SensorInfoSyncLock){
							m_redPercent = value;
							this.updated = true;
						}
					}
				}
			}

			private uint? m_serialNumber = null;
			public bool HasSerialNumber {
				get { return m_serialNumber != null; }
			}
			public void ClearSerialNumber() {
				lock(SensorInfoSyncLock){
					m_serialNumber = null;
					this.updated = true;
				}
			}
			public uint serialNumber{
				get { return m_serialNumber ?? 0; }
				set {
					if(m_serialNumber != value) {
						lock(SensorInfoSyncLock){
							m_serialNumber = value;
							this.updated = true;
						}
					}
				}
			}
			/// <summary>
			/// Static and reentrant: one lock for every SensorInfo instance. The nested locks in
			/// SerializedSize and Write run on a thread that already holds it.
			/// </summary>
			private static readonly object SensorInfoSyncLock = new object();
			public override void WriteTo(global::System.IO.Stream output) {
				lock(SensorInfoSyncLock) {
					
					int size = SerializedSize();
					
					CodedOutputStream os = CodedOutputStream.newInstance(output, size);
					Write(os); // passes lock to Write.
					os.flush();
				}
			}
			public override void WriteDelimitedTo(System.IO.Stream output, int address)
			{
				lock(SensorInfoSyncLock) {
					// The prefix counts the address varint plus the body. For example, a 20-byte
					// body with address 5 (one varint byte) gives size 21, and the one-byte prefix
					// makes totalSize 22.
					int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
					int totalSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
					
					CodedOutputStream os = CodedOutputStream.newInstance(output, totalSize);
					os.writeInt32NoTag((int)size);
					os.writeUInt32NoTag(address);
					Write(os);
					os.flush();
				}
			}
			public override byte[] GetBytes() {
				lock(SensorInfoSyncLock) {
					byte[] ret;
					using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
						WriteTo(ms);
						// The stream is rewound so the copy starts at the first written byte.
						ms.Seek(0, System.IO.SeekOrigin.Begin);
						ret = new byte[ms.Length];
						ms.Read(ret, 0, (int)ms.Length);
					}
					return ret;
				}
			}
			
			public override byte[] GetBytesDelimited(int address){
				lock(SensorInfoSyncLock) {
					byte[] ret;
					using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
						WriteDelimitedTo(ms, address);
						ms.Seek(0, System.IO.SeekOrigin.Begin);
						ret = new byte[ms.Length];
						ms.Read(ret, 0, (int)ms.Length);
					}
					return ret;
				}
			}
			protected override void Write(CodedOutputStream output)
			{
				lock(SensorInfoSyncLock) {
					if(HasSensor){
						output.writeEnum(1, (int) sensor);
					}
					if (HasName) {
						output.writeString(2, name);
					}
					if (HasUnits) {
						output.writeEnum(3, (int) units);
					}
					if (HasDecimalPoint) {
						// The uint values are cast to int before they are passed on, because the
						// write and size calls here take an int.
						output.writeUInt32(4, (int) decimalPoint);
					}
					if (HasSerialNumber) {
						output.writeUInt32(5, (int) serialNumber);
					}
					if (HasFullScale) {
						output.writeUInt32(6, (int) fullScale);
					}
					if (HasYellowPercent) {
						output.writeSInt32(7, yellowPercent);
					}
					if (HasRedPercent) {
						output.writeSInt32(8, redPercent);
					}
					// Unknown fields collected during parsing are appended after all eight known
					// fields.
					WriteUnknownFields(output);
				}
			}
			
			protected override int SerializedSize()
			{
				int unknownFieldSize = UnknownFieldsSerializedSize;
				
				int size = memoizedSerializedSize;
				// Fast path: while nothing has changed, the cached body size is reused without
				// locking. The unknown-field size is added fresh each time because it is not
				// cached.
				if (size != -1 && !updated) {
					return size + unknownFieldSize;
				}
				lock(SensorInfoSyncLock) {
					size = 0;
					
					if(HasSensor){
						size += CodedOutputStream.computeEnumSize(1, (int) sensor);
					}
					if (HasName) {
						size += CodedOutputStream.computeStringSize(2, name);
					}
					if (HasUnits) {
						size += CodedOutputStream.computeEnumSize(3, (int) units);
					}
					if (HasDecimalPoint) {
						size += CodedOutputStream.computeUInt32Size(4, (int) decimalPoint);
					}
					if (HasSerialNumber) {
						size += CodedOutputStream.computeUInt32Size(5, (int) serialNumber);
					}
					if (HasFullScale) {
						size += CodedOutputStream.computeUInt32Size(6, (int) fullScale);
					}
					if (HasYellowPercent) {
						size += CodedOutputStream.computeSInt32Size(7, yellowPercent);
					}
					if (HasRedPercent) {
						size += CodedOutputStream.computeSInt32Size(8, redPercent);
					}
					// The cache is stored and updated is cleared together under the lock, so the
					// next call with no changes can take the fast path.
					memoizedSerializedSize = size;
					updated = false;
				}
				return size + unknownFieldSize;
			}
			
			public static SensorInfo ParseSensorInfo(byte[] bytes)
			{
				CodedInputStream input = CodedInputStream.newInstance(bytes);
				return ParseSensorInfo(input);
			}
			
			public static SensorInfo ParseSensorInfo(byte[] bytes, int offset, int length)
			{
				CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
				return ParseSensorInfo(input);
			}
			
			public static SensorInfo ParseSensorInfo(System.IO.Stream stream)
			{
				CodedInputStream input = CodedInputStream.newInstance(stream);
				return ParseSensorInfo(input);
			}
			
			private static SensorInfo ParseSensorInfo(CodedInputStream input)
			{
				SensorInfo ret = new SensorInfo();
				int tag;
				while ((tag = input.readTag()) != 0)  {
					switch ((int) tag)
					{
						default:
							{
								// Tags that match none of the cases go to ParseUnknownField. The
								// loop stops when readTag returns 0.
								ret.ParseUnknownField(tag, input);
								break;
							}
						// The tags are field number shifted left by three, with wire type 0 for
						// varints: field 1 gives 8, field 3 gives 24, and field 8 gives 64. Tag 18
						// is field 2 with wire type 2, a length-delimited string.
						case 8:
							{
								// The raw number is cast straight to SensorType, so a value
								// outside the listed members is kept as that number.
								ret.sensor = (SensorType) input.readEnum();
								break;
							}
						case 18:
							{
								ret.name = input.readString();
								break;
							}
						case 24:
							{
								ret.units = (Unit) input.readEnum();
								break;
							}
						case 32:
							{
								ret.decimalPoint = (uint) input.readUInt32();
								break;
							}
						case 40:
							{
								ret.serialNumber = (uint) input.readUInt32();
								break;
							}
						case 48:
							{
								ret.fullScale = (uint) input.readUInt32();
								break;
							}
						case 56:
							{
								ret.yellowPercent = input.readSInt32();
								break;
							}
						case 64:
							{
								ret.redPercent = input.readSInt32();
								break;
							}
					}
				}
				return ret;
			}

			/// <summary>
			/// Adapts the private parse loop to the generic MessageBuilder so that callers can
			/// parse without naming ParseSensorInfo.
			/// </summary>
			public sealed class SensorInfoBuilder : MessageBuilder<SensorInfo> {

				protected override SensorInfo Parse(CodedInputStream input)
				{
					return ParseSensorInfo(input);
				}
			}
		}
	}
}
