/*
 * Models a device system configuration as a protobuf-style message, with nested enums for each
 * setting, three small nested messages (cylinder description, thermal alarm mode, PASS alarm mode)
 * and a top-level parser. Each nested message keeps its fields as nullables behind setters that
 * flag a change, caches its computed size until a change, and serializes with CodedOutputStream
 * either bare or framed by a length prefix and an address. Parsing reads tags until the input ends
 * and dispatches on the tag value, which is the field number times eight plus the wire type. For
 * example, tag 18 is field 2 with wire type 2, an embedded message; tag 24 is field 3 with wire
 * type 0, a varint. Embedded messages are read through each type's nested builder, and
 * unrecognised tags go to ParseUnknownField. Every serialize and size step runs under a static
 * lock per type.
 */
using System;
using System.IO;
using System.Collections.Generic;
using VarintEncodingBase;
namespace ELRONEX.Scba.G1 {
#region Messages
  public partial class SystemConfiguration : Message {
    /// <summary>
    /// Every property starts at its CLR default; ParseSystemConfiguration is the path in this code
    /// that fills an instance from the wire.
    /// </summary>
    public SystemConfiguration() { }
    
    #region nested types
    #region Enums
    /// <summary>
    /// ENABLED is 0, so an OperationalState auto-property on SystemConfiguration that was never
    /// assigned reads ENABLED. The nested messages' getters fall back to DISABLED instead when
    /// their field is unset.
    /// </summary>
    public enum OperationalState {
      ENABLED = 0,
      DISABLED = 1
    }
    
    public enum PressureUnitsType {
      PRESSURE_UNITS_BAR = 0,
      PRESSURE_UNITS_PSI = 1
    }
    
    /// <summary>
    /// Member values are indexes 0 to 7, not the percentage in each name, so the wire carries the
    /// index. For example, the 20 percent threshold is sent as 3.
    /// </summary>
    public enum LowPressureAlarmThresholdType {
      LOW_PRESSURE_ALARM_THRESHOLD_10PCT = 0,
      LOW_PRESSURE_ALARM_THRESHOLD_13PCT = 1,
      LOW_PRESSURE_ALARM_THRESHOLD_16PCT = 2,
      LOW_PRESSURE_ALARM_THRESHOLD_20PCT = 3,
      LOW_PRESSURE_ALARM_THRESHOLD_22PCT = 4,
      LOW_PRESSURE_ALARM_THRESHOLD_25PCT = 5,
      LOW_PRESSURE_ALARM_THRESHOLD_27PCT = 6,
      LOW_PRESSURE_ALARM_THRESHOLD_30PCT = 7
    }
    
    /// <summary>
    /// Member values equal the percentage in the name, so 60 percent goes on the wire as 60. No
    /// member is 0, so an unassigned property of this type holds 0, which matches no named member.
    /// </summary>
    public enum MediumPressureAlarmThresholdType {
      MEDIUM_PRESSURE_ALARM_THRESHOLD_50PCT = 50,
      MEDIUM_PRESSURE_ALARM_THRESHOLD_55PCT = 55,
      MEDIUM_PRESSURE_ALARM_THRESHOLD_60PCT = 60,
      MEDIUM_PRESSURE_ALARM_THRESHOLD_65PCT = 65,
      MEDIUM_PRESSURE_ALARM_THRESHOLD_70PCT = 70,
      MEDIUM_PRESSURE_ALARM_THRESHOLD_75PCT = 75,
      MEDIUM_PRESSURE_ALARM_THRESHOLD_80PCT = 80
    }
    
    public enum ThermalAlarmType {
      THERMAL_ALARM_TYPE_PRIMARY = 0,
      THERMAL_ALARM_TYPE_SECONDARY = 1
    }
    
    public enum UserIdType {
      USER_ID_TYPE_USER = 0,
      USER_ID_TYPE_MAINTAINER = 1
    }
    
    public enum ConfigurationLock {
      LOCK = 0,
      UNLOCK = 1
    }
    
    public enum TrainingModeType {
      REGULAR_MODE = 0,
      EVAC_MODE = 1,
      TRAINING_MODE = 2
    }
    
    public enum VoiceAmplificationType {
      VOICE_AMPLIFICATION_SOFT = 0,
      VOICE_AMPLIFICATION_LOUD = 1,
      VOICE_AMPLIFICATION_VERY_LOUD = 2
    }
    
    public enum UserPresenceRequired {
      USER_PRESENCE_REQUIRED = 0,
      USER_PRESENCE_NOT_REQUIRED = 1
    }
    
    public enum TagTypePriority {
      PASS_BEFORE_ALERT = 0,
      ALERT_BEFORE_PASS = 1
    }
    
    public enum TagPurposePriority {
      TAGRFD_BARCODE_PRIORITY = 0,
      AIRMANIFOLD_BARCODE_PRIORITY = 1
    }
    
    public enum MediumPressureSoundType {
      MEDIUM_PRESSURE_SOUND_SILENT = 0,
      MEDIUM_PRESSURE_SOUND_1 = 1,
      MEDIUM_PRESSURE_SOUND_2 = 2,
      MEDIUM_PRESSURE_SOUND_3 = 3,
      MEDIUM_PRESSURE_SOUND_4 = 4,
      MEDIUM_PRESSURE_SOUND_5 = 5
    }
    
    public enum VoiceAmpSessionType {
      CIRCUIT_IN_SESSION = 0,
      CIRCUIT_NOT_IN_SESSION = 1
    }
    
    public enum PressureTimeRemainingType {
      PRESSURE_TIME_REMAINING_WHEN_PRESSURE_LIGHT = 0,
      PRESSURE_TIME_REMAINING_ALWAYS = 1,
      PRESSURE_TIME_REMAINING_NEVER = 2,
      PRESSURE_TIME_REMAINING_ALWAYS_OFFLINE = 3
    }
    
    /// <summary>
    /// As with the medium threshold, each value is the percentage itself (40, 45, 50), and 0 names
    /// no member.
    /// </summary>
    public enum PressureLightThresholdType {
      PRESSURE_LIGHT_THRESHOLD_40PCT = 40,
      PRESSURE_LIGHT_THRESHOLD_45PCT = 45,
      PRESSURE_LIGHT_THRESHOLD_50PCT = 50
    }
    
