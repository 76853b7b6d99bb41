/*
 * Setting identifiers whose low byte selects a group and whose high byte numbers the setting
 * within it: configuration settings end in 0x00 and runtime settings end in 0x02, and index 0 of
 * each group names that group's structure version. The lowercase names are aliases that add no
 * numbers, so each one compares equal to its uppercase counterpart.
 */
namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "SLSSettingsType")]
    public enum SLSSettingsType
    {
        // config data  - 0x0000
        [global::ProtoBuf.ProtoEnum(Name = "VERSION_OF_CONFIG_DATA_STRUCTURE", Value = 0)]
        VERSION_OF_CONFIG_DATA_STRUCTURE = 0,

        /// <summary>
        /// Configuration entries are index × 0x0100 with a zero low byte; this one is 1 × 0x0100 =
        /// 256, and each later entry adds another 256.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "DURATION_OF_STAND_BY_IN_MSEC", Value = 1 * 0x0100)]
        DURATION_OF_STAND_BY_IN_MSEC = 1 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "DURATION_OF_WAKE_UP_IN_MSEC", Value = 2 * 0x0100)]
        DURATION_OF_WAKE_UP_IN_MSEC = 2 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "DIVISOR_TO_INDICATE_WAKE_UP", Value = 3 * 0x0100)]
        DIVISOR_TO_INDICATE_WAKE_UP = 3 * 0x0100,

        [global::ProtoBuf.ProtoEnum(Name = "MIN_REQUIRED_SUPPLY_VOLTAGE_IN_MV", Value = 4 * 0x0100)]
        MIN_REQUIRED_SUPPLY_VOLTAGE_IN_MV = 4 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "SUPPLY_VOLTAGE_THRESHOLD_IN_MV", Value = 5 * 0x0100)]
        SUPPLY_VOLTAGE_THRESHOLD_IN_MV = 5 * 0x0100,

        /// <summary>
        /// Index 6 gives 6 × 0x0100 = 1536 = 0x0600, so the high byte 0x06 carries the index.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "TEMPERATURE_WARNING_THRESHOLD_IN_CELSIUS", Value = 6 * 0x0100)]
        TEMPERATURE_WARNING_THRESHOLD_IN_CELSIUS = 6 * 0x0100,

        [global::ProtoBuf.ProtoEnum(Name = "TIME_BEFORE_MOTION_PRE_ALARM_IN_MSEC", Value = 7 * 0x0100)]
        TIME_BEFORE_MOTION_PRE_ALARM_IN_MSEC = 7 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "TIME_BEFORE_MOTION_FULL_ALARM_IN_MSEC", Value = 8 * 0x0100)]
        TIME_BEFORE_MOTION_FULL_ALARM_IN_MSEC = 8 * 0x0100,

        /// <summary>
        /// Index 9 gives 9 × 0x0100 = 0x0900 = 2304.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "MIN_REQUIRED_PRESSURE_TO_START_IN_BAR", Value = 9 * 0x0100)]
        MIN_REQUIRED_PRESSURE_TO_START_IN_BAR = 9 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "MAX_ALLOWED_PRESSURE_FOR_STANDBY_IN_BAR", Value = 10 * 0x0100)]
        MAX_ALLOWED_PRESSURE_FOR_STANDBY_IN_BAR = 10 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "PRESSURE_ALARM_THRESHOLD_IN_BAR", Value = 11 * 0x0100)]
        PRESSURE_ALARM_THRESHOLD_IN_BAR = 11 * 0x0100,

        /// <summary>
        /// Indices 12 and 13 give 0x0C00 = 3072 and 0x0D00 = 3328.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "PRESSURE_LOW_THRESHOLD_IN_BAR", Value = 12 * 0x0100)]
        PRESSURE_LOW_THRESHOLD_IN_BAR = 12 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "PRESSURE_MEDIUM_THRESHOLD_IN_BAR", Value = 13 * 0x0100)]
        PRESSURE_MEDIUM_THRESHOLD_IN_BAR = 13 * 0x0100,

        [global::ProtoBuf.ProtoEnum(Name = "BACKLIGHT_LOW_THRESHOLD_IN_BAR", Value = 14 * 0x0100)]
        BACKLIGHT_LOW_THRESHOLD_IN_BAR = 14 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "BACKLIGHT_MEDIUM_THRESHOLD_IN_BAR", Value = 15 * 0x0100)]
        BACKLIGHT_MEDIUM_THRESHOLD_IN_BAR = 15 * 0x0100,

        /// <summary>
        /// Indices 16 to 19 give 0x1000 to 0x1300, that is 4096 to 4864.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "SCBA_CHECK_THRESHOLD_IN_BAR", Value = 16 * 0x0100)]
        SCBA_CHECK_THRESHOLD_IN_BAR = 16 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "SCBA_CHECK_TIME_WINDOW_TO_START_IN_SEC", Value = 17 * 0x0100)]
        SCBA_CHECK_TIME_WINDOW_TO_START_IN_SEC = 17 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "SCBA_CHECK_DURATION_IN_MSEC", Value = 18 * 0x0100)]
        SCBA_CHECK_DURATION_IN_MSEC = 18 * 0x0100,
        [global::ProtoBuf.ProtoEnum(Name = "SCBA_CHECK_ALLOW_PRESSURE_DROP_IN_BAR", Value = 19 * 0x0100)]
        SCBA_CHECK_ALLOW_PRESSURE_DROP_IN_BAR = 19 * 0x0100,
        
        /// <summary>
        /// Index 20 gives 20 × 0x0100 = 0x1400 = 5120, the highest configuration value here; its
        /// low byte is still 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "BACKLIGHT_MAX_TIMEOUT_IN_MSEC", Value = 20*0x0100)]
        BACKLIGHT_MAX_TIMEOUT_IN_MSEC = 20 * 0x0100,
        
        
        // runtime data - 0x0002
        [global::ProtoBuf.ProtoEnum(Name = "VERSION_OF_RUNTIME_DATA_STRUCTURE", Value = 0x02)]
        VERSION_OF_RUNTIME_DATA_STRUCTURE = 0x02,
        /// <summary>
        /// Runtime entries add the group tag 0x02 to index × 0x0100: 0x0100 + 0x02 = 0x0102 = 258,
        /// so they never collide with configuration values, whose low byte is zero, and the runtime
        /// version entry sits at index 0 as plain 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "SCOUT_MODE_WORKING_TIME_IN_SEC", Value = 0x0100 + 0x02)]
        SCOUT_MODE_WORKING_TIME_IN_SEC = 0x0100 + 0x02,
        [global::ProtoBuf.ProtoEnum(Name = "SCOUT_MODE_PRESSURIZED_TIME_IN_SEC", Value = 0x0200 + 0x02)]
        SCOUT_MODE_PRESSURIZED_TIME_IN_SEC = 0x0200 + 0x02,
        [global::ProtoBuf.ProtoEnum(Name = "MAX_DETECTED_PRESSURE_IN_BAR", Value = 0x0300 + 0x02)]
        MAX_DETECTED_PRESSURE_IN_BAR = 0x0300 + 0x02,
        /// <summary>
        /// Runtime index 4 gives 0x0400 + 0x02 = 0x0402 = 1026, two above the configuration entry
        /// MIN_REQUIRED_SUPPLY_VOLTAGE_IN_MV at 0x0400.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "LAST_INCIDENT_SEQUENCE_NUMBER", Value = 0x0400 + 0x02)]
        LAST_INCIDENT_SEQUENCE_NUMBER = 0x0400 + 0x02,
        /// <summary>
        /// These aliases carry no ProtoEnum attribute and reuse the value of the uppercase member
        /// they name, so a value cast from 0x0E00 = 3584 equals both BACKLIGHT_LOW_THRESHOLD_IN_BAR
        /// and backlight_low_threshold_in_bar.
        /// </summary>
        backlight_low_threshold_in_bar = BACKLIGHT_LOW_THRESHOLD_IN_BAR,
        backlight_max_timeout_in_msec = BACKLIGHT_MAX_TIMEOUT_IN_MSEC,
        backlight_medium_threshold_in_bar = BACKLIGHT_MEDIUM_THRESHOLD_IN_BAR,
        max_allowed_pressure_for_standby_in_bar = MAX_ALLOWED_PRESSURE_FOR_STANDBY_IN_BAR,
        max_detected_pressure_in_bar = MAX_DETECTED_PRESSURE_IN_BAR,
        min_required_pressure_to_start_in_bar = MIN_REQUIRED_PRESSURE_TO_START_IN_BAR,
        min_required_supply_voltage_in_mv = MIN_REQUIRED_SUPPLY_VOLTAGE_IN_MV,
        pressure_alarm_threshold_in_bar = PRESSURE_ALARM_THRESHOLD_IN_BAR,
        pressure_low_threshold_in_bar = PRESSURE_LOW_THRESHOLD_IN_BAR,
        pressure_medium_threshold_in_bar = PRESSURE_MEDIUM_THRESHOLD_IN_BAR,
        scba_check_allow_pressure_drop_in_bar = SCBA_CHECK_ALLOW_PRESSURE_DROP_IN_BAR,
        scba_check_duration_in_msec = SCBA_CHECK_DURATION_IN_MSEC,
        scba_check_threshold_in_bar = SCBA_CHECK_THRESHOLD_IN_BAR,
        scba_check_time_window_to_start_in_sec = SCBA_CHECK_TIME_WINDOW_TO_START_IN_SEC,
        scout_mode_pressurized_time_in_sec = SCOUT_MODE_PRESSURIZED_TIME_IN_SEC,
        scout_mode_working_time_in_sec = SCOUT_MODE_WORKING_TIME_IN_SEC,
        supply_voltage_threshold_in_mv = SUPPLY_VOLTAGE_THRESHOLD_IN_MV,
        temperature_warning_threshold_in_celsius = TEMPERATURE_WARNING_THRESHOLD_IN_CELSIUS,
        /// <summary>
        /// These two aliases are worded differently from their targets: they map to
        /// TIME_BEFORE_MOTION_PRE_ALARM_IN_MSEC at 0x0700 and TIME_BEFORE_MOTION_FULL_ALARM_IN_MSEC
        /// at 0x0800.
        /// </summary>
        motion_detection_pre_alarm_in_msec = TIME_BEFORE_MOTION_PRE_ALARM_IN_MSEC,
        motion_detection_full_alarm_in_msec = TIME_BEFORE_MOTION_FULL_ALARM_IN_MSEC,
    }
}
