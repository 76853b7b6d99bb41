/*
 * Reads and writes the TicUserPalettes part of SystemConfiguration in a tag-and-varint wire
 * format, and declares the enums nested in SystemConfiguration. Write emits each of the five
 * palette slots as fields 1 to 5, but only when that slot's Has flag is set. SerializedSize adds
 * up the same parts and caches the total until the updated flag is raised again. The three public
 * ParseTicUserPalettes overloads wrap bytes, a byte range or a stream in a CodedInputStream and
 * pass it to one private loop that maps tags back to slots. The builder classes expose the private
 * parsers to the generic MessageBuilder machinery.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::VarintEncodingBase;
using scg = global::System.Collections.Generic;
namespace ELRONEX.Scba.G1 {
  #region Messages
  #pragma warning disable 0625, 0419, 1574
  public partial class SystemConfiguration : pb::Message {      

    #region Nested types
    public partial class TicUserPalettes : pb::Message {
      /// <summary>
      /// Static, so one lock is shared by every TicUserPalettes instance and sizing or writing any
      /// instance waits on all others. C# locks are reentrant, so a thread that already holds it
      /// can call these methods without deadlocking.
      /// </summary>
      private static readonly object TicUserPalettesSyncLock = new object();
      /// <summary>
      /// The field numbers used here must match SerializedSize and the case labels in the parse
      /// loop. An unset slot contributes nothing, so a message with no slots set encodes as its
      /// unknown fields alone.
      /// </summary>
      protected override void Write(pb::CodedOutputStream output) {
        lock(TicUserPalettesSyncLock){
          if (HasTicUserPaletteDefault) {
            output.writeEnum(1, (int) ticUserPaletteDefault);
          }
          if (HasTicUserPalette2) {
            output.writeEnum(2, (int) ticUserPalette2);
          }
          if (HasTicUserPalette3) {
            output.writeEnum(3, (int) ticUserPalette3);
          }
          if (HasTicUserPalette4) {
            output.writeEnum(4, (int) ticUserPalette4);
          }
          if (HasTicUserPalette5) {
            output.writeEnum(5, (int) ticUserPalette5);
          }
          WriteUnknownFields(output);
          
        }
      }
      /// <summary>
      /// -1 means the size has never been computed; any real size is zero or more, so the sentinel
      /// can't be mistaken for a cached value.
      /// </summary>
      private int memoizedSerializedSize = -1;
      protected override int SerializedSize() {
        int unknownFieldsSize = UnknownFieldsSerializedSize;
        int tmpSize = memoizedSerializedSize;
        // Fast path: returns the stored size without taking the lock when nothing has changed
        // since it was computed. The unknown-field size is re-read and added on every call rather
        // than cached.
        if (tmpSize != -1 && !updated) {
          return tmpSize + unknownFieldsSize;
        }
        int size;
        lock(TicUserPalettesSyncLock){
          size = 0;
          if (HasTicUserPaletteDefault) {
            size += pb::CodedOutputStream.computeEnumSize(1, (int) ticUserPaletteDefault);
          }
          if (HasTicUserPalette2) {
            size += pb::CodedOutputStream.computeEnumSize(2, (int) ticUserPalette2);
          }
          if (HasTicUserPalette3) {
            size += pb::CodedOutputStream.computeEnumSize(3, (int) ticUserPalette3);
          }
          if (HasTicUserPalette4) {
            size += pb::CodedOutputStream.computeEnumSize(4, (int) ticUserPalette4);
          }
          if (HasTicUserPalette5) {
            size += pb::CodedOutputStream.computeEnumSize(5, (int) ticUserPalette5);
          }
          // Storing the size and clearing updated inside the same lock keeps the cached value tied
          // to the field values it was computed from.
          memoizedSerializedSize = size;
          updated = false;
        }
        return size + unknownFieldsSize;
      }
      public static TicUserPalettes ParseTicUserPalettes(byte[] bytes) {
        pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes);
        return ParseTicUserPalettes(input);
      }
      /// <summary>
      /// Decodes only the length bytes starting at offset, so a message sitting inside a larger
      /// buffer can be read in place without copying it out.
      /// </summary>
      public static TicUserPalettes ParseTicUserPalettes(byte[] bytes, int offset, int length) {
        pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes, offset, length);
        return ParseTicUserPalettes(input);
      }
      public static TicUserPalettes ParseTicUserPalettes(global::System.IO.Stream stream) {
        pb::CodedInputStream input = pb::CodedInputStream.newInstance(stream);
        return ParseTicUserPalettes(input);
      }
      /// <summary>
      /// Starts from an empty instance and reads tags until readTag returns 0, which ends the loop
      /// at the end of the input. If a field appears more than once, its last value wins, because
      /// each case simply assigns.
      /// </summary>
      private static TicUserPalettes ParseTicUserPalettes(pb::CodedInputStream input) {
        TicUserPalettes _TicUserPalettes = new TicUserPalettes();
        for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
          int rawTag = tag;
          switch (rawTag) {
            // Each key is the field number shifted left three bits, with wire type 0 (varint) in
            // the low bits, following the protobuf key layout: 8 is field 1, 16 is field 2, and so
            // on up to 40 for field 5.
            case 8: {
              // The cast accepts any int, so a palette number that matches no TicPalettes member
              // is stored as is rather than rejected.
              _TicUserPalettes.ticUserPaletteDefault = (global::ELRONEX.Scba.G1.SystemConfiguration.TicPalettes) input.readEnum();
              break;
            }
            case 16: {
              _TicUserPalettes.ticUserPalette2 = (global::ELRONEX.Scba.G1.SystemConfiguration.TicPalettes) input.readEnum();
              break;
            }
            case 24: {
              _TicUserPalettes.ticUserPalette3 = (global::ELRONEX.Scba.G1.SystemConfiguration.TicPalettes) input.readEnum();
              break;
            }
            case 32: {
              _TicUserPalettes.ticUserPalette4 = (global::ELRONEX.Scba.G1.SystemConfiguration.TicPalettes) input.readEnum();
              break;
            }
            case 40: {
              _TicUserPalettes.ticUserPalette5 = (global::ELRONEX.Scba.G1.SystemConfiguration.TicPalettes) input.readEnum();
              break;
            }
            // Any other key goes to ParseUnknownField instead of a slot. For example, key 10
            // (field 1 sent with wire type 2) lands here, not in case 8.
            default: {
              _TicUserPalettes.ParseUnknownField(tag, input);
              break;
            }
          }
        }
        return _TicUserPalettes;
      }
      /// <summary>
      /// Adapts the private parser to MessageBuilder&lt;T&gt;. That builder type is what
      /// readMessage takes when it decodes an embedded message, as TocResponse does with
      /// TocEntryBuilder.
      /// </summary>
      public sealed class TicUserPalettesBuilder : pb::MessageBuilder<TicUserPalettes> {
        
        protected override TicUserPalettes Parse(pb::CodedInputStream input) {
          return TicUserPalettes.ParseTicUserPalettes(input);
        }
      }
    }
    /// <summary>
    /// The same adapter for the outer SystemConfiguration message, routing Parse to
    /// ParseSystemConfiguration.
    /// </summary>
    public sealed class SystemConfigurationBuilder : pb::MessageBuilder<SystemConfiguration> {
      protected override SystemConfiguration Parse(pb::CodedInputStream input) {
        return SystemConfiguration.ParseSystemConfiguration(input);
      }
    }
    #endregion NestedTypes

    #region Enums
    /// <summary>
    /// An (int) cast yields the number assigned to a member, not its position or name. For any of
    /// these enums that gets encoded, those numbers must stay fixed for existing data to keep its
    /// meaning.
    /// </summary>
    public enum ApprovalSettingType {
      APPROV_NFPA_1981_1982_Y2013 = 0,
      APPROV_BLACKHAWK = 1,
      APPROV_GA_401_Y2002 = 2,
      APPROV_BS_10999_Y2010 = 3,
      APPROV_EN_137 = 4,
      APPROV_NFPA_1981_1982_Y2018 = 5,
    }

    public enum AudioFilterType {
      AUDIO_AUTO_DEFAULT = 0,
      AUDIO_FEEDBACK = 1,
      AUDIO_BLUETOOTH = 2,
      AUDIO_COMBO_A = 3,
      AUDIO_COMBO_B = 4,
    }

    public enum BacklightTiltBehaviorType {
      BACKLIGHT_TILT_NEVER = 0,
      BACKLIGHT_TILT_TIMEOUT = 1,
      BACKLIGHT_TILT_ALWAYS = 2,
    }

    public enum BacklightTiltDownBehaviorType {
      BACKLIGHT_TILT_DOWN_NEVER = 0,
      BACKLIGHT_TILT_DOWN_TIMEOUT = 1,
      BACKLIGHT_TILT_DOWN_ALWAYS = 2,
    }

    public enum HudDisplayModeType {
      HUD_MODE_AUTO_REFRESH = 0,
      HUD_MODE_CONTINUOUS = 1,
      HUD_MODE_INTERMITTENT = 2,
      HUD_MODE_OSCILLATE = 3,
      HUD_MODE_INTERMITTANT_MEDIUM_BLINK = 4,
    }

    public enum LowPressureAlarmThresholdType {
      LOW_ALARM_PERCENT25 = 0,
      LOW_ALARM_PERCENT33 = 1,
      LOW_ALARM_BAR55 = 2,
    }

    public enum MediumPressureAlarmThresholdType {
      MEDIUM_ALARM_PERCENT50 = 0,
      MEDIUM_ALARM_PERCENT66 = 1,
      MEDIUM_ALARM_PERCENT_DUAL = 2,
      MEDIUM_ALARM_BAR100 = 3,
      MEDIUM_ALARM_BAR150 = 4,
      MEDIUM_ALARM_BAR_DUAL = 5,
    }

    public enum MediumPressureSoundType {
      MEDIUM_PRESSURE_TYPE_SOUND_ONCE = 0,
      MEDIUM_PRESSURE_TYPE_SOUND_CONTINUOUS = 1,
    }

    public enum ModulesPresent {
      MODULES_PM = 0,
      MODULES_PM_CM = 1,
      MODULES_PM_SSM = 2,
      MODULES_PM_CM_SSM = 3,
    }

    public enum OperationalState {
      DISABLED = 0,
      ENABLED = 1,
    }

    public enum PressureLightThresholdType {
      PRESSURE_LIGHT_LOW = 0,
      PRESSURE_LIGHT_MEDIUM = 1,
    }

    public enum PressureTimeRemainingType {
      PRESSURE_TIME_REMAINING_EMPTY = 0,
      PRESSURE_TIME_REMAINING_LOW_ALARM = 1,
      PRESSURE_TIME_REMAINING_MEDIUM_ALARM = 2,
    }

    public enum PressureUnitsType {
      PRESSURE_UNITS_BAR = 0,
      PRESSURE_UNITS_PSI = 1,
      PRESSURE_UNITS_MPA = 2,
    }

    public enum ScreenContent {
      SCREEN_PRESSURE_TIMEREMAINING = 0,
      SCREEN_PRESSURE_TIMEONAIR = 1,
      SCREEN_TIMEREMAINING_PRESSURE = 2,
      SCREEN_TIMEREMAINING_TIMEONAIR = 3,
      SCREEN_TIMEONAIR_PRESSURE = 4,
      SCREEN_TIMEONAIR_TIMEREMAINING = 5,
      SCREEN_PRESSURE_NONE = 6,
      SCREEN_TIMEREMAINING_NONE = 7,
      SCREEN_TIMEONAIR_NONE = 8,
    }

    public enum TagPurposePriority {
      TAG_PURPOSE_PRIORITY_ASSIGNMENT = 0,
      TAG_PURPOSE_PRIORITY_TASK = 1,
    }

    public enum TagTypePriority {
      TAG_PRIORITY_RESOURCEASSIGNMENT = 0,
      TAG_PRIORITY_PERSONNEL = 1,
    }

    public enum TemperatureUnitsType {
      TEMPERATURE_UNITS_FAHRENHEIT = 0,
      TEMPERATURE_UNITS_CELSIUS = 1,
    }

    public enum ThermalAlarmType {
      THERMAL_ALARM_TYPE_PRIMARY = 0,
      THERMAL_ALARM_TYPE_SECONDARY = 1,
    }

    /// <summary>
    /// These are the integers that TicUserPalettes writes with writeEnum and casts back when
    /// parsing. Renumbering a member changes how palettes that are already encoded are read.
    /// </summary>
    public enum TicPalettes {
      TIC_PALETTE_WHITE_HOT = 0,
      TIC_PALETTE_BLACK_HOT = 1,
      TIC_PALETTE_GLOW = 2,
      TIC_PALETTE_COOL = 3,
      TIC_PALETTE_IRON = 4,
      TIC_PALETTE_GLORY = 5,
      TIC_PALETTE_TYRIAN = 6,
      TIC_PALETTE_COLDEST = 7,
      TIC_PALETTE_FIRE_ICE = 8,
      TIC_PALETTE_HOT_IRON = 9,
      TIC_PALETTE_HOT_BLUE = 10,
      TIC_PALETTE_HOTTEST = 11,
      TIC_PALETTE_ICE = 12,
      TIC_PALETTE_JET = 13,
      TIC_PALETTE_PET = 14,
      TIC_PALETTE_RED = 15,
      TIC_PALETTE_RED_HOT = 16,
      TIC_PALETTE_ROYAL = 17,
      TIC_PALETTE_SEPIA = 18,
      TIC_PALETTE_SMART = 19,
      TIC_PALETTE_SPECTRUM = 20,
      TIC_PALETTE_YELLOW_HOT = 21,
    }

    public enum TicTurnOnOptions {
      TIC_TURNON_DISABLED = 0,
      TIC_TURNON_ENABLED = 1,
    }

    public enum TrainingModeType {
      TRAINING_DISABLED = 0,
      TRAINING_PASS_DELAY = 1,
      TRAINING_EVAC = 2,
      TRAINING_BATTERY = 3,
      TRAINING_TEMPERATURE = 4,
      TRAINING_NO_PASS = 5,
    }

    public enum VoiceAmplificationType {
      VOICE_NEVER_AMPLIFY = 0,
      VOICE_AUTO_AMPLIFY = 1,
      VOICE_ALWAYS_AMPLIFY = 2,
      VOICE_ALWAYS_WHEN_DONNED = 3,
    }

    #endregion
    
  }
  #endregion
  
}

#endregion Designer generated code