    public enum ApprovalSettingType {
      APPROVAL_DISABLED = 0,
      APPROVAL_PREVIOUS_USERS = 1,
      APPROVAL_SCBA = 2
    }
    
    public enum GasCO2AlarmModeType {
      CO2_ALARM_MODE_OFF = 0,
      CO2_ALARM_MODE_ON = 1,
      CO2_ALARM_MODE_CO2ONLY = 2
    }
    
    /// <summary>
    /// Each combination of modules has its own value, and the values cannot be OR'd as bit flags.
    /// For example, the voice amplifier alone is 0 and the animal alert alone is 1, but both
    /// together are 3.
    /// </summary>
    public enum ModulesPresent {
      EQUIPPED_WITH_VOICE_AMPLIFIER = 0,
      EQUIPPED_WITH_ANIMAL_ALERT = 1,
      EQUIPPED_WITH_NONE = 2,
      EQUIPPED_WITH_VOICE_AMPLIFIER_AND_ANIMAL_ALERT = 3,
      EQUIPPED_WITH_EXPLOSIVE_ATMOSPHERE = 4,
      EQUIPPED_WITH_ANIMAL_ALERT_AND_EXPLOSIVE_ATMOSPHERE = 5
    }
    
    public enum UI1Visibility {
      UI1_VISIBLE = 0,
      UI1_HIDDEN = 1
    }
    
    public enum UI2Visibility {
      UI2_VISIBLE = 0,
      UI2_HIDDEN = 1
    }
    
    public enum UI3Visibility {
      UI3_VISIBLE = 0,
      UI3_HIDDEN = 1
    }
    
    public enum PASS_VisibilityType {
      PASS_VISIBILITY_OVERRIDE = 0,
      PASS_VISIBILITY_NORMAL = 1
    }
    
    public enum HudKeypadLockMode {
      HUD_KEYPAD_LOCK_MD_PASSED_OUT = 0,
      HUD_KEYPAD_LOCK_MD_OFF = 1
    }
    
    public enum HudPasswordLockMode {
      HUD_PWD_LOCK_MD_DISABLED = 0,
      HUD_PWD_LOCK_MD_ENABLED = 1
    }
    
    public enum HudDisplayOrientation {
      HUD_DISPLAY_ORIENTATION_RIGHT = 0,
      HUD_DISPLAY_ORIENTATION_LEFT = 1
    }
    
    public enum HudMicShortLevel {
      HUD_MIC_SHT_LVL_LOCALSPEECHLEVEL = 0,
      HUD_MIC_SHT_LVL_WHISPER = 1,
      HUD_MIC_SHT_LVL_QUIET = 2,
      HUD_MIC_SHT_LVL_NORMAL = 3,
      HUD_MIC_SHT_LVL_LOUD = 4,
      HUD_MIC_SHT_LVL_VOCALFX = 5
    }
    
    public enum HudMicPosition {
      HUD_MIC_POS_INTERNAL = 0,
      HUD_MIC_POS_EXTERNAL = 1
    }
    
    public enum MediconOverlayColorType {
      MEDICON_COLOR_SCHEME_NOT_USED = 0,
      MEDICON_COLOR_SCHEME_USED = 1
    }
    
    public enum TicTurnOnOptions {
      TIC_TURN_ON_FACEPIECE_ONLY = 0,
      TIC_TURN_ON_AIRPAK_ONLY = 1,
      TIC_TURN_ON_FACEPIECE_AND_AIRPAK = 2
    }
    
    public enum TicOverlayEnableOptions {
      TIC_OVERLAY_DISABLED = 0,
      TIC_OVERLAY_ENABLED = 1
    }
    
    public enum AudioFilterType {
      AUDIO_FILTER_OFF = 0,
      AUDIO_FILTER_LONG = 1,
      AUDIO_FILTER_SHORT = 2
    }
    
    #endregion
    
    
    #region Messages
    /// <summary>
    /// Embedded message holding the units and value fields of a cylinder description;
    /// SystemConfiguration reads it from tag 18 through CylinderDescriptionBuilder.
    /// </summary>
    public class CylinderDescription : Message {
      public CylinderDescription() { }
      
      #region Defaults
      #endregion
      
      #region Fields
      #region Flags
      /// <summary>
      /// The lock is static, so it is shared by every CylinderDescription instance: setters, size
      /// computation and writes on different instances all wait on one another.
      /// </summary>
      private static readonly object CylinderDescriptionSyncLock = new object();
      /// <summary>
      /// Set by any setter that actually changes a field, and cleared by SerializedSize after it
      /// recomputes. While it is false, the memoized size is trusted.
      /// </summary>
      private bool updated = false;
      #endregion
      #region Field numbers
      
      /// <summary>
      /// These numbers feed the tags used in parsing: field 1 as a varint is tag 8 (1*8+0), and
      /// field 2 as a varint is tag 16.
      /// </summary>
      public const int UNITS_FIELD_NUMBER = 1;
      public const int VALUE_FIELD_NUMBER = 2;
      #endregion
      #region Data
      /// <summary>
      /// A null here means units was never set since construction; HasUnits reports exactly that.
      /// </summary>
      private System.Nullable<SystemConfiguration.PressureUnitsType> m_units = null;
      public bool HasUnits { get { return m_units != null; } }
      public SystemConfiguration.PressureUnitsType units {
        // An unset field reads as PRESSURE_UNITS_BAR, the 0 member, so callers cannot tell unset
        // from bar without HasUnits.
        get { return m_units ?? SystemConfiguration.PressureUnitsType.PRESSURE_UNITS_BAR; }
        set {
          // An assignment that matches the stored value returns early and leaves the cached size
          // valid. When the field is null, the lifted comparison null != value is true, so the
          // first assignment is always stored.
          if(!(m_units != value)) return;
          lock(CylinderDescriptionSyncLock) {
            m_units = value;
            updated = true;
          }
        }
      }
      
