/*
 * Holds one datalog event as a set of optional fields and converts it to and from a tagged binary
 * form. Each field keeps a nullable backing value, so the Has properties can tell an unset field
 * from one set to its default. Setters and Clear methods change fields under one static lock and
 * raise the updated flag. SerializedSize caches the encoded length until that flag is raised
 * again. WriteTo, WriteDelimitedTo and both GetBytes methods size the output first and then call
 * Write, while the ParseDatalogEvent overloads fill a fresh instance through the same setters.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::VarintEncodingBase;
namespace ELRONEX {
  namespace Datalog {
    #region Messages
    /// <summary>
    /// Message with sixteen optional fields, written in ascending field-number order. The nested
    /// enums give the values held by the enum-typed fields, and each enum's zero member is what the
    /// matching getter returns while that field is unset.
    /// </summary>
    public class DatalogEvent : pb::Message {
      #region Enums
      /// <summary>
      /// Kind of event, stored in field 3. PURPOSE_POWER_UP is zero, so purpose also returns it
      /// when nothing was set; only HasPurpose tells the two cases apart.
      /// </summary>
      public enum Purpose : int {
        PURPOSE_POWER_UP = 0,
        PURPOSE_POWER_DOWN = 1,
        PURPOSE_DEBUG = 2,
        PURPOSE_SENSOR_ALARM_ON = 3,
        PURPOSE_SENSOR_ALARM_ACKNOWLEDGED = 4,
        PURPOSE_SENSOR_ALARM_OFF = 5,
        PURPOSE_EXTERNAL_ALARM_ON = 6,
        PURPOSE_EXTERNAL_ALARM_ACKNOWLEDGED = 7,
        PURPOSE_EXTERNAL_ALARM_OFF = 8,
        PURPOSE_BATTERY_LOW = 9,
        PURPOSE_BATTERY_SHUTDOWN = 10,
        PURPOSE_TIME_CHANGE = 11,
        PURPOSE_SENSOR_CALIBRATION_START = 12,
        PURPOSE_SENSOR_CALIBRATION_END = 13,
        PURPOSE_EQUIP_CHANGE = 14,
        PURPOSE_TAG_READ = 15,
        PURPOSE_BUMP_TEST = 16,
        PURPOSE_CONNECTION_MADE = 17,
        PURPOSE_CONNECTION_LOST = 18,
        PURPOSE_SENSOR_ERROR = 19,
        PURPOSE_OPERATIONAL_LIMIT = 20,
        PURPOSE_OPERATIONAL_CHECK = 21,
        PURPOSE_EQUIP_FAULT = 22,
        PURPOSE_EQUIP_RESET = 23,
        PURPOSE_EQUIP_DATA = 24,
        PURPOSE_SETTINGS_CHANGE = 25,
        PURPOSE_ALARM_RESET = 26,
        PURPOSE_EQUIP_ON = 27,
        PURPOSE_EQUIP_OFF = 28,
        PURPOSE_EQUIP_SOFTWARE_UPDATE = 29
      }

      /// <summary>
      /// Stored in field 7; EQUIP_UNKNOWN is zero and is the value the equipment getter reports
      /// while the field is unset.
      /// </summary>
      public enum Equipment : int {
        EQUIP_UNKNOWN = 0,
        EQUIP_HORN = 1,
        EQUIP_LED = 2,
        EQUIP_DISPLAY = 3,
        EQUIP_PUMP = 4,
        EQUIP_PNEUMATICS = 5,
        EQUIP_BATTERY = 6,
        EQUIP_SENSOR = 7,
        EQUIP_RFID = 8,
        EQUIP_NETWORK = 9,
        EQUIP_DEVICE = 10,
        EQUIP_TIC = 11
      }

      /// <summary>
      /// Stored in field 9; CAL_TYPE_NONE is zero and is what calibrationType returns while unset.
      /// </summary>
      public enum CalibrationType : int {
        CAL_TYPE_NONE = 0,
        CAL_TYPE_ZERO = 1,
        CAL_TYPE_SPAN = 2,
        CAL_TYPE_FAS = 3,
        CAL_TYPE_ICAL = 4,
        CAL_TYPE_UCAL = 5,
        CAL_TYPE_FGFD = 6
      }

      /// <summary>
      /// Stored in field 10; BATTERYTYPE_UNKNOWN is the unset default.
      /// </summary>
      public enum BatteryType : int {
        BATTERYTYPE_UNKNOWN = 0,
        BATTERYTYPE_NICAD = 1,
        BATTERYTYPE_LIION = 2,
        BATTERYTYPE_NIMH = 3,
        BATTERYTYPE_ALKALINE = 4
      }

      /// <summary>
      /// Stored in field 11; an unset procedureResult reads as PRESULT_INCONCLUSIVE, which is also
      /// the zero member.
      /// </summary>
      public enum ProcedureResult : int {
        PRESULT_INCONCLUSIVE = 0,
        PRESULT_PASS = 1,
        PRESULT_FAIL = 2
      }

      /// <summary>
      /// Stored in field 12; ALARMTYPE_NONE is the unset default.
      /// </summary>
      public enum AlarmType : int {
        ALARMTYPE_NONE = 0,
        ALARMTYPE_ACCOUNTABILITY = 1,
        ALARMTYPE_EVACUATION = 2,
        ALARMTYPE_TIME_WEIGHTED_AVERAGE = 3,
        ALARMTYPE_SHORT_TERM_EXPOSURE_LIMIT = 4,
        ALARMTYPE_EXPOSURE = 5,
        ALARMTYPE_DEFICIENCY = 6,
        ALARMTYPE_RAPID_CHANGE = 7,
        ALARMTYPE_MANUAL_ACTIVATION = 8,
        ALARMTYPE_END = 9
      }

      /// <summary>
      /// Stored in field 13; CONNECTION_NONE is the unset default.
      /// </summary>
      public enum CommunicationType : int {
        CONNECTION_NONE = 0,
        CONNECTION_IRDA = 1,
        CONNECTION_BLUETOOTH_CLASSIC = 2,
        CONNECTION_ETHERNET = 3,
        CONNECTION_RS485 = 4,
        CONNECTION_RS232 = 5,
        CONNECTION_CANBUS = 6,
        CONNECTION_BLUETOOTH_LOW_ENERGY = 7,
        CONNECTION_WIRELESS_HART = 8,
        CONNECTION_PROFIBUS = 9
      }

      /// <summary>
      /// Stored in field 14; SENSOR_ERROR_NONE is the unset default.
      /// </summary>
      public enum SensorError : int {
        SENSOR_ERROR_NONE = 0,
        SENSOR_ERROR_UNDERRANGE = 1,
        SENSOR_ERROR_OVERRANGE = 2,
        SENSOR_ERROR_END_OF_LIFE = 3
      }

      /// <summary>
      /// Stored in field 15; EQUIPMENT_DATA_TYPE_NONE is the unset default.
      /// </summary>
      public enum EquipmentDataType : int {
        EQUIPMENT_DATA_TYPE_NONE = 0,
        EQUIPMENT_DATA_TYPE_BREATING_TIME = 1,
        EQUIPMENT_DATA_TYPE_TIME_IN_ALARM = 2,
        EQUIPMENT_DATA_TYPE_BATTERY_VOLTAGE = 3
      }

      /// <summary>
      /// Stored in field 16; ALARM_PRIORITY_NONE is the unset default.
      /// </summary>
      public enum AlarmPriority : int {
        ALARM_PRIORITY_NONE = 0,
        ALARM_PRIORITY_CAUTION = 1,
        ALARM_PRIORITY_WARNING = 2,
        ALARM_PRIORITY_ALARM = 3,
        ALARM_PRIORITY_END = 4
      }

      #endregion
      /// <summary>
      /// Dirty flag shared with SerializedSize. Any setter or Clear that changes a field sets it,
      /// and a full size recount resets it. While it is false and a size is cached, SerializedSize
      /// skips the recount.
      /// </summary>
      private bool updated = false;
      /// <summary>
      /// Every backing field starts null, so each Has property is false and Write emits none of the
      /// sixteen fields.
      /// </summary>
      public DatalogEvent() { }
      /// <summary>
      /// One lock object for the whole type rather than one per instance, so all DatalogEvent
      /// instances contend on it. Monitor locks are reentrant, which lets GetBytes call WriteTo,
      /// and WriteTo call SerializedSize and Write, while the lock is already held.
      /// </summary>
      private static readonly object DatalogEventSyncLock = new object();
      /// <summary>
      /// Lets generic code that only knows MessageBuilder&lt;DatalogEvent&gt; produce instances,
      /// the same way UtcTimeUnixBuilder is passed to readMessage in the parser below. Parse only
      /// forwards to the private stream parser.
      /// </summary>
      public sealed class DatalogEventBuilder : pb::MessageBuilder<DatalogEvent> {
        protected override DatalogEvent Parse(pb::CodedInputStream input) {
          return ParseDatalogEvent(input);
        }
      }
      
      /// <summary>
      /// Each field number matches the number passed to Write and the tag matched in
      /// ParseDatalogEvent. A tag is the field number times eight plus the wire type, so field 1, a
      /// nested message with wire type 2, arrives as tag 10.
      /// </summary>
      public const int UTCTIME_FIELD_NUMBER = 1;
      /// <summary>
      /// This field has no Clear method; assigning null is what makes HasUtcTime false again.
      /// </summary>
      private UtcTimeUnix m_utcTime;
      public bool HasUtcTime {
        get { return m_utcTime != null; }
      }
      public UtcTimeUnix utcTime {
        get { return m_utcTime; }
        set {
          // Only a real change takes the lock and marks the message dirty, so assigning the value
          // already held keeps the cached size valid.
          if (m_utcTime != value) {
            lock (DatalogEventSyncLock) {
              m_utcTime = value;
              updated = true;
            }
          }
        }
      }
      
      public const int SESSIONID_FIELD_NUMBER = 2;
      /// <summary>
      /// Null means absent. The getter maps null to 0, so sessionID alone cannot tell an unset
      /// field from an explicit zero; HasSessionID can.
      /// </summary>
      private uint? m_sessionID;
      public bool HasSessionID {
        get { return m_sessionID != null; }
      }
      public void ClearSessionID() {
        lock (DatalogEventSyncLock) { 
          m_sessionID = null;
          updated = true;
        }
      }
      public uint sessionID {
        get { return m_sessionID ?? 0; }
        set {
          // The comparison uses the nullable form, so assigning 0 to an unset field counts as a
          // change. m_sessionID becomes 0, HasSessionID turns true, and Write then emits field 2
          // with the value zero.
          if ((uint?)value != m_sessionID) {
            lock (DatalogEventSyncLock) {
              m_sessionID = value;
              updated = true;
            }
          }
        }
      }
      
      public const int PURPOSE_FIELD_NUMBER = 3;
      private Purpose? m_purpose;
      public bool HasPurpose {
        get { return m_purpose != null; }
      }
      public Purpose purpose {
        // An unset purpose reads as PURPOSE_POWER_UP, the zero member, rather than null.
        get { return m_purpose ?? global::ELRONEX.Datalog.DatalogEvent.Purpose.PURPOSE_POWER_UP; }
        set {
          if ((Purpose?)value != m_purpose) {
            lock (DatalogEventSyncLock) {
              m_purpose = value;
              updated = true;
            }
          }
        }
      }
      public void ClearPurpose() {
        lock (DatalogEventSyncLock) { 
          m_purpose = null;
          updated = true;
        }
      }
      
      public const int VALUE_FIELD_NUMBER = 4;
      /// <summary>
      /// Written with writeSInt32 and read back with readSInt32, unlike sessionID and sensorSerial,
      /// which use the unsigned pair.
      /// </summary>
      private int? m_value;
      public bool HasValue {
        get { return m_value != null; }
      }
      public void ClearValue() {
        lock (DatalogEventSyncLock) { 
          m_value = null;
          updated = true;
        }
      }
      public int value {
        get { return m_value ?? 0; }
        set {
          if ((int?)value != m_value) {
            lock (DatalogEventSyncLock) {
              m_value = value;
              updated = true;
            }
          }
        }
      }
      
      public const int DECIMALPLACES_FIELD_NUMBER = 5;
      private int? m_decimalPlaces;
      public bool HasDecimalPlaces {
        get { return m_decimalPlaces != null; }
      }
      public void ClearDecimalPlaces() {
        lock (DatalogEventSyncLock) { 
          m_decimalPlaces = null;
          updated = true;
        }
      }
      /// <summary>
      /// Follows the same nullable-change rule as value: setting 0 on an unset field marks it
      /// present, and it is then written as field 5.
      /// </summary>
      public int decimalPlaces {
        get { return m_decimalPlaces ?? 0; }
        set {
          if ((int?)value != m_decimalPlaces) {
            lock (DatalogEventSyncLock) {
              m_decimalPlaces = value;
              updated = true;
            }
          }
        }
      }
      
      public const int DEBUGINFO_FIELD_NUMBER = 6;
      private string m_debugInfo;
      public bool HasDebugInfo {
        // Unlike every other Has property, this one also treats an empty string as absent.
        // Assigning "" stores it, but Write and SerializedSize skip field 6, and the getter
        // returns empty for both null and "".
        get { return !string.IsNullOrEmpty(m_debugInfo); }
      }
      public string debugInfo {
        get { return m_debugInfo ?? string.Empty; }
        set {
          if (m_debugInfo != value) {
            lock (DatalogEventSyncLock) {
              m_debugInfo = value;
              updated = true;
            }
          }
        }
      }
      
      public const int EQUIPMENT_FIELD_NUMBER = 7;
      private Equipment? m_equipment;
      public bool HasEquipment {
        get { return m_equipment != null; }
      }
      /// <summary>
      /// An unset field reads as EQUIP_UNKNOWN; the setter compares the nullable form, so storing
      /// EQUIP_UNKNOWN explicitly still makes HasEquipment true.
      /// </summary>
      public Equipment equipment {
        get { return m_equipment ?? global::ELRONEX.Datalog.DatalogEvent.Equipment.EQUIP_UNKNOWN; }
        set {
          if ((Equipment?)value != m_equipment) {
            lock (DatalogEventSyncLock) {
              m_equipment = value;
              updated = true;
            }
          }
        }
      }
      public void ClearEquipment() {
        lock (DatalogEventSyncLock) { 
          m_equipment = null;
          updated = true;
        }
      }
      
      public const int SENSORSERIAL_FIELD_NUMBER = 8;
      private uint? m_sensorSerial;
      public bool HasSensorSerial {
        get { return m_sensorSerial != null; }
      }
      public void ClearSensorSerial() {
        lock (DatalogEventSyncLock) { 
          m_sensorSerial = null;
          updated = true;
        }
      }
      /// <summary>
      /// Same pattern as sessionID: 0 is returned when unset, and HasSensorSerial decides whether
      /// field 8 is written.
      /// </summary>
      public uint sensorSerial {
        get { return m_sensorSerial ?? 0; }
        set {
          if ((uint?)value != m_sensorSerial) {
            lock (DatalogEventSyncLock) {
              m_sensorSerial = value;
              updated = true;
            }
          }
        }
      }
      
      public const int CALIBRATIONTYPE_FIELD_NUMBER = 9;
      private CalibrationType? m_calibrationType;
      public bool HasCalibrationType {
        get { return m_calibrationType != null; }
      }
      public CalibrationType calibrationType {
        get { return m_calibrationType ?? global::ELRONEX.Datalog.DatalogEvent.CalibrationType.CAL_TYPE_NONE; }
        set {
          if ((CalibrationType?)value != m_calibrationType) {
            lock (DatalogEventSyncLock) {
              m_calibrationType = value;
              updated = true;
            }
          }
        }
      }
      public void ClearCalibrationType() {
        lock (DatalogEventSyncLock) { 
          m_calibrationType = null;
          updated = true;
        }
      }
      
      public const int BATTERYTYPE_FIELD_NUMBER = 10;
      private BatteryType? m_batteryType;
      public bool HasBatteryType {
        get { return m_batteryType != null; }
      }
      public BatteryType batteryType {
        get { return m_batteryType ?? global::ELRONEX.Datalog.DatalogEvent.BatteryType.BATTERYTYPE_UNKNOWN; }
        set {
          if ((BatteryType?)value != m_batteryType) {
            lock (DatalogEventSyncLock) {
              m_batteryType = value;
              updated = true;
            }
          }
        }
      }
      public void ClearBatteryType() {
        lock (DatalogEventSyncLock) { 
          m_batteryType = null;
          updated = true;
        }
      }
      
      public const int PROCEDURERESULT_FIELD_NUMBER = 11;
      private ProcedureResult? m_procedureResult;
      public bool HasProcedureResult {
        get { return m_procedureResult != null; }
      }
      /// <summary>
      /// Reading PRESULT_INCONCLUSIVE does not show whether a result was ever recorded; check
      /// HasProcedureResult for that.
      /// </summary>
      public ProcedureResult procedureResult {
        get { return m_procedureResult ?? global::ELRONEX.Datalog.DatalogEvent.ProcedureResult.PRESULT_INCONCLUSIVE; }
        set {
          if ((ProcedureResult?)value != m_procedureResult) {
            lock (DatalogEventSyncLock) {
              m_procedureResult = value;
              updated = true;
            }
          }
        }
      }
      public void ClearProcedureResult() {
        lock (DatalogEventSyncLock) { 
          m_procedureResult = null;
          updated = true;
        }
      }
      
      public const int ALARMTYPE_FIELD_NUMBER = 12;
      private AlarmType? m_alarmType;
      public bool HasAlarmType {
        get { return m_alarmType != null; }
      }
      public AlarmType alarmType {
        get { return m_alarmType ?? global::ELRONEX.Datalog.DatalogEvent.AlarmType.ALARMTYPE_NONE; }
        set {
          if ((AlarmType?)value != m_alarmType) {
            lock (DatalogEventSyncLock) {
              m_alarmType = value;
              updated = true;
            }
          }
        }
      }
      public void ClearAlarmType() {
        lock (DatalogEventSyncLock) { 
          m_alarmType = null;
          updated = true;
        }
      }
      
      public const int COMMUNICATIONTYPE_FIELD_NUMBER = 13;
      private CommunicationType? m_communicationType;
      public bool HasCommunicationType {
        get { return m_communicationType != null; }
      }
      public CommunicationType communicationType {
        get { return m_communicationType ?? global::ELRONEX.Datalog.DatalogEvent.CommunicationType.CONNECTION_NONE; }
        set {
          if ((CommunicationType?)value != m_communicationType) {
            lock (DatalogEventSyncLock) {
              m_communicationType = value;
              updated = true;
            }
          }
        }
      }
      public void ClearCommunicationType() {
        lock (DatalogEventSyncLock) { 
          m_communicationType = null;
          updated = true;
        }
      }
      
      public const int SENSORERROR_FIELD_NUMBER = 14;
      private SensorError? m_sensorError;
      public bool HasSensorError {
        get { return m_sensorError != null; }
      }
      public SensorError sensorError {
        get { return m_sensorError ?? global::ELRONEX.Datalog.DatalogEvent.SensorError.SENSOR_ERROR_NONE; }
        set {
          if ((SensorError?)value != m_sensorError) {
            lock (DatalogEventSyncLock) {
              m_sensorError = value;
              updated = true;
            }
          }
        }
      }
      public void ClearSensorError() {
        lock (DatalogEventSyncLock) { 
          m_sensorError = null;
          updated = true;
        }
      }
      
      public const int EQUIPMENTDATATYPE_FIELD_NUMBER = 15;
      private EquipmentDataType? m_equipmentDataType;
      public bool HasEquipmentDataType {
        get { return m_equipmentDataType != null; }
      }
      public EquipmentDataType equipmentDataType {
        get { return m_equipmentDataType ?? global::ELRONEX.Datalog.DatalogEvent.EquipmentDataType.EQUIPMENT_DATA_TYPE_NONE; }
        set {
          if ((EquipmentDataType?)value != m_equipmentDataType) {
            lock (DatalogEventSyncLock) {
              m_equipmentDataType = value;
              updated = true;
            }
          }
        }
      }
      public void ClearEquipmentDataType() {
        lock (DatalogEventSyncLock) { 
          m_equipmentDataType = null;
          updated = true;
        }
      }
      
      public const int ALARMPRIORITY_FIELD_NUMBER = 16;
      private AlarmPriority? m_alarmPriority;
      public bool HasAlarmPriority {
        get { return m_alarmPriority != null; }
      }
      public AlarmPriority alarmPriority {
        get { return m_alarmPriority ?? global::ELRONEX.Datalog.DatalogEvent.AlarmPriority.ALARM_PRIORITY_NONE; }
        set {
          if ((AlarmPriority?)value != m_alarmPriority) {
            lock (DatalogEventSyncLock) {
              m_alarmPriority = value;
              updated = true;
            }
          }
        }
      }
      public void ClearAlarmPriority() {
        lock (DatalogEventSyncLock) { 
          m_alarmPriority = null;
          updated = true;
        }
      }
      
      /// <summary>
      /// Sizes the coded stream from SerializedSize before writing. Both steps run under the shared
      /// lock, so no setter on any instance can change a field between sizing and writing.
      /// </summary>
      public override void WriteTo(global::System.IO.Stream output) {
        lock (DatalogEventSyncLock) {
          pb::CodedOutputStream _output = pb::CodedOutputStream.newInstance(output, SerializedSize());
          Write(_output);
          _output.flush();
        }
      }
      
      /// <summary>
      /// Frames the message as a length prefix, then the address, then the fields. The prefix
      /// counts the address and the fields but not itself. For example, a 20-byte body with address
      /// 5 gives mssgSize 21 (5 takes one varint byte) and bufferSize 22 (21 takes one more byte).
      /// </summary>
      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock (DatalogEventSyncLock) {
          int mssgSize = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
          int bufferSize = mssgSize;
          bufferSize += pb::CodedOutputStream.computeInt32SizeNoTag(mssgSize);
          pb::CodedOutputStream _output = pb::CodedOutputStream.newInstance(output, bufferSize);
          _output.writeInt32NoTag(mssgSize);
          _output.writeUInt32NoTag(address);
          Write(_output);
          _output.flush();
        }
      }
      
      /// <summary>
      /// Renders WriteTo into a MemoryStream, rewinds it to the start and copies the whole stream
      /// into an array of exactly its length. The lock taken here is entered again by WriteTo.
      /// </summary>
      public override byte[] GetBytes() {
        lock (DatalogEventSyncLock) {
          byte[] result;
          using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
            WriteTo(stream);
            stream.Seek(0, global::System.IO.SeekOrigin.Begin);
            result = new byte[stream.Length];
            stream.Read(result, 0, (int)stream.Length);
          }
          return result;
        }
      }
      
      /// <summary>
      /// Same copy as GetBytes, but the array starts with the length prefix and address laid out by
      /// WriteDelimitedTo.
      /// </summary>
      public override byte[] GetBytesDelimited(int address) {
        lock (DatalogEventSyncLock) {
          byte[] result;
          using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
            WriteDelimitedTo(stream, address);
            stream.Seek(0, global::System.IO.SeekOrigin.Begin);
            result = new byte[stream.Length];
            stream.Read(result, 0, (int)stream.Length);
          }
          return result;
        }
      }
      
      /// <summary>
      /// Emits the present fields in ascending field number, each guarded by its Has property, so
      /// unset fields take no bytes. The field list and encoders must stay in step with
      /// SerializedSize, because WriteTo sizes the coded stream from it.
      /// </summary>
      protected override void Write(pb::CodedOutputStream output) {
        lock (DatalogEventSyncLock) {
          if (HasUtcTime) {
            output.writeMessage(1, utcTime);
          }
          if (HasSessionID) {
            output.writeUInt32(2, (int)sessionID);
          }
          if (HasPurpose) {
            output.writeEnum(3, (int)purpose);
          }
          if (HasValue) {
            output.writeSInt32(4, value);
          }
          if (HasDecimalPlaces) {
            output.writeSInt32(5, decimalPlaces);
          }
          if (HasDebugInfo) {
            output.writeString(6, debugInfo);
          }
          if (HasEquipment) {
            output.writeEnum(7, (int)equipment);
          }
          if (HasSensorSerial) {
            output.writeUInt32(8, (int)sensorSerial);
          }
          if (HasCalibrationType) {
            output.writeEnum(9, (int)calibrationType);
          }
          if (HasBatteryType) {
            output.writeEnum(10, (int)batteryType);
          }
          if (HasProcedureResult) {
            output.writeEnum(11, (int)procedureResult);
          }
          if (HasAlarmType) {
            output.writeEnum(12, (int)alarmType);
          }
          if (HasCommunicationType) {
            output.writeEnum(13, (int)communicationType);
          }
          if (HasSensorError) {
            output.writeEnum(14, (int)sensorError);
          }
          if (HasEquipmentDataType) {
            output.writeEnum(15, (int)equipmentDataType);
          }
          if (HasAlarmPriority) {
            output.writeEnum(16, (int)alarmPriority);
          }
          // Unknown fields, which the parser hands to ParseUnknownField, are appended after all
          // known fields.
          WriteUnknownFields(output);
        }
      }
      
      /// <summary>
      /// -1 means no size has been computed yet; any real count is zero or more.
      /// </summary>
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize() {
        // The size of the unknown fields is read on every call and added outside the cache, so
        // memoizedSerializedSize covers only the sixteen known fields.
        int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
        int curSerializedSize = memoizedSerializedSize;
        // Reuses the cached count only when one exists and no setter or Clear has run since. Two
        // calls with no change in between recount once; the second returns here.
        if (curSerializedSize != -1 && updated == false) { return curSerializedSize + unknownFieldsSerializedSize; }

        lock (DatalogEventSyncLock) {
          // Full recount, using the same Has checks, field numbers and encoders as Write.
          curSerializedSize = 0;
          if (HasUtcTime) {
            curSerializedSize += pb::CodedOutputStream.computeMessageSize(1, utcTime);
          }
          if (HasSessionID) {
            curSerializedSize += pb::CodedOutputStream.computeUInt32Size(2, (int)sessionID);
          }
          if (HasPurpose) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(3, (int)purpose);
          }
          if (HasValue) {
            curSerializedSize += pb::CodedOutputStream.computeSInt32Size(4, value);
          }
          if (HasDecimalPlaces) {
            curSerializedSize += pb::CodedOutputStream.computeSInt32Size(5, decimalPlaces);
          }
          if (HasDebugInfo) {
            curSerializedSize += pb::CodedOutputStream.computeStringSize(6, debugInfo);
          }
          if (HasEquipment) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(7, (int)equipment);
          }
          if (HasSensorSerial) {
            curSerializedSize += pb::CodedOutputStream.computeUInt32Size(8, (int)sensorSerial);
          }
          if (HasCalibrationType) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(9, (int)calibrationType);
          }
          if (HasBatteryType) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(10, (int)batteryType);
          }
          if (HasProcedureResult) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(11, (int)procedureResult);
          }
          if (HasAlarmType) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(12, (int)alarmType);
          }
          if (HasCommunicationType) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(13, (int)communicationType);
          }
          if (HasSensorError) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(14, (int)sensorError);
          }
          if (HasEquipmentDataType) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(15, (int)equipmentDataType);
          }
          if (HasAlarmPriority) {
            curSerializedSize += pb::CodedOutputStream.computeEnumSize(16, (int)alarmPriority);
          }

          // Storing the count and resetting updated together inside the lock keeps them paired for
          // the next fast-path check.
          memoizedSerializedSize = curSerializedSize;
          updated = false;
        }

        return curSerializedSize + unknownFieldsSerializedSize;
      }
      
      /// <summary>
      /// Wraps the whole array in a coded input stream; all the public overloads share the one tag
      /// loop below.
      /// </summary>
      public static DatalogEvent ParseDatalogEvent(byte[] bytes) {
        return ParseDatalogEvent(pb::CodedInputStream.newInstance(bytes));
      }
      
      /// <summary>
      /// Reads only the length bytes that start at offset in bytes.
      /// </summary>
      public static DatalogEvent ParseDatalogEvent(byte[] bytes, int offset, int length) {
        return ParseDatalogEvent(pb::CodedInputStream.newInstance(bytes, offset, length));
      }
      
      /// <summary>
      /// Reads from the stream through the same tag loop.
      /// </summary>
      public static DatalogEvent ParseDatalogEvent(global::System.IO.Stream stream) {
        return ParseDatalogEvent(pb::CodedInputStream.newInstance(stream));
      }
      
      /// <summary>
      /// Starts from an empty message and applies each field through its public setter, so every
      /// parsed field becomes present and updated is set, which forces the first SerializedSize to
      /// recount. The loop ends when readTag yields 0. A field that appears twice keeps the last
      /// value read.
      /// </summary>
      private static DatalogEvent ParseDatalogEvent(pb::CodedInputStream input) {
        DatalogEvent newMessage = new DatalogEvent();
        for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
          switch (tag) {
            // Tag 10 is field 1 with wire type 2, a length-delimited nested UtcTimeUnix read
            // through its own builder.
            case 10: {
              newMessage.utcTime = (UtcTimeUnix) input.readMessage<UtcTimeUnix>((pb::MessageBuilder<UtcTimeUnix>) new UtcTimeUnix.UtcTimeUnixBuilder());
              break;
            }
            // Tag 16 is field 2 times eight with wire type 0, a varint.
            case 16: {
              newMessage.sessionID = (uint) input.readUInt32();
              break;
            }
            case 24: {
              // Enum casts do not check range: a number with no Purpose member, such as 40, is
              // stored as is and written back unchanged.
              newMessage.purpose = (Purpose) input.readEnum();
              break;
            }
            case 32: {
              newMessage.value = input.readSInt32();
              break;
            }
            case 40: {
              newMessage.decimalPlaces = input.readSInt32();
              break;
            }
            // Tag 50 is field 6 times eight plus wire type 2, a length-delimited string. An empty
            // string read here is stored, but HasDebugInfo stays false.
            case 50: {
              newMessage.debugInfo = input.readString();
              break;
            }
            case 56: {
              newMessage.equipment = (Equipment) input.readEnum();
              break;
            }
            case 64: {
              newMessage.sensorSerial = (uint) input.readUInt32();
              break;
            }
            case 72: {
              newMessage.calibrationType = (CalibrationType) input.readEnum();
              break;
            }
            case 80: {
              newMessage.batteryType = (BatteryType) input.readEnum();
              break;
            }
            case 88: {
              newMessage.procedureResult = (ProcedureResult) input.readEnum();
              break;
            }
            case 96: {
              newMessage.alarmType = (AlarmType) input.readEnum();
              break;
            }
            case 104: {
              newMessage.communicationType = (CommunicationType) input.readEnum();
              break;
            }
            case 112: {
              newMessage.sensorError = (SensorError) input.readEnum();
              break;
            }
            case 120: {
              newMessage.equipmentDataType = (EquipmentDataType) input.readEnum();
              break;
            }
            // Tag 128 is field 16 times eight with wire type 0. It is the only tag here that needs
            // two varint bytes on the wire.
            case 128: {
              newMessage.alarmPriority = (AlarmPriority) input.readEnum();
              break;
            }
            // Any other tag goes to ParseUnknownField from the base Message. That includes a known
            // field number with an unexpected wire type, for example 18 (field 2 with wire type
            // 2).
            default: {
              newMessage.ParseUnknownField(tag, input);
              break;
            }
          }
        }
        // The returned message has updated still set from the setters, so its cached size is built
        // on first use.
        return newMessage;
      }
    }

    #endregion


  }
}

#endregion Designer generated code
