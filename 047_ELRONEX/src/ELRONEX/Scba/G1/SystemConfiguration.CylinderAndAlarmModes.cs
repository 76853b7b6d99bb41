/*
 * Decodes and encodes device configuration messages in a protobuf-style tag and varint format,
 * using the pb library's CodedInputStream and CodedOutputStream. SystemConfiguration's parser
 * reads tags one after another and stores one field per tag. For nested messages it passes a
 * builder whose Parse override calls that nested type's private parser. The nested message classes
 * keep each field in a nullable backing store, so Has* reports whether the field was set while the
 * getter falls back to a default, and any setter that changes a value marks the instance as
 * updated. Writing first calls SerializedSize to size the output, then Write emits the fields,
 * under a lock shared by every instance of the same type.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::VarintEncodingBase;
using scg = global::System.Collections.Generic;
namespace ELRONEX.Scba.G1 {

  #region Messages

  public partial class SystemConfiguration : pb::Message {
    /// <summary>
    /// Builds a configuration from a tag stream. Each tag is the field number shifted left three
    /// bits, ORed with the wire type. For example, 8 is field 1 as a varint and 18 is field 2 as a
    /// length-delimited nested message. For a scalar field that appears twice, the later value
    /// overwrites the earlier one.
    /// </summary>
    private static SystemConfiguration ParseSystemConfiguration(pb::CodedInputStream input) {
      SystemConfiguration s0 = new SystemConfiguration();
      // A tag of 0 ends the loop, so parsing stops at the end of the input or at a zero tag. Field
      // numbers with no case here, such as 10 (tags 80 or 82), go to the default branch instead of
      // being dropped by the switch.
      for (int t = input.readTag(); t != 0; t = input.readTag()) {
        switch(t) {
          // Varint fields come back from readUInt32 and readEnum and are cast to the field's uint
          // or enum type. An enum number with no named member still casts without error and keeps
          // its raw value.
          case 8: { s0.tagStoreDuration = (uint)input.readUInt32();break; }
          // For a length-delimited nested field, readMessage gets a fresh builder whose Parse
          // override calls CylinderDescription's private parser. A second occurrence of tag 18
          // replaces the stored object; it is not merged into it.
          case 18: { s0.cylinderDescription = input.readMessage(new CylinderDescription.CylinderDescriptionBuilder());break; }
          case 24: { s0.lowPressureSoundState = (OperationalState)input.readEnum();break; }
          case 32: { s0.lowPressureAlarm = (LowPressureAlarmThresholdType)input.readEnum();break; }
          case 40: { s0.mediumPressureSoundState = (OperationalState)input.readEnum();break; }
          case 48: { s0.mediumPressureAlarm = (MediumPressureAlarmThresholdType)input.readEnum();break; }
          case 58: { s0.thermalAlarmMode = input.readMessage(new ThermalAlarmMode.ThermalAlarmModeBuilder());break; }
          case 66: { s0.passAlarmMode = input.readMessage(new PassAlarmMode.PassAlarmModeBuilder());break; }
          case 72: { s0.pressureDropAlarmState = (OperationalState)input.readEnum();break; }
          case 98: { s0.backlightTiltBehavior = input.readMessage(new BacklightTiltBehavior.BacklightTiltBehaviorBuilder());break; }
          case 106: { s0.hudDisplayMode = input.readMessage(new HudDisplayMode.HudDisplayModeBuilder());break; }
          case 120: { s0.bluetoothState = (OperationalState)input.readEnum();break; }
          case 128: { s0.ikodaState = (OperationalState)input.readEnum();break; }
          case 136: { s0.pressureLightState = (OperationalState)input.readEnum();break; }
          case 144: { s0.trainingMode = (TrainingModeType)input.readEnum();break; }
          case 152: { s0.voiceAmplification = (VoiceAmplificationType)input.readEnum();break; }
          case 160: { s0.ikodaPreferredBaseStation = (uint)input.readUInt32();break; }
          case 168: { s0.overhaulAlarmState = (OperationalState)input.readEnum();break; }
          // Tag 178 is field 22 with wire type 2. This is the only case that appends instead of
          // assigning, so each occurrence adds one more UserDataState to m_userDataState in stream
          // order.
          case 178: { s0.AddUserDataStateItem(input.readMessage(new UserDataState.UserDataStateBuilder()));break; }
          case 184: { s0.tagPriority = (TagTypePriority)input.readEnum();break; }
          case 192: { s0.purposePriority = (TagPurposePriority)input.readEnum();break; }
          case 200: { s0.screenContent = (ScreenContent)input.readEnum();break; }
          case 208: { s0.parAlarmState = (OperationalState)input.readEnum();break; }
          case 216: { s0.pagerState = (OperationalState)input.readEnum();break; }
          case 224: { s0.approvalMode = (ApprovalSettingType)input.readEnum();break; }
          case 232: { s0.hudLightSensor = (OperationalState)input.readEnum();break; }
          case 242: { s0.hudHallControl = input.readMessage(new HudHallControl.HudHallControlBuilder());break; }
          case 248: { s0.mediumPressureSound = (MediumPressureSoundType)input.readEnum();break; }
          case 256: { s0.pressureTimeRemaining = (PressureTimeRemainingType)input.readEnum();break; }
          case 264: { s0.voiceAmpPreAlarmSound = (OperationalState)input.readEnum();break; }
          case 272: { s0.pressureLightAlarm = (PressureLightThresholdType)input.readEnum();break; }
          case 280: { s0.overhaulAlarmAck = (OperationalState)input.readEnum();break; }
          // Tags 290 and 298 (fields 36 and 37) are length-delimited strings, read with readString
          // instead of as nested messages.
          case 290: { s0.bluetoothName = input.readString();break; }
          case 298: { s0.bluetoothPin = input.readString();break; }
          case 306: { s0.timeZone = input.readMessage(new TimeZoneInfo.TimeZoneInfoBuilder());break; }
          case 312: { s0.hudAttention = (OperationalState)input.readEnum();break; }
          case 320: { s0.periodicLogInterval = (uint)input.readUInt32();break; }
          case 328: { s0.requiredModules = (ModulesPresent)input.readEnum();break; }
          case 338: { s0.hudMicLevel = input.readMessage(new HudMicLevel.HudMicLevelBuilder());break; }
          case 344: { s0.ticDefaultTurnOn = (TicTurnOnOptions)input.readEnum();break; }
          case 354: { s0.ticBacklightTiltDownBehavior = input.readMessage(new TicBacklightTiltDownBehavior.TicBacklightTiltDownBehaviorBuilder());break; }
          // The tilt-up field (field 45) is parsed with the same BacklightTiltBehavior builder as
          // field 12, while the tilt-down field (field 44) uses its own
          // TicBacklightTiltDownBehavior type.
          case 362: { s0.ticBacklightTiltUpBehavior = input.readMessage(new BacklightTiltBehavior.BacklightTiltBehaviorBuilder());break; }
          case 370: { s0.ticUserPalettes = input.readMessage(new TicUserPalettes.TicUserPalettesBuilder());break; }
          case 376: { s0.pressureOverAlarm = (OperationalState)input.readEnum();break; }
          case 384: { s0.bluetoothPairSave = (OperationalState)input.readEnum();break; }
          case 392: { s0.ticOverylay = (OperationalState)input.readEnum();break; }
          case 402: { s0.ticThermographyInfo = input.readMessage(new ThermographyInfoType.ThermographyInfoTypeBuilder());break; }
          case 408: { s0.audioFilter = (AudioFilterType)input.readEnum();break; }
          case 416: { s0.engineeringMode = (EngineeringModeType)input.readEnum();break; }
          case 424: { s0.beaconState = (OperationalState)input.readEnum();break; }
          // Tag 432 is field 54 as a varint, read with readSInt32, which in the protobuf scheme is
          // zigzag-decoded so that small negative powers encode in few bytes. This is the only
          // signed scalar in the switch.
          case 432: { s0.beaconPower = input.readSInt32();break; }
          case 442: { s0.beaconChannel = input.readMessage(new BeaconChannelList.BeaconChannelListBuilder());break; }
          case 448: { s0.beaconModulation = (uint)input.readUInt32();break; }
          case 456: { s0.beaconCca = (OperationalState)input.readEnum();break; }
          case 464: { s0.beaconPanId = (uint)input.readUInt32();break; }
          case 474: { s0.beaconAntenna = input.readMessage(new BeaconAntenna.BeaconAntennaBuilder());break; }
          case 482: { s0.radioTestMode = input.readMessage(new RadioTestMode.RadioTestModeBuilder());break; }
          case 490: { s0.beaconTestOptions = input.readMessage(new BeaconTestOptions.BeaconTestOptionsBuilder());break; }
          case 498: { s0.bluetoothTestOptions = input.readMessage(new BluetoothTestOptions.BluetoothTestOptionsBuilder());break; }
          case 506: { s0.motorTest = input.readMessage(new MotorTest.MotorTestBuilder());break; }
          // Any tag without a case, including a known field number that arrives with a different
          // wire type, is handed to ParseUnknownField. Whatever that keeps is written back out
          // later by WriteUnknownFields in the nested types.
          default: { s0.ParseUnknownField(t,input); break;}
        }
      }
      // The returned object holds only the fields that appeared in the stream; every other backing
      // field keeps its initial value.
      return s0;
    }

    /// <summary>
    /// Backing list for the repeated user-data entries. It is readonly, so the list object itself
    /// is never replaced; parsing only adds to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::ELRONEX.UserDataState> m_userDataState = new global::System.Collections.Generic.List<global::ELRONEX.UserDataState>();

    /// <summary>
    /// A value of -1 means no size has been calculated and cached yet.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public SystemConfiguration() { }
    /// <summary>
    /// A static lock object, so it is shared by every SystemConfiguration instance and not held per
    /// object.
    /// </summary>
    private static readonly object SystemConfigurationSyncLock = new object();

    #region Nested Types

    /// <summary>
    /// A two-field nested message with pressure units as field 1 and a uint value as field 2. It
    /// follows the same size-cache, write and parse pattern as the other nested messages below.
    /// </summary>
    public class CylinderDescription : pb::Message {
      /// <summary>
      /// Set by any setter that changes a value. It forces SerializedSize to recompute instead of
      /// returning memoizedSerializedSize.
      /// </summary>
      private bool updated;
      public const int UNITS_FIELD_NUMBER = 1;
      /// <summary>
      /// Null means units was never set; HasUnits reads this.
      /// </summary>
      private global::System.Nullable<global::ELRONEX.Scba.G1.SystemConfiguration.PressureUnitsType> m_units;
      public const int VALUE_FIELD_NUMBER = 2;
      private global::System.Nullable<uint> m_value;
      public bool HasUnits {
        get {
          return m_units != null;
        }
      }
      public global::ELRONEX.Scba.G1.SystemConfiguration.PressureUnitsType units {
        // When no value was set, the getter returns PRESSURE_UNITS_BAR, but HasUnits stays false.
        get { return m_units ?? global::ELRONEX.Scba.G1.SystemConfiguration.PressureUnitsType.PRESSURE_UNITS_BAR; }
        set {
          // The setter only takes the lock and marks the instance updated when the value differs.
          // Assigning BAR to a fresh instance still counts as different, because null is not equal
          // to BAR, so HasUnits becomes true.
          if (!global::System.Object.Equals(m_units, value)) lock(CylinderDescriptionSyncLock) {
            m_units = value;
            updated = true;
          }
        }
      }
      public bool HasValue {
        get {
          return m_value != null;
        }
      }
      public uint value {
        get { return m_value ?? 0; }
        set {
          if (!global::System.Object.Equals(m_value, value)) lock(CylinderDescriptionSyncLock) {
            m_value = value;
            updated = true;
          }
        }
      }

      /// <summary>
      /// SerializedSize runs first so CodedOutputStream.newInstance receives the exact byte count
      /// before Write emits the fields.
      /// </summary>
      public override void WriteTo(global::System.IO.Stream output) {
        lock(CylinderDescriptionSyncLock) {
          int _size = SerializedSize();
          pb::CodedOutputStream _output = pb::CodedOutputStream.newInstance(output, _size);
          Write(_output);
          _output.flush();
        }
      }

      /// <summary>
      /// Produces a frame laid out as a length prefix, then the address as a varint, then the
      /// fields. The prefix covers both the address and the fields.
      /// </summary>
      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock(CylinderDescriptionSyncLock) {
          // Example: if the fields take 4 bytes and the address varint takes 1, then _size is 5.
          int _size = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
          // Continuing the example, a prefix of 5 fits in one varint byte, so the buffer is 6
          // bytes.
          int totalBufferSize = _size + pb::CodedOutputStream.computeInt32SizeNoTag(_size);
          pb::CodedOutputStream _output = pb::CodedOutputStream.newInstance(output, totalBufferSize);
          // The order of these writes must match the frame layout: the size prefix comes first,
          // then the address, then the fields.
          _output.writeInt32NoTag(_size);
          _output.writeUInt32NoTag(address);
          Write(_output);
          _output.flush();
        }
      }

      /// <summary>
      /// Re-entering the same static lock inside WriteTo is allowed, because C# lock uses Monitor,
      /// which a thread can take more than once.
      /// </summary>
      public override byte[] GetBytes() {
        lock(CylinderDescriptionSyncLock) {
          byte[] result;
          using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
            WriteTo(ms);
            // The stream position is at the end after writing, so it is rewound before the
            // contents are copied into the result array.
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            result = new byte[ms.Length];
            ms.Read(result, 0, (int)ms.Length);
          }
          return result;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock(CylinderDescriptionSyncLock) {
          byte[] result;
          using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            result = new byte[ms.Length];
            ms.Read(result, 0, (int)ms.Length);
          }
          return result;
        }
      }

      /// <summary>
      /// Both fields are always written, even when they were never set, so an empty instance
      /// encodes BAR and 0 as explicit values.
      /// </summary>
      protected override void Write(pb::CodedOutputStream output) {
        lock(CylinderDescriptionSyncLock) {
          // Unknown fields kept during parsing are appended after the known fields.
          output.writeEnum(1,(int)units);
          output.writeUInt32(2,(int)value);
          base.WriteUnknownFields(output);
        }
      }

      /// <summary>
      /// The cached size covers only the known fields. The size of the unknown fields is read fresh
      /// and added on every call.
      /// </summary>
      protected override int SerializedSize() {
        int s_ = base.UnknownFieldsSerializedSize;
        int r_ = memoizedSerializedSize;
        // This fast path checks the cache and the updated flag before taking the lock.
        if (r_ != -1 && !updated) {
          return r_ + s_;
        }
        // When recomputing, the two fields are summed exactly as Write emits them, so the buffer
        // size and the bytes written stay in step.
        lock(CylinderDescriptionSyncLock) {
          r_ = 0;
          r_ += pb::CodedOutputStream.computeEnumSize(1, (int)units);
          r_ += pb::CodedOutputStream.computeUInt32Size(2, (int)value);
          memoizedSerializedSize = r_;
          // Clearing updated here means later calls return the cached value until a setter or
          // clear method changes a field again.
          updated = false;
        }
        return r_ + s_;
      }

      /// <summary>
      /// The public overloads wrap a byte array, a slice of one, or a Stream in a CodedInputStream
      /// and pass it to the private parser.
      /// </summary>
      public static global::ELRONEX.Scba.G1.SystemConfiguration.CylinderDescription ParseCylinderDescription(byte[] bytes) {
        return ParseCylinderDescription(pb::CodedInputStream.newInstance(bytes));
      }
      public static global::ELRONEX.Scba.G1.SystemConfiguration.CylinderDescription ParseCylinderDescription(byte[] bytes, int offset, int length) {
        return ParseCylinderDescription(pb::CodedInputStream.newInstance(bytes, offset, length));
      }
      public static global::ELRONEX.Scba.G1.SystemConfiguration.CylinderDescription ParseCylinderDescription(global::System.IO.Stream stream) {
        return ParseCylinderDescription(pb::CodedInputStream.newInstance(stream));
      }
      /// <summary>
      /// Same tag loop as the top-level parser: tag 8 is field 1 and tag 16 is field 2, both
      /// varints. A repeated tag overwrites the earlier value.
      /// </summary>
      private static global::ELRONEX.Scba.G1.SystemConfiguration.CylinderDescription ParseCylinderDescription(pb::CodedInputStream input) {
        global::ELRONEX.Scba.G1.SystemConfiguration.CylinderDescription s0 = new global::ELRONEX.Scba.G1.SystemConfiguration.CylinderDescription();
        for (int t = input.readTag(); t != 0; t = input.readTag()) {
          switch(t) {
            case 8: { s0.units = (global::ELRONEX.Scba.G1.SystemConfiguration.PressureUnitsType)input.readEnum();break; }
            case 16: { s0.value = (uint)input.readUInt32();break; }
            // Unknown tags are kept so that Write can emit them again.
            default: { s0.ParseUnknownField(t,input); break;}
          }
        }
        return s0;
      }

      private int memoizedSerializedSize = -1;

      public CylinderDescription() { }
      private static readonly object CylinderDescriptionSyncLock = new object();

      /// <summary>
      /// Gives readMessage in SystemConfiguration's parser a way to reach the private parser of
      /// this nested type.
      /// </summary>
      public sealed class CylinderDescriptionBuilder : pb::MessageBuilder<CylinderDescription> {
        protected override CylinderDescription Parse(pb::CodedInputStream input) {
          return global::ELRONEX.Scba.G1.SystemConfiguration.CylinderDescription.ParseCylinderDescription(input);
        }
        public CylinderDescriptionBuilder() { }
      }
    }

    /// <summary>
    /// Field 1 holds the on/off state and field 2 the alarm type. Unlike CylinderDescription, the
    /// type field is optional when written.
    /// </summary>
    public class ThermalAlarmMode : pb::Message {
      private bool updated;
      public const int OPERATIONALSTATE_FIELD_NUMBER = 1;
      private global::System.Nullable<global::ELRONEX.Scba.G1.SystemConfiguration.OperationalState> m_operationalState;
      public const int TYPE_FIELD_NUMBER = 2;
      private global::System.Nullable<global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmType> m_type;
      public bool HasOperationalState {
        get {
          return m_operationalState != null;
        }
      }
      public global::ELRONEX.Scba.G1.SystemConfiguration.OperationalState operationalState {
        // The state reads as DISABLED until it is set.
        get { return m_operationalState ?? global::ELRONEX.Scba.G1.SystemConfiguration.OperationalState.DISABLED; }
        set {
          if (!global::System.Object.Equals(m_operationalState, value)) lock(ThermalAlarmModeSyncLock) {
            m_operationalState = value;
            updated = true;
          }
        }
      }
      public bool HasType {
        get {
          return m_type != null;
        }
      }
      public global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmType type {
        // The type reads as THERMAL_ALARM_TYPE_PRIMARY until it is set.
        get { return m_type ?? global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmType.THERMAL_ALARM_TYPE_PRIMARY; }
        set {
          if (!global::System.Object.Equals(m_type, value)) lock(ThermalAlarmModeSyncLock) {
            m_type = value;
            updated = true;
          }
        }
      }
      /// <summary>
      /// Clears the type back to unset, so HasType is false and Write and SerializedSize both leave
      /// field 2 out. It marks the instance updated so the cached size is recomputed.
      /// </summary>
      public void ClearType() {
        lock(ThermalAlarmModeSyncLock) {
          m_type = null;
          updated = true;
        }
      }

      public override void WriteTo(global::System.IO.Stream output) {
        lock(ThermalAlarmModeSyncLock) {
          int _size = SerializedSize();
          pb::CodedOutputStream _output = pb::CodedOutputStream.newInstance(output, _size);
          Write(_output);
          _output.flush();
        }
      }

      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock(ThermalAlarmModeSyncLock) {
          int _size = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = _size + pb::CodedOutputStream.computeInt32SizeNoTag(_size);
          pb::CodedOutputStream _output = pb::CodedOutputStream.newInstance(output, totalBufferSize);
          _output.writeInt32NoTag(_size);
          _output.writeUInt32NoTag(address);
          Write(_output);
          _output.flush();
        }
      }

      public override byte[] GetBytes() {
        lock(ThermalAlarmModeSyncLock) {
          byte[] result;
          using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            result = new byte[ms.Length];
            ms.Read(result, 0, (int)ms.Length);
          }
          return result;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock(ThermalAlarmModeSyncLock) {
          byte[] result;
          using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            result = new byte[ms.Length];
            ms.Read(result, 0, (int)ms.Length);
          }
          return result;
        }
      }

      protected override void Write(pb::CodedOutputStream output) {
        lock(ThermalAlarmModeSyncLock) {
          output.writeEnum(1,(int)operationalState);
          // Field 2 is written only when type was set or parsed. operationalState is always
          // written, using its default when unset.
          if (HasType) {
            output.writeEnum(2,(int)type);
          }
          base.WriteUnknownFields(output);
        }
      }

      protected override int SerializedSize() {
        int s_ = base.UnknownFieldsSerializedSize;
        int r_ = memoizedSerializedSize;
        if (r_ != -1 && !updated) {
          return r_ + s_;
        }
        lock(ThermalAlarmModeSyncLock) {
          r_ = 0;
          r_ += pb::CodedOutputStream.computeEnumSize(1, (int)operationalState);
          // This condition mirrors the one in Write. If they differed, the buffer size would not
          // match the bytes written.
          if (HasType) {
            r_ += pb::CodedOutputStream.computeEnumSize(2, (int)type);
          }
          memoizedSerializedSize = r_;
          updated = false;
        }
        return r_ + s_;
      }

      public static global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmMode ParseThermalAlarmMode(byte[] bytes) {
        return ParseThermalAlarmMode(pb::CodedInputStream.newInstance(bytes));
      }
      public static global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmMode ParseThermalAlarmMode(byte[] bytes, int offset, int length) {
        return ParseThermalAlarmMode(pb::CodedInputStream.newInstance(bytes, offset, length));
      }
      public static global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmMode ParseThermalAlarmMode(global::System.IO.Stream stream) {
        return ParseThermalAlarmMode(pb::CodedInputStream.newInstance(stream));
      }
      private static global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmMode ParseThermalAlarmMode(pb::CodedInputStream input) {
        global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmMode s0 = new global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmMode();
        for (int t = input.readTag(); t != 0; t = input.readTag()) {
          switch(t) {
            case 8: { s0.operationalState = (global::ELRONEX.Scba.G1.SystemConfiguration.OperationalState)input.readEnum();break; }
            case 16: { s0.type = (global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmType)input.readEnum();break; }
            default: { s0.ParseUnknownField(t,input); break;}
          }
        }
        return s0;
      }

      private int memoizedSerializedSize = -1;

      public ThermalAlarmMode() { }
      private static readonly object ThermalAlarmModeSyncLock = new object();

      public sealed class ThermalAlarmModeBuilder : pb::MessageBuilder<ThermalAlarmMode> {
        protected override ThermalAlarmMode Parse(pb::CodedInputStream input) {
          return global::ELRONEX.Scba.G1.SystemConfiguration.ThermalAlarmMode.ParseThermalAlarmMode(input);
        }
        public ThermalAlarmModeBuilder() { }
      }
    }

    /// <summary>
    /// Field 1 holds the PASS alarm's on/off state and field 2 a uint duration. Both are always
    /// written, defaulting to DISABLED and 0.
    /// </summary>
    public class PassAlarmMode : pb::Message {
      private bool updated;
      public const int OPERATIONALSTATE_FIELD_NUMBER = 1;
      private global::System.Nullable<global::ELRONEX.Scba.G1.SystemConfiguration.OperationalState> m_operationalState;
      public const int DURATION_FIELD_NUMBER = 2;
      private global::System.Nullable<uint> m_duration;
      public bool HasOperationalState {
        get {
          return m_operationalState != null;
        }
      }
      public global::ELRONEX.Scba.G1.SystemConfiguration.OperationalState operationalState {
        get { return m_operationalState ?? global::ELRONEX.Scba.G1.SystemConfiguration.OperationalState.DISABLED; }
        set {
          if (!global::System.Object.Equals(m_operationalState, value)) lock(PassAlarmModeSyncLock) {
            m_operationalState = value;
            updated = true;
          }
        }
      }
      public bool HasDuration {
        get {
          return m_duration != null;
        }
      }
      /// <summary>
      /// Returns 0 when unset. HasDuration tells an explicit 0 apart from no value.
      /// </summary>
      public uint duration {
        get { return m_duration ?? 0; }
        set {
          if (!global::System.Object.Equals(m_duration, value)) lock(PassAlarmModeSyncLock) {
            m_duration = value;
            updated = true;
          }
        }
      }

      public override void WriteTo(global::System.IO.Stream output) {
        lock(PassAlarmModeSyncLock) {
          int _size = SerializedSize();
          pb::CodedOutputStream _output = pb::CodedOutputStream.newInstance(output, _size);
          Write(_output);
          _output.flush();
        }
      }

      public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
        lock(PassAlarmModeSyncLock) {
          int _size = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalBufferSize = _size + pb::CodedOutputStream.computeInt32SizeNoTag(_size);
          pb::CodedOutputStream _output = pb::CodedOutputStream.newInstance(output, totalBufferSize);
          _output.writeInt32NoTag(_size);
          _output.writeUInt32NoTag(address);
          Write(_output);
          _output.flush();
        }
      }

      public override byte[] GetBytes() {
        lock(PassAlarmModeSyncLock) {
          byte[] result;
          using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
            WriteTo(ms);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            result = new byte[ms.Length];
            ms.Read(result, 0, (int)ms.Length);
          }
          return result;
        }
      }

      public override byte[] GetBytesDelimited(int address) {
        lock(PassAlarmModeSyncLock) {
          byte[] result;
          using(global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, global::System.IO.SeekOrigin.Begin);
            result = new byte[ms.Length];
            ms.Read(result, 0, (int)ms.Length);
          }
          return result;
        }
      }

      /// <summary>
      /// Same order as in the other messages: known fields by field number, then any unknown fields
      /// that were kept.
      /// </summary>
      protected override void Write(pb::CodedOutputStream output) {
        lock(PassAlarmModeSyncLock) {
          output.writeEnum(1,(int)operationalState);
          output.writeUInt32(2,(int)duration);
          base.WriteUnknownFields(output);
        }
      }

      /// <summary>
      /// Same cache rule as CylinderDescription: the cached known-field size plus the current
      /// unknown-field size.
      /// </summary>
      protected override int SerializedSize() {
        int s_ = base.UnknownFieldsSerializedSize;
        int r_ = memoizedSerializedSize;
        if (r_ != -1 && !updated) {
          return r_ + s_;
        }
        lock(PassAlarmModeSyncLock) {
          r_ = 0;
          r_ += pb::CodedOutputStream.computeEnumSize(1, (int)operationalState);
          r_ += pb::CodedOutputStream.computeUInt32Size(2, (int)duration);
          memoizedSerializedSize = r_;
          updated = false;
        }
        return r_ + s_;
      }

      public static global::ELRONEX.Scba.G1.SystemConfiguration.PassAlarmMode ParsePassAlarmMode(byte[] bytes) {
        return ParsePassAlarmMode(pb::CodedInputStream.newInstance(bytes));
      }
      public static global::ELRONEX.Scba.G1.SystemConfiguration.PassAlarmMode ParsePassAlarmMode(byte[] bytes, int offset, int length) {
        return ParsePassAlarmMode(pb::CodedInputStream.newInstance(bytes, offset, length));
      }
      public static global::ELRONEX.Scba.G1.SystemConfiguration.PassAlarmMode ParsePassAlarmMode(global::System.IO.Stream stream) {
        return ParsePassAlarmMode(pb::CodedInputStream.newInstance(stream));
      }
      /// <summary>
      /// Tag 8 sets operationalState and tag 16 sets duration. Every other tag is passed to
      /// ParseUnknownField.
      /// </summary>
      private static global::ELRONEX.Scba.G1.SystemConfiguration.PassAlarmMode ParsePassAlarmMode(pb::CodedInputStream input) {
        global::ELRONEX.Scba.G1.SystemConfiguration.PassAlarmMode s0 = new global::ELRONEX.Scba.G1.SystemConfiguration.PassAlarmMode();
        for (int t = input.readTag(); t != 0; t = input.readTag()) {
          switch(t) {
            case 8: { s0.operationalState = (global::ELRONEX.Scba.G1.SystemConfiguration.OperationalState)input.readEnum();break; }
            case 16: { s0.duration = (uint)input.readUInt32();break; }
            default: { s0.ParseUnknownField(t,input); break;}
          }
        }
        return s0;
      }

      private int memoizedSerializedSize = -1;

      public PassAlarmMode() { }
      private static readonly object PassAlarmModeSyncLock = new object();

      public sealed class PassAlarmModeBuilder : pb::MessageBuilder<PassAlarmMode> {
        protected override PassAlarmMode Parse(pb::CodedInputStream input) {
          return global::ELRONEX.Scba.G1.SystemConfiguration.PassAlarmMode.ParsePassAlarmMode(input);
        }
        public PassAlarmModeBuilder() { }
      }
    }

    public partial class BacklightTiltBehavior : pb::Message {
      /// <summary>
      /// Marks that a setter has changed a value since the last size calculation.
      /// </summary>
      private bool updated;
      public const int BEHAVIOR_FIELD_NUMBER = 1;
      private global::System.Nullable<global::ELRONEX.Scba.G1.SystemConfiguration.BacklightTiltBehaviorType> m_behavior;
      public const int DURATION_FIELD_NUMBER = 2;
      private global::System.Nullable<uint> m_duration;
      public bool HasBehavior {
        get {
          return m_behavior != null;
        }
      }
      public global::ELRONEX.Scba.G1.SystemConfiguration.BacklightTiltBehaviorType behavior {
        // The behavior reads as BACKLIGHT_TILT_NEVER until it is set.
        get { return m_behavior ?? global::ELRONEX.Scba.G1.SystemConfiguration.BacklightTiltBehaviorType.BACKLIGHT_TILT_NEVER; }
        set {
          if (!global::System.Object.Equals(m_behavior, value)) lock(BacklightTiltBehaviorSyncLock) {
            m_behavior = value;
            updated = true;
          }
        }
      }
      public bool HasDuration {
        get {
          return m_duration != null;
        }
      }
      public uint duration {
        get { return m_duration ?? 0; }
        set {
          // As in the other setters, assigning the current value leaves the updated flag
          // unchanged, so a cached size stays valid.
          if (!global::System.Object.Equals(m_duration, value)) lock(BacklightTiltBehaviorSyncLock) {
            m_duration = value;
            updated = true;
          }
        }
      }
    }
    #endregion

  }
  #endregion

}

#endregion Designer generated code