      private System.Nullable<UInt32> m_value = null;
      public bool HasValue { get { return m_value != null; } }
      /// <summary>
      /// Reads 0 when unset; use HasValue to tell "never set" from a real 0.
      /// </summary>
      public UInt32 value {
        get { return m_value ?? 0; }
        set {
          if(!(m_value != value)) return;
          lock(CylinderDescriptionSyncLock) {
            m_value = value;
            updated = true;
          }
        }
      }
      
      #endregion
      #endregion
      #region Serialization
      /// <summary>
      /// The size is computed before the stream is created because CodedOutputStream.newInstance
      /// takes it along with the target stream. The flush pushes any buffered bytes out to the
      /// stream.
      /// </summary>
      public override void WriteTo(Stream output) {
        lock(CylinderDescriptionSyncLock) {
          int calcSerializedSize = SerializedSize();
          var  output2 = CodedOutputStream.newInstance(output, calcSerializedSize);
          Write(output2);
          output2.flush();
        }
      }
      
      /// <summary>
      /// Writes message to output stream along with its size encoded as a header.
      /// </summary>
      public override void WriteDelimitedTo(Stream output, int address) {
        lock(CylinderDescriptionSyncLock) {
          // The body length counts the address varint plus the fields. For example, a 4-byte field
          // body with address 5 gives 1 + 4 = 5.
          int calcSerializedSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
          int serializedSize = calcSerializedSize;
          // The total also adds room for the length prefix itself. Continuing the example, a
          // prefix of 5 takes one byte, so 6 bytes are written: length, address, then the fields.
          serializedSize += CodedOutputStream.computeInt32SizeNoTag(calcSerializedSize);
          var output2 = CodedOutputStream.newInstance(output, serializedSize);
          // The order on the wire is length varint, then address varint, then the tagged fields. A
          // reader must consume the prefix and the address before parsing the fields.
          output2.writeInt32NoTag(calcSerializedSize);
          output2.writeUInt32NoTag(address);
          Write(output2);
          output2.flush();
        }
      }
      
      public override byte[] GetBytes() {
        // WriteTo takes the same static lock again on this thread. Monitor locks are reentrant, so
        // the nested acquisition does not block.
        lock(CylinderDescriptionSyncLock) {
          byte[] bytes;
          using(var ms = new MemoryStream()) {
            WriteTo(ms);
            // The stream position sits at the end after writing, so it is rewound before the bytes
            // are copied into an array of exactly ms.Length.
            ms.Seek(0, SeekOrigin.Begin);
            bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
          }
          return bytes;
        }
      }
      
      public override byte[] GetBytesDelimited(int address) {
        lock(CylinderDescriptionSyncLock) {
          byte[] bytes;
          using(var ms = new MemoryStream()) {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, SeekOrigin.Begin);
            bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
          }
          return bytes;
        }
      }
      
      /// <summary>
      /// Both fields are written even when unset, using the getter defaults. An unset value
      /// therefore goes out as field 2 with 0. The field order and the conditions must stay
      /// identical to SerializedSize, or the size handed to the stream will not match the bytes
      /// written.
      /// </summary>
      protected override void Write(CodedOutputStream output) {
        lock(CylinderDescriptionSyncLock) {
          output.writeEnum(1, (int)units);
          output.writeUInt32(2, (int)value);
          WriteUnknownFields(output);
        }
      }
      
      /// <summary>
      /// -1 marks "not computed yet"; any other value is the byte size of the known fields from the
      /// last recompute.
      /// </summary>
      int memoizedSerializedSize = -1;
      
      protected override int SerializedSize() {
        // The size of the unknown fields is read fresh on every call and is never cached. Unknown
        // fields added by parsing are therefore counted even when the memoized value is reused.
        int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
        int total_message_size = memoizedSerializedSize;
        // Fast path: a size was computed earlier and no setter has changed a field since, so the
        // cached total is reused without taking the lock.
        if((total_message_size != -1) && !updated) return total_message_size + unknownFieldsSerializedSize;
        lock(CylinderDescriptionSyncLock) {
          total_message_size = 0;
          {
            // Counts tag plus varint for the units field, using the same default-backed getter
            // that Write uses, so unset fields are counted too.
            total_message_size += CodedOutputStream.computeEnumSize(1, (int)units);
          }
          {
            total_message_size += CodedOutputStream.computeUInt32Size(2, (int)value);
          }
          memoizedSerializedSize = total_message_size;
   // Clearing the flag here marks the memoized total as current, so the next call takes the fast
   // path until a setter changes a field.
   updated=false;
        }
        return total_message_size + unknownFieldsSerializedSize;
      }
      
      /// <summary>
      /// All public overloads wrap their input in a CodedInputStream and hand off to the private
      /// parser. The offset/length overload reads only that slice of the array.
      /// </summary>
      public static CylinderDescription ParseCylinderDescription(byte[] bytes) {
        CodedInputStream stream = CodedInputStream.newInstance(bytes);
        return ParseCylinderDescription(stream);
      }
      
      public static CylinderDescription ParseCylinderDescription(byte[] bytes, int offset, int length) {
        CodedInputStream stream = CodedInputStream.newInstance(bytes, offset, length);
        return ParseCylinderDescription(stream);
      }
      
      public static CylinderDescription ParseCylinderDescription(Stream stream) {
        CodedInputStream stream2 = CodedInputStream.newInstance(stream);
        return ParseCylinderDescription(stream2);
      }
      
      /// <summary>
      /// Builds the message through its public setters, so every parsed field also sets updated and
      /// the first size computation recomputes.
      /// </summary>
      private static CylinderDescription ParseCylinderDescription(CodedInputStream input) {
        var builder = new CylinderDescription();
        int tag;
        // readTag returning 0 ends the loop, which marks the end of the input. A field that
        // repeats is assigned again, so the last occurrence wins.
        while((tag = input.readTag())!=0) {
          switch(tag) {
            // A number outside PressureUnitsType is still cast and stored, because a C# enum can
            // hold values that name no member.
            case 8: { builder.units = (SystemConfiguration.PressureUnitsType)input.readEnum(); break; }
            case 16: { builder.value = (UInt32)input.readUInt32(); break; }
            // Tags other than 8 and 16 are kept as unknown fields. WriteUnknownFields emits them
            // again, and UnknownFieldsSerializedSize counts them.
            default: {
              builder.ParseUnknownField(tag, input);
              break;
            }
          }
        }
        return builder;
      }
      
      /// <summary>
      /// Lets the outer parser's readMessage call back into ParseCylinderDescription for an
      /// embedded field.
      /// </summary>
      public sealed class CylinderDescriptionBuilder : MessageBuilder<CylinderDescription> {
        protected override CylinderDescription Parse(CodedInputStream input) { return ParseCylinderDescription(input); }
      }
      #endregion
      
      #region Static Fields
      #endregion
    }
    /// <summary>
    /// Embedded message with an operational state and an optional alarm type, read from tag 58 of
    /// SystemConfiguration. Unlike CylinderDescription, its second field is left off the wire when
    /// it is unset.
    /// </summary>
    public class ThermalAlarmMode : Message {
      public ThermalAlarmMode() { }
      
      #region Defaults
      #endregion
      
      #region Fields
      #region Flags
      /// <summary>
      /// Static lock shared across all ThermalAlarmMode instances, with the same rules as in
      /// CylinderDescription.
      /// </summary>
      private static readonly object ThermalAlarmModeSyncLock = new object();
      private bool updated = false;
      #endregion
      #region Field numbers
      
      public const int OPERATIONALSTATE_FIELD_NUMBER = 1;
      public const int TYPE_FIELD_NUMBER = 2;
      #endregion
      #region Data
      private System.Nullable<SystemConfiguration.OperationalState> m_operationalState = null;
      public bool HasOperationalState { get { return m_operationalState != null; } }
      public SystemConfiguration.OperationalState operationalState {
        // An unset operational state reads DISABLED, even though DISABLED is 1 and a
        // never-assigned enum auto-property on the outer class reads ENABLED.
        get { return m_operationalState ?? SystemConfiguration.OperationalState.DISABLED; }
        set {
          if(!(m_operationalState != value)) return;
          lock(ThermalAlarmModeSyncLock) {
            m_operationalState = value;
            updated = true;
          }
        }
      }
      
      private System.Nullable<SystemConfiguration.ThermalAlarmType> m_type = null;
      public bool HasType { get { return m_type != null; } }
      public SystemConfiguration.ThermalAlarmType type {
        // An unset type reads THERMAL_ALARM_TYPE_PRIMARY (0); HasType is what decides whether
        // field 2 is serialized.
        get { return m_type ?? SystemConfiguration.ThermalAlarmType.THERMAL_ALARM_TYPE_PRIMARY; }
        set {
          if(!(m_type != value)) return;
          lock(ThermalAlarmModeSyncLock) {
            m_type = value;
            updated = true;
          }
        }
      }
      /// <summary>
      /// Returning the field to null removes field 2 from the next Write. Setting updated makes the
      /// cached size recompute without it.
      /// </summary>
      public void ClearType() {lock(ThermalAlarmModeSyncLock) {m_type = null; updated = true;}}
      #endregion
      #endregion
      #region Serialization
      public override void WriteTo(Stream output) {
        lock(ThermalAlarmModeSyncLock) {
          int calcSerializedSize = SerializedSize();
          var  output2 = CodedOutputStream.newInstance(output, calcSerializedSize);
          Write(output2);
          output2.flush();
        }
      }
      
      /// <summary>
      /// Writes message to output stream along with its size encoded as a header.
      /// </summary>
      public override void WriteDelimitedTo(Stream output, int address) {
        lock(ThermalAlarmModeSyncLock) {
          int calcSerializedSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
          int serializedSize = calcSerializedSize;
          serializedSize += CodedOutputStream.computeInt32SizeNoTag(calcSerializedSize);
          var output2 = CodedOutputStream.newInstance(output, serializedSize);
          output2.writeInt32NoTag(calcSerializedSize);
          output2.writeUInt32NoTag(address);
          Write(output2);
          output2.flush();
        }
      }
      
      public override byte[] GetBytes() {
        lock(ThermalAlarmModeSyncLock) {
          byte[] bytes;
          using(var ms = new MemoryStream()) {
            WriteTo(ms);
            ms.Seek(0, SeekOrigin.Begin);
            bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
          }
          return bytes;
        }
      }
      
      public override byte[] GetBytesDelimited(int address) {
        lock(ThermalAlarmModeSyncLock) {
          byte[] bytes;
          using(var ms = new MemoryStream()) {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, SeekOrigin.Begin);
            bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
          }
          return bytes;
        }
      }
      
      protected override void Write(CodedOutputStream output) {
        lock(ThermalAlarmModeSyncLock) {
          // Field 1 is always written, as DISABLED when unset, so parsing this output back makes
          // HasOperationalState true.
          output.writeEnum(1, (int)operationalState);
          // Field 2 is written only when set. SerializedSize applies the same check so that the
          // two stay in step.
          if(HasType) {
            output.writeEnum(2, (int)type);
          }
          WriteUnknownFields(output);
        }
      }
      
      int memoizedSerializedSize = -1;
      
      protected override int SerializedSize() {
        int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
        int total_message_size = memoizedSerializedSize;
        if((total_message_size != -1) && !updated) return total_message_size + unknownFieldsSerializedSize;
        lock(ThermalAlarmModeSyncLock) {
          total_message_size = 0;
          {
            total_message_size += CodedOutputStream.computeEnumSize(1, (int)operationalState);
          }
          // Mirrors the HasType test in Write. For example, with the type unset, the total covers
          // field 1 alone.
          if(HasType) {
            total_message_size += CodedOutputStream.computeEnumSize(2, (int)type);
          }
          memoizedSerializedSize = total_message_size;
   updated=false;
        }
        return total_message_size + unknownFieldsSerializedSize;
      }
      
      public static ThermalAlarmMode ParseThermalAlarmMode(byte[] bytes) {
        CodedInputStream stream = CodedInputStream.newInstance(bytes);
        return ParseThermalAlarmMode(stream);
      }
      
      public static ThermalAlarmMode ParseThermalAlarmMode(byte[] bytes, int offset, int length) {
        CodedInputStream stream = CodedInputStream.newInstance(bytes, offset, length);
        return ParseThermalAlarmMode(stream);
      }
      
      public static ThermalAlarmMode ParseThermalAlarmMode(Stream stream) {
        CodedInputStream stream2 = CodedInputStream.newInstance(stream);
        return ParseThermalAlarmMode(stream2);
      }
      
      /// <summary>
      /// Same loop as the other parsers: tag 8 is field 1 and tag 16 is field 2, both varints. Any
      /// other tag is kept as an unknown field.
      /// </summary>
      private static ThermalAlarmMode ParseThermalAlarmMode(CodedInputStream input) {
        var builder = new ThermalAlarmMode();
        int tag;
        while((tag = input.readTag())!=0) {
          switch(tag) {
            case 8: { builder.operationalState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
            // Assigning through the setter makes HasType true, so a parsed type is written back
            // out.
            case 16: { builder.type = (SystemConfiguration.ThermalAlarmType)input.readEnum(); break; }
            default: {
              builder.ParseUnknownField(tag, input);
              break;
            }
          }
        }
        return builder;
      }
      
      public sealed class ThermalAlarmModeBuilder : MessageBuilder<ThermalAlarmMode> {
        protected override ThermalAlarmMode Parse(CodedInputStream input) { return ParseThermalAlarmMode(input); }
      }
      #endregion
      
      #region Static Fields
      #endregion
    }
    public partial class PassAlarmMode : Message {
      /// <summary>
      /// PASS alarm message with an operational state that reads DISABLED when unset and a duration
      /// that reads 0. Both are always written and counted, in the same order in Write and
      /// SerializedSize. SystemConfiguration reads it from tag 66.
      /// </summary>
      public PassAlarmMode() { }
      
      #region Defaults
      #endregion
      
      #region Fields
      #region Flags
      /// <summary>
      /// Static lock shared by every PassAlarmMode, guarding setters, size computation and writes.
      /// </summary>
      private static readonly object PassAlarmModeSyncLock = new object();
      private bool updated = false;
      #endregion
      #region Field numbers
      
      public const int OPERATIONALSTATE_FIELD_NUMBER = 1;
      public const int DURATION_FIELD_NUMBER = 2;
      #endregion
      #region Data
      private System.Nullable<SystemConfiguration.OperationalState> m_operationalState = null;
      public bool HasOperationalState { get { return m_operationalState != null; } }
      public SystemConfiguration.OperationalState operationalState {
        get { return m_operationalState ?? SystemConfiguration.OperationalState.DISABLED; }
        set {
          if(!(m_operationalState != value)) return;
          lock(PassAlarmModeSyncLock) {
            m_operationalState = value;
            updated = true;
          }
        }
      }
      
      private System.Nullable<UInt32> m_duration = null;
      public bool HasDuration { get { return m_duration != null; } }
      /// <summary>
      /// Reads 0 when unset; HasDuration is the only way to tell that apart from an explicit 0.
      /// </summary>
      public UInt32 duration {
        get { return m_duration ?? 0; }
        set {
          // Equal values return early so the memoized size stays valid. The first assignment over
          // null always stores and marks updated.
          if(!(m_duration != value)) return;
          lock(PassAlarmModeSyncLock) {
            m_duration = value;
            updated = true;
          }
        }
      }
      
      #endregion
      #endregion
      #region Serialization
      public override void WriteTo(Stream output) {
        lock(PassAlarmModeSyncLock) {
          int calcSerializedSize = SerializedSize();
          var  output2 = CodedOutputStream.newInstance(output, calcSerializedSize);
          Write(output2);
          output2.flush();
        }
      }
      
      /// <summary>
      /// Writes message to output stream along with its size encoded as a header.
      /// </summary>
      public override void WriteDelimitedTo(Stream output, int address) {
        lock(PassAlarmModeSyncLock) {
          // Same framing as the other messages: a length prefix that covers the address varint
          // plus the body, then the address, then the fields.
          int calcSerializedSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
          int serializedSize = calcSerializedSize;
          serializedSize += CodedOutputStream.computeInt32SizeNoTag(calcSerializedSize);
          var output2 = CodedOutputStream.newInstance(output, serializedSize);
          output2.writeInt32NoTag(calcSerializedSize);
          output2.writeUInt32NoTag(address);
          Write(output2);
          output2.flush();
        }
      }
      
      public override byte[] GetBytes() {
        lock(PassAlarmModeSyncLock) {
          byte[] bytes;
          using(var ms = new MemoryStream()) {
            WriteTo(ms);
            ms.Seek(0, SeekOrigin.Begin);
            bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
          }
          return bytes;
        }
      }
      
      public override byte[] GetBytesDelimited(int address) {
        lock(PassAlarmModeSyncLock) {
          byte[] bytes;
          using(var ms = new MemoryStream()) {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, SeekOrigin.Begin);
            bytes = new byte[ms.Length];
            ms.Read(bytes, 0, (int)ms.Length);
          }
          return bytes;
        }
      }
      
      protected override void Write(CodedOutputStream output) {
        lock(PassAlarmModeSyncLock) {
          output.writeEnum(1, (int)operationalState);
          // Written unconditionally, so an unset duration appears on the wire as field 2 with 0.
          output.writeUInt32(2, (int)duration);
          WriteUnknownFields(output);
        }
      }
      
      int memoizedSerializedSize = -1;
      
      protected override int SerializedSize() {
        int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
        int total_message_size = memoizedSerializedSize;
        // Reuses the cached size while no setter has changed a field. The size of the unknown
        // fields is still added fresh each time.
        if((total_message_size != -1) && !updated) return total_message_size + unknownFieldsSerializedSize;
        lock(PassAlarmModeSyncLock) {
          total_message_size = 0;
          {
            total_message_size += CodedOutputStream.computeEnumSize(1, (int)operationalState);
          }
          {
            total_message_size += CodedOutputStream.computeUInt32Size(2, (int)duration);
          }
          memoizedSerializedSize = total_message_size;
   updated=false;
        }
        return total_message_size + unknownFieldsSerializedSize;
      }
      #endregion
      
      #region Static Fields
      #endregion
    }
    #endregion
    
    #endregion
      
    #region Defaults
    #endregion
    
    #region Fields
    #region Flags
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Static lock taken by ParseSystemConfiguration, so parses of this type run one at a time
    /// across all callers.
    /// </summary>
    private static readonly object SystemConfigurationSyncLock = new object();
    #endregion
    #region Field numbers
    
    public enum ISSI_STATE {
      ISSI_STATE_DISABLED = 0,
      ISSI_STATE_ENABLED = 1
    }

    public enum ISSI_RESET {
          ISSI_RESET_PERFORMED = 0,
          ISSI_RESET_NOT_PERFORMED = 1
    }
   
    
    /// <summary>
    /// Field numbers 10, 11 and 14 have no constant here. The parser has no case for their tags, so
    /// they fall to ParseUnknownField.
    /// </summary>
    public const int TAGSTOREDURATION_FIELD_NUMBER = 1;
    public const int CYLINDERDESCRIPTION_FIELD_NUMBER = 2;
    public const int LOWPRESSURESOUNDSTATE_FIELD_NUMBER = 3;
    public const int LOWPRESSUREALARM_FIELD_NUMBER = 4;
    public const int MEDIUMPRESSURESOUNDSTATE_FIELD_NUMBER = 5;
    public const int MEDIUMPRESSUREALARM_FIELD_NUMBER = 6;
    public const int THERMALALARMMODE_FIELD_NUMBER = 7;
    public const int PASSALARMMODE_FIELD_NUMBER = 8;
    public const int PRESSUREDROPALARMSTATE_FIELD_NUMBER = 9;
    public const int BACKLIGHTTILTBEHAVIOR_FIELD_NUMBER = 12;
    public const int HUDDISPLAYMODE_FIELD_NUMBER = 13;
    public const int BLUETOOTHSTATE_FIELD_NUMBER = 15;
    public const int IKODASTATE_FIELD_NUMBER = 16;
    public const int PRESSURELIGHTSTATE_FIELD_NUMBER = 17;
    public const int TRAININGMODE_FIELD_NUMBER = 18;
    public const int VOICEAMPLIFICATION_FIELD_NUMBER = 19;
    public const int IKODAPREFERREDBASESTATION_FIELD_NUMBER = 20;
    public const int OVERHAULALARMSTATE_FIELD_NUMBER = 21;
    public const int USERDATASTATE_FIELD_NUMBER = 22;
    public const int TAGPRIORITY_FIELD_NUMBER = 23;
    public const int PURPOSEPRIORITY_FIELD_NUMBER = 24;
    public const int SCREENCONTENT_FIELD_NUMBER = 25;
    public const int PARALARMSTATE_FIELD_NUMBER = 26;
    public const int PAGERSTATE_FIELD_NUMBER = 27;
    public const int APPROVALMODE_FIELD_NUMBER = 28;
    public const int HUDLIGHTSENSOR_FIELD_NUMBER = 29;
    public const int HUDHALLCONTROL_FIELD_NUMBER = 30;
    public const int MEDIUMPRESSURESOUND_FIELD_NUMBER = 31;
    public const int PRESSURETIMEREMAINING_FIELD_NUMBER = 32;
    public const int VOICEAMPPREALARMSOUND_FIELD_NUMBER = 33;
    public const int PRESSURELIGHTALARM_FIELD_NUMBER = 34;
    public const int OVERHAULALARMACK_FIELD_NUMBER = 35;
    public const int BLUETOOTHNAME_FIELD_NUMBER = 36;
    public const int BLUETOOTHPIN_FIELD_NUMBER = 37;
    public const int TIMEZONE_FIELD_NUMBER = 38;
    public const int HUDATTENTION_FIELD_NUMBER = 39;
    public const int PERIODICLOGINTERVAL_FIELD_NUMBER = 40;
    public const int REQUIREDMODULES_FIELD_NUMBER = 41;
    public const int HUDMICLEVEL_FIELD_NUMBER = 42;
    public const int TICDEFAULTTURNON_FIELD_NUMBER = 43;
    public const int TICBACKLIGHTTILTDOWNBEHAVIOR_FIELD_NUMBER = 44;
    public const int TICBACKLIGHTTILTUPBEHAVIOR_FIELD_NUMBER = 45;
    public const int TICUSERPALETTES_FIELD_NUMBER = 46;
    public const int PRESSUREOVERALARM_FIELD_NUMBER = 47;
    public const int BLUETOOTHPAIRSAVE_FIELD_NUMBER = 48;
    public const int TICOVERYLAY_FIELD_NUMBER = 49;
    public const int TICTHERMOGRAPHYINFO_FIELD_NUMBER = 50;
    public const int AUDIOFILTER_FIELD_NUMBER = 51;

    #endregion
    #region Data
    
    public bool HasTagStoreDuration { get; private set; }
    public UInt32 tagStoreDuration { get; set; }
    
    /// <summary>
    /// Stays null until tag 18 is parsed. Callers must check for null before reading its units or
    /// value.
    /// </summary>
    public SystemConfiguration.CylinderDescription cylinderDescription { get; set; }
    
    /// <summary>
    /// An enum auto-property that is never assigned holds 0, which here means ENABLED.
    /// </summary>
    public SystemConfiguration.OperationalState lowPressureSoundState { get; set; }
    
    public bool HasLowPressureAlarm { get; private set; }
    public SystemConfiguration.LowPressureAlarmThresholdType lowPressureAlarm { get; set; }
    
    public SystemConfiguration.OperationalState mediumPressureSoundState { get; set; }
    
    public bool HasMediumPressureAlarm { get; private set; }
    public SystemConfiguration.MediumPressureAlarmThresholdType mediumPressureAlarm { get; set; }

    /// <summary>
    /// Null unless tag 58 appears. When present, its type may still be unset, with HasType false.
    /// </summary>
    public SystemConfiguration.ThermalAlarmMode thermalAlarmMode { get; set; }
    
    public SystemConfiguration.PassAlarmMode passAlarmMode { get; set; }
    
    public SystemConfiguration.OperationalState pressureDropAlarmState { get; set; }
    
    public SystemConfiguration.BacklightTiltBehavior backlightTiltBehavior { get; set; }
    
    public SystemConfiguration.HudDisplayMode hudDisplayMode { get; set; }
    
    public SystemConfiguration.OperationalState bluetoothState { get; set; }
    
    public SystemConfiguration.OperationalState ikodaState { get; set; }
    
    public SystemConfiguration.OperationalState pressureLightState { get; set; }
    
    public SystemConfiguration.TrainingModeType trainingMode { get; set; }
    
    public SystemConfiguration.VoiceAmplificationType voiceAmplification { get; set; }
    
    public UInt32 ikodaPreferredBaseStation { get; set; }
    
    public SystemConfiguration.OperationalState overhaulAlarmState { get; set; }
    
    /// <summary>
    /// The readonly list is created once per instance and is only appended to through
    /// AddUserDataStateItem.
    /// </summary>
    private readonly List<UserDataState> m_userDataState = new List<UserDataState>();
    public int UserDataStateCount { get { return m_userDataState.Count; } }
    public IEnumerable<UserDataState> UserDataStateList { get { return m_userDataState; } }
    /// <summary>
    /// Rejects null with ArgumentNullException, so the list never holds a null element.
    /// </summary>
    public void AddUserDataStateItem(UserDataState element) { if(element != null) m_userDataState.Add(element); else throw new ArgumentNullException("element"); }
    /// <summary>
    /// Index access goes straight to List&lt;T&gt;, so an index outside 0 to UserDataStateCount
    /// minus 1 throws ArgumentOutOfRangeException.
    /// </summary>
    public ELRONEX.Scba.G1.UserDataState GetUserDataState(int index) { return m_userDataState[index]; }
    
    public bool HasTagPriority { get; private set; }
    public SystemConfiguration.TagTypePriority tagPriority { get; set; }
    
    public bool HasPurposePriority { get; private set; }
    public SystemConfiguration.TagPurposePriority purposePriority { get; set; }
    
    public SystemConfiguration.ScreenContent screenContent { get; set; }
    
    public SystemConfiguration.OperationalState parAlarmState { get; set; }
    
    public SystemConfiguration.OperationalState pagerState { get; set; }
    
    public bool HasApprovalMode { get; private set; }
    public SystemConfiguration.ApprovalSettingType approvalMode { get; set; }
    
    public SystemConfiguration.OperationalState hudLightSensor { get; set; }
    
    public SystemConfiguration.HudHallControl hudHallControl { get; set; }
    
    public bool HasMediumPressureSound { get; private set; }
    public SystemConfiguration.MediumPressureSoundType mediumPressureSound { get; set; }
    
    public bool HasPressureTimeRemaining { get; private set; }
    public SystemConfiguration.PressureTimeRemainingType pressureTimeRemaining { get; set; }
    
    public SystemConfiguration.OperationalState voiceAmpPreAlarmSound { get; set; }
    
    public bool HasPressureLightAlarm { get; private set; }
    public SystemConfiguration.PressureLightThresholdType pressureLightAlarm { get; set; }
    
    public SystemConfiguration.OperationalState overhaulAlarmAck { get; set; }
    
    /// <summary>
    /// Null until tag 290 (field 36, length-delimited) is parsed; the same holds for bluetoothPin
    /// at tag 298.
    /// </summary>
    public String bluetoothName { get; set; }
    
    public String bluetoothPin { get; set; }
    
    public TimeZoneInfo timeZone { get; set; }
    
    public SystemConfiguration.OperationalState hudAttention { get; set; }
    
    public bool HasPeriodicLogInterval { get; private set; }
    public UInt32 periodicLogInterval { get; set; }
    
    public SystemConfiguration.ModulesPresent requiredModules { get; set; }
    
    public SystemConfiguration.HudMicLevel hudMicLevel { get; set; }

    public SystemConfiguration.TicTurnOnOptions ticDefaultTurnOn { get; set; }
    
    public SystemConfiguration.TicBacklightTiltDownBehavior ticBacklightTiltDownBehavior { get; set; }
    
    public SystemConfiguration.BacklightTiltBehavior ticBacklightTiltUpBehavior { get; set; }
    
    public TicUserPalettes ticUserPalettes { get; set; }
    
    public SystemConfiguration.OperationalState pressureOverAlarm { get; set; }
    
    public SystemConfiguration.OperationalState bluetoothPairSave { get; set; }
    
    public SystemConfiguration.OperationalState ticOverylay { get; set; }
    
    public SystemConfiguration.ThermographyInfoType ticThermographyInfo { get; set; }
    
    public bool HasAudioFilter { get; private set; }
    public SystemConfiguration.AudioFilterType audioFilter { get; set; }
    
    #endregion
    #endregion
    #region Serialization
    
    /// <summary>
    /// Consumes one leading varint and discards its value, then parses the remaining tagged fields
    /// until the stream ends. The address argument is not read here. The static lock makes
    /// concurrent calls run one after another.
    /// </summary>
    public static SystemConfiguration ParseSystemConfiguration(Stream stream, int address) {
      lock(SystemConfigurationSyncLock) {
        var stream2 = CodedInputStream.newInstance(stream);
        // The value of this varint is thrown away. If the stream holds more than one header varint
        // before the fields, the extra one would be read as a tag.
        stream2.readUInt32();
        return ParseSystemConfiguration(stream2);
      }
    }
    
    
    #region Parse
    /// <summary>
    /// Assigns each recognised field on a fresh instance and returns it once readTag reports the
    /// end of input. Fields that never appear keep their CLR defaults.
    /// </summary>
    private static SystemConfiguration ParseSystemConfiguration(CodedInputStream input) {
      var builder = new SystemConfiguration();
      int tag;
      // Each tag is field number times eight plus wire type: 0 for varints and enums, 2 for
      // strings and embedded messages.
      while((tag = input.readTag())!=0) {
        switch(tag) {
          // Tag 8 is field 1 as a varint. A repeated occurrence overwrites the earlier value.
          case 8: { builder.tagStoreDuration = (UInt32)input.readUInt32(); break; }
          // Tag 18 is field 2 with wire type 2. readMessage hands the embedded bytes to the
          // builder, which runs the nested parser.
          case 18: { builder.cylinderDescription = input.readMessage<SystemConfiguration.CylinderDescription>(new SystemConfiguration.CylinderDescription.CylinderDescriptionBuilder()); break; }
          case 24: { builder.lowPressureSoundState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 32: { builder.lowPressureAlarm = (SystemConfiguration.LowPressureAlarmThresholdType)input.readEnum(); break; }
          case 40: { builder.mediumPressureSoundState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 48: { builder.mediumPressureAlarm = (SystemConfiguration.MediumPressureAlarmThresholdType)input.readEnum(); break; }
          // Tag 58 is field 7 with wire type 2 (7*8+2), parsed as a ThermalAlarmMode.
          case 58: { builder.thermalAlarmMode = input.readMessage<SystemConfiguration.ThermalAlarmMode>(new SystemConfiguration.ThermalAlarmMode.ThermalAlarmModeBuilder()); break; }
          case 66: { builder.passAlarmMode = input.readMessage<SystemConfiguration.PassAlarmMode>(new SystemConfiguration.PassAlarmMode.PassAlarmModeBuilder()); break; }
          case 72: { builder.pressureDropAlarmState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 98: { builder.backlightTiltBehavior = input.readMessage<SystemConfiguration.BacklightTiltBehavior>(new SystemConfiguration.BacklightTiltBehavior.BacklightTiltBehaviorBuilder()); break; }
          case 106: { builder.hudDisplayMode = input.readMessage<SystemConfiguration.HudDisplayMode>(new SystemConfiguration.HudDisplayMode.HudDisplayModeBuilder()); break; }
          case 120: { builder.bluetoothState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          // Tag 128 is field 16 as a varint (16*8). From field 16 on, the tag no longer fits in a
          // single varint byte.
          case 128: { builder.ikodaState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 136: { builder.pressureLightState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 144: { builder.trainingMode = (SystemConfiguration.TrainingModeType)input.readEnum(); break; }
          case 152: { builder.voiceAmplification = (SystemConfiguration.VoiceAmplificationType)input.readEnum(); break; }
          case 160: { builder.ikodaPreferredBaseStation = (UInt32)input.readUInt32(); break; }
          case 168: { builder.overhaulAlarmState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          // Tag 178 is field 22 with wire type 2. Unlike the scalar fields, each occurrence
          // appends one more element rather than replacing the last.
          case 178: { builder.AddUserDataStateItem(input.readMessage<UserDataState>(new UserDataState.UserDataStateBuilder())); break; }
          case 184: { builder.tagPriority = (SystemConfiguration.TagTypePriority)input.readEnum(); break; }
          case 192: { builder.purposePriority = (SystemConfiguration.TagPurposePriority)input.readEnum(); break; }
          case 200: { builder.screenContent = (SystemConfiguration.ScreenContent)input.readEnum(); break; }
          case 208: { builder.parAlarmState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 216: { builder.pagerState = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 224: { builder.approvalMode = (SystemConfiguration.ApprovalSettingType)input.readEnum(); break; }
          case 232: { builder.hudLightSensor = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 242: { builder.hudHallControl = input.readMessage<SystemConfiguration.HudHallControl>(new SystemConfiguration.HudHallControl.HudHallControlBuilder()); break; }
          case 248: { builder.mediumPressureSound = (SystemConfiguration.MediumPressureSoundType)input.readEnum(); break; }
          case 256: { builder.pressureTimeRemaining = (SystemConfiguration.PressureTimeRemainingType)input.readEnum(); break; }
          case 264: { builder.voiceAmpPreAlarmSound = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 272: { builder.pressureLightAlarm = (SystemConfiguration.PressureLightThresholdType)input.readEnum(); break; }
          case 280: { builder.overhaulAlarmAck = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          // Tag 290 is field 36 with wire type 2 (36*8+2), read as a string.
          case 290: { builder.bluetoothName = input.readString(); break; }
          case 298: { builder.bluetoothPin = input.readString(); break; }
          // Tag 306 is field 38 with wire type 2, parsed with TimeZoneInfo's own builder.
          case 306: { builder.timeZone = input.readMessage<TimeZoneInfo>(new TimeZoneInfo.TimeZoneInfoBuilder()); break; }
          case 312: { builder.hudAttention = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 320: { builder.periodicLogInterval = (UInt32)input.readUInt32(); break; }
          case 328: { builder.requiredModules = (SystemConfiguration.ModulesPresent)input.readEnum(); break; }
          case 338: { builder.hudMicLevel = input.readMessage<SystemConfiguration.HudMicLevel>(new SystemConfiguration.HudMicLevel.HudMicLevelBuilder()); break; }
          case 344: { builder.ticDefaultTurnOn = (SystemConfiguration.TicTurnOnOptions)input.readEnum(); break; }
          case 354: { builder.ticBacklightTiltDownBehavior = input.readMessage<SystemConfiguration.TicBacklightTiltDownBehavior>(new SystemConfiguration.TicBacklightTiltDownBehavior.TicBacklightTiltDownBehaviorBuilder()); break; }
          // Tag 362 is field 45. It uses the same BacklightTiltBehavior message type as tag 98
          // (field 12) but fills a separate property.
          case 362: { builder.ticBacklightTiltUpBehavior = input.readMessage<SystemConfiguration.BacklightTiltBehavior>(new SystemConfiguration.BacklightTiltBehavior.BacklightTiltBehaviorBuilder()); break; }
          case 370: { builder.ticUserPalettes = input.readMessage<SystemConfiguration.TicUserPalettes>(new SystemConfiguration.TicUserPalettes.TicUserPalettesBuilder()); break; }
          case 376: { builder.pressureOverAlarm = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 384: { builder.bluetoothPairSave = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 392: { builder.ticOverylay = (SystemConfiguration.OperationalState)input.readEnum(); break; }
          case 402: { builder.ticThermographyInfo = input.readMessage<SystemConfiguration.ThermographyInfoType>(new SystemConfiguration.ThermographyInfoType.ThermographyInfoTypeBuilder()); break; }
          // Tag 408 is field 51 as a varint (51*8), the last field number defined here.
          case 408: { builder.audioFilter = (SystemConfiguration.AudioFilterType)input.readEnum(); break; }
          // Any other tag, including those for field numbers with no case, is kept through
          // ParseUnknownField instead of failing the parse.
          default: {
            builder.ParseUnknownField(tag, input);
            break;
          }
        }
      }
      return builder;
    }
    #endregion
    #endregion
  }
  #endregion
}
