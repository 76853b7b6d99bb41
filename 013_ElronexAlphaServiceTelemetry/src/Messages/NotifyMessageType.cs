/*
 * Defines the enumerations exchanged as Protocol Buffers values through protobuf-net. One enum
 * lists the kinds of notification message; the others describe Icm, Altair, Lunar and base-station
 * state, teams and notification severity. Each enum carries a ProtoContract name and each member a
 * ProtoEnum name and value, and here the attribute value equals the C# value for every member.
 * Every enum numbers its first member 0, so default(T) and a field left unset read as that first
 * member. Peers decode enums by number, so renumbering or reordering members changes what
 * already-encoded messages mean.
 */
namespace Elronex.AlphaService.Telemetry.Messages
{
using ProtoBuf;

/// <summary>
/// Notification kinds numbered 0 through 31 in declaration order. Only the first member has an
/// explicit value, so each later C# value is one more than the one before:
/// NOTIFY_WITHDRAWAL_ACKNOWLEDGED is 0 + 31 = 31, matching its attribute. Inserting a member
/// mid-list would shift every later C# value one away from its ProtoEnum value, so a new kind
/// belongs at the end with the next number.
/// </summary>
[ProtoContract(Name = "NotifyMessageType")]
public enum NotifyMessageType
{
    [ProtoEnum(Name="NOTIFY_DEVICE_NEW", Value=0)] 
    NOTIFY_DEVICE_NEW = 0, 
    [ProtoEnum(Name="NOTIFY_DEVICE_REMOVE", Value=1)]
    NOTIFY_DEVICE_REMOVE,
    [ProtoEnum(Name="NOTIFY_TEAM_CHANGE", Value=2)]
    NOTIFY_TEAM_CHANGE,
    [ProtoEnum(Name="NOTIFY_NAME_CHANGE", Value=3)]
    NOTIFY_NAME_CHANGE,
    [ProtoEnum(Name="NOTIFY_PRESSURE_CHANGE", Value=4)]
    NOTIFY_PRESSURE_CHANGE,
    [ProtoEnum(Name="NOTIFY_PRESSURE_ALARM_NONE", Value=5)]
    NOTIFY_PRESSURE_ALARM_NONE,
    [ProtoEnum(Name="NOTIFY_PRESSURE_ALARM", Value=6)]
    NOTIFY_PRESSURE_ALARM,
    [ProtoEnum(Name="NOTIFY_ALARM_MANDOWN", Value=7)]
    NOTIFY_ALARM_MANDOWN,
    [ProtoEnum(Name="NOTIFY_ALARM_MANDOWN_RESET", Value=8)]
    NOTIFY_ALARM_MANDOWN_RESET,
    [ProtoEnum(Name="NOTIFY_ALARM_MANUAL", Value=9)]
    NOTIFY_ALARM_MANUAL,
    [ProtoEnum(Name="NOTIFY_ALARM_MANUAL_RESET", Value=10)]
    NOTIFY_ALARM_MANUAL_RESET,
    [ProtoEnum(Name="NOTIFY_ALARM_BATTERY", Value=11)]
    NOTIFY_ALARM_BATTERY,
    [ProtoEnum(Name="NOTIFY_ALARM_REMAINING_TIME", Value=12)]
    NOTIFY_ALARM_REMAINING_TIME,
    [ProtoEnum(Name="NOTIFY_BATTERY_CHANGE", Value=13)]
    NOTIFY_BATTERY_CHANGE,
    [ProtoEnum(Name="NOTIFY_LINK_LOST_RADIO", Value=14)]
    NOTIFY_LINK_LOST_RADIO,
    [ProtoEnum(Name="NOTIFY_LINK_LOST_RADIO_RESET", Value=15)]
    NOTIFY_LINK_LOST_RADIO_RESET,
    [ProtoEnum(Name="NOTIFY_START_BREATHING", Value=16)]
    NOTIFY_START_BREATHING,
    [ProtoEnum(Name="NOTIFY_INCIDENT_STATE_NONE", Value=17)]
    NOTIFY_INCIDENT_STATE_NONE,
    [ProtoEnum(Name="NOTIFY_INCIDENT_STATE_ON_LOCATION", Value=18)]
    NOTIFY_INCIDENT_STATE_ON_LOCATION,
    [ProtoEnum(Name="NOTIFY_INCIDENT_STATE_ON_WAY_BACK", Value=19)]
    NOTIFY_INCIDENT_STATE_ON_WAY_BACK,
    [ProtoEnum(Name="NOTIFY_EVACUATION_NONE", Value=20)]
    NOTIFY_EVACUATION_NONE,
    [ProtoEnum(Name="NOTIFY_EVACUATION_REQUESTED", Value=21)]
    NOTIFY_EVACUATION_REQUESTED,
    [ProtoEnum(Name="NOTIFY_EVACUATION_RECEIVED", Value=22)]
    NOTIFY_EVACUATION_RECEIVED,
    [ProtoEnum(Name="NOTIFY_EVACUATION_CONFIRMED", Value=23)]
    NOTIFY_EVACUATION_CONFIRMED,
    [ProtoEnum(Name="NOTIFY_RELAYED", Value=24)]
    NOTIFY_RELAYED,
    [ProtoEnum(Name="NOTIFY_RELAYED_RESET", Value=25)]
    NOTIFY_RELAYED_RESET,
    [ProtoEnum(Name="NOTIFY_LINK_LOST_HUB", Value=26)]
    NOTIFY_LINK_LOST_HUB,
    [ProtoEnum(Name="NOTIFY_LINK_LOST_HUB_RESET", Value=27)]
    NOTIFY_LINK_LOST_HUB_RESET,
    [ProtoEnum(Name="NOTIFY_TIME_REMAINING_CHANGE", Value=28)]
    NOTIFY_TIME_REMAINING_CHANGE,
    [ProtoEnum(Name="NOTIFY_WITHDRAWAL_NONE", Value=29)]
    NOTIFY_WITHDRAWAL_NONE,
    [ProtoEnum(Name="NOTIFY_WITHDRAWAL_ALARM", Value=30)]
    NOTIFY_WITHDRAWAL_ALARM,
    [ProtoEnum(Name="NOTIFY_WITHDRAWAL_ACKNOWLEDGED", Value=31)]
    NOTIFY_WITHDRAWAL_ACKNOWLEDGED
};

/// <summary>
/// Kinds 0–6 are consecutive, while ALTAIR_NOTIFICATION_UNKNOWN is set explicitly to 999, leaving a
/// gap. A member added before it without an explicit value would take 7, and one added after it
/// would take 1000.
/// </summary>
[ProtoContract(Name = "TelemetryStateAltairNotificationType")]
public enum TelemetryStateAltairNotificationType
{
    [ProtoEnum(Name="ALTAIR_NOTIFICATION_BATTERY_LOW", Value=0)]
    ALTAIR_NOTIFICATION_BATTERY_LOW = 0,
    [ProtoEnum(Name="ALTAIR_NOTIFICATION_PUMP_FAILURE", Value=1)]
    ALTAIR_NOTIFICATION_PUMP_FAILURE,
    [ProtoEnum(Name="ALTAIR_NOTIFICATION_SENSOR_SIGNAL_FAILURE", Value=2)]
    ALTAIR_NOTIFICATION_SENSOR_SIGNAL_FAILURE,
    [ProtoEnum(Name="ALTAIR_NOTIFICATION_SENSOR_HIGH_ALARM", Value=3)]
    ALTAIR_NOTIFICATION_SENSOR_HIGH_ALARM,
    [ProtoEnum(Name="ALTAIR_NOTIFICATION_SENSOR_LOW_ALARM", Value=4)]
    ALTAIR_NOTIFICATION_SENSOR_LOW_ALARM,
    [ProtoEnum(Name="ALTAIR_NOTIFICATION_LACK_OF_MOTION_ALARM", Value=5)]
    ALTAIR_NOTIFICATION_LACK_OF_MOTION_ALARM,
    [ProtoEnum(Name="ALTAIR_NOTIFICATION_LOST", Value=6)]
    ALTAIR_NOTIFICATION_LOST,
    [ProtoEnum(Name="ALTAIR_NOTIFICATION_UNKNOWN", Value=999)]
    ALTAIR_NOTIFICATION_UNKNOWN = 999
};

/// <summary>
/// ALTAIR_ALARM_NONE is 0, so default(T) is the no-alarm value.
/// </summary>
[ProtoContract(Name = "TelemetryStateAltairSensorAlarm")]
public enum TelemetryStateAltairSensorAlarm
{
    [ProtoEnum(Name="ALTAIR_ALARM_NONE", Value=0)]
    ALTAIR_ALARM_NONE = 0,
    [ProtoEnum(Name="ALTAIR_ALARM_LOW_ALARM", Value=1)]
    ALTAIR_ALARM_LOW_ALARM,
    [ProtoEnum(Name="ALTAIR_ALARM_HIGH_ALARM", Value=2)]
    ALTAIR_ALARM_HIGH_ALARM,
    [ProtoEnum(Name="ALTAIR_ALARM_SIGNAL_FAILURE", Value=3)]
    ALTAIR_ALARM_SIGNAL_FAILURE
};

/// <summary>
/// The zero member is ALTAIR_STATE_CONFIGURATION_MISSING, so an unset status reads as configuration
/// missing rather than measuring.
/// </summary>
[ProtoContract(Name = "TelemetryStateAltairStatus")]
public enum TelemetryStateAltairStatus
{
    [ProtoEnum(Name="ALTAIR_STATE_CONFIGURATION_MISSING", Value=0)]
    ALTAIR_STATE_CONFIGURATION_MISSING = 0,
    [ProtoEnum(Name="ALTAIR_STATE_WARMUP_MODE", Value=1)]
    ALTAIR_STATE_WARMUP_MODE,
    [ProtoEnum(Name="ALTAIR_STATE_MEASURING", Value=2)]
    ALTAIR_STATE_MEASURING,
    [ProtoEnum(Name="ALTAIR_STATE_CALIBRATING", Value=3)]
    ALTAIR_STATE_CALIBRATING
};

/// <summary>
/// Holds base-station kinds at 0–3 and Lunar kinds at 4–7. The Lunar numbers differ from
/// TelemetryStateBaseStationLunarAlarmTypes for the same word: LUNAR_NOTIFICATION_MANUAL is 7 but
/// LUNAR_ALARM_TYPES_MANUAL is 1, and MOTION is 6 against 2. Converting between the two enums
/// therefore needs a name-by-name mapping, not a cast.
/// </summary>
[ProtoContract(Name = "TelemetryStateBaseNotificationType")]
public enum TelemetryStateBaseNotificationType
{
    [ProtoEnum(Name="BASE_NOTIFICATION_POWER_LOST", Value=0)]
    BASE_NOTIFICATION_POWER_LOST = 0,
    [ProtoEnum(Name="BASE_NOTIFICATION_BATTERY_LOW", Value=1)]
    BASE_NOTIFICATION_BATTERY_LOW,
    [ProtoEnum(Name="BASE_NOTIFICATION_USB_LINK_LOST", Value=2)]
    BASE_NOTIFICATION_USB_LINK_LOST,
    [ProtoEnum(Name="BASE_NOTIFICATION_LAN_LINK_LOST", Value=3)]
    BASE_NOTIFICATION_LAN_LINK_LOST,
    [ProtoEnum(Name="LUNAR_NOTIFICATION_ERROR", Value=4)]
    LUNAR_NOTIFICATION_ERROR,
    [ProtoEnum(Name="LUNAR_NOTIFICATION_PREALARM", Value=5)]
    LUNAR_NOTIFICATION_PREALARM,
    [ProtoEnum(Name="LUNAR_NOTIFICATION_MOTION", Value=6)]
    LUNAR_NOTIFICATION_MOTION,
    [ProtoEnum(Name="LUNAR_NOTIFICATION_MANUAL", Value=7)]
    LUNAR_NOTIFICATION_MANUAL
};

/// <summary>
/// The explicit LUNAR_ALARM_TYPES_UNSPECIFIED at 0 keeps an unset value apart from every real type.
/// BATTERY_WARNING at 5 has no Lunar counterpart in TelemetryStateBaseNotificationType.
/// </summary>
[ProtoContract(Name = "TelemetryStateBaseStationLunarAlarmTypes")]
public enum TelemetryStateBaseStationLunarAlarmTypes
{
    [ProtoEnum(Name="LUNAR_ALARM_TYPES_UNSPECIFIED", Value=0)]
    LUNAR_ALARM_TYPES_UNSPECIFIED = 0,
    [ProtoEnum(Name="LUNAR_ALARM_TYPES_MANUAL", Value=1)]
    LUNAR_ALARM_TYPES_MANUAL,
    [ProtoEnum(Name="LUNAR_ALARM_TYPES_MOTION", Value=2)]
    LUNAR_ALARM_TYPES_MOTION,
    [ProtoEnum(Name="LUNAR_ALARM_TYPES_ERROR", Value=3)]
    LUNAR_ALARM_TYPES_ERROR,
    [ProtoEnum(Name="LUNAR_ALARM_TYPES_PREALARM", Value=4)]
    LUNAR_ALARM_TYPES_PREALARM,
    [ProtoEnum(Name="LUNAR_ALARM_TYPES_BATTERY_WARNING", Value=5)]
    LUNAR_ALARM_TYPES_BATTERY_WARNING
};

/// <summary>
/// BASE_CONNECTED is 0, so default(T) reads as connected. The two link-lost members match
/// LINK_LOST_USB and LINK_LOST_LAN in TelemetryStateIcmState by name, but their numbers are 1 and 2
/// instead of 3 and 4.
/// </summary>
[ProtoContract(Name = "TelemetryStateBaseStationState")]
public enum TelemetryStateBaseStationState
{
    [ProtoEnum(Name="BASE_CONNECTED", Value=0)]
    BASE_CONNECTED = 0,
    [ProtoEnum(Name="BASE_LINK_LOST_USB", Value=1)]
    BASE_LINK_LOST_USB,
    [ProtoEnum(Name="BASE_LINK_LOST_LAN", Value=2)]
    BASE_LINK_LOST_LAN
};

[ProtoContract(Name="TelemetryStateIcmAlphaMitterState")]
public enum TelemetryStateIcmAlphaMitterState
{
    [ProtoEnum(Name="ALPHAMITTER_NONE", Value=0)]
    ALPHAMITTER_NONE = 0,
    [ProtoEnum(Name="ALPHAMITTER_CONNECTED", Value=1)]
    ALPHAMITTER_CONNECTED,
    [ProtoEnum(Name="ALPHAMITTER_LOST", Value=2)]
    ALPHAMITTER_LOST
};

/// <summary>
/// An unset device type reads as DEVICE_TYPE_LEGACY (0).
/// </summary>
[ProtoContract(Name="TelemetryStateIcmDeviceType")]
public enum TelemetryStateIcmDeviceType
{
    [ProtoEnum(Name="DEVICE_TYPE_LEGACY", Value=0)]
    DEVICE_TYPE_LEGACY = 0,
    [ProtoEnum(Name="DEVICE_TYPE_G1_NEW_FIRMWARE", Value=1)]
    DEVICE_TYPE_G1_NEW_FIRMWARE,
    [ProtoEnum(Name="DEVICE_TYPE_M1", Value=2)]
    DEVICE_TYPE_M1,
    [ProtoEnum(Name="DEVICE_TYPE_LUNAR", Value=3)]
    DEVICE_TYPE_LUNAR
};

/// <summary>
/// NONE, REQUESTED, RECEIVED and CONFIRMED take 0–3, the same numbers as
/// TelemetryStateLunarEvacuation, so a cast between the two enums keeps the matching step.
/// </summary>
[ProtoContract(Name ="TelemetryStateIcmEvacuation")]
public enum TelemetryStateIcmEvacuation
{
    [ProtoEnum(Name="NONE", Value=0)]
    NONE = 0,
    [ProtoEnum(Name="REQUESTED", Value=1)]
    REQUESTED,
    [ProtoEnum(Name="RECEIVED", Value=2)]
    RECEIVED,
    [ProtoEnum(Name="CONFIRMED", Value=3)]
    CONFIRMED,
    /// <summary>
    /// EvacuationStarted is a second name for REQUESTED, with the same value 1 and no ProtoEnum
    /// attribute, so it is written and read as REQUESTED. Enum.ToString or Enum.GetName for value 1
    /// may return either name.
    /// </summary>
    EvacuationStarted = REQUESTED
};

/// <summary>
/// WITHDRAWAL_ALARM has no initializer, but as the first member it takes 0, matching its attribute.
/// </summary>
[ProtoContract(Name="TelemetryStateIcmEventType")]
public enum TelemetryStateIcmEventType
{
    [ProtoEnum(Name="WITHDRAWAL_ALARM", Value=0)]
    WITHDRAWAL_ALARM,
    [ProtoEnum(Name="WITHDRAWAL_ALARM_ACK", Value=1)]
    WITHDRAWAL_ALARM_ACK
};

[ProtoContract(Name="TelemetryStateIcmFunction")]
public enum TelemetryStateIcmFunction
{
    [ProtoEnum(Name="NORMAL", Value=0)]
    NORMAL = 0,
    [ProtoEnum(Name="BEEPER", Value=1)]
    BEEPER,
    [ProtoEnum(Name="COMPANION", Value=2)]
    COMPANION,
    [ProtoEnum(Name="REPEATER", Value=3)]
    REPEATER
};

/// <summary>
/// NONE (0) through FINISHED (5). NotifyMessageType has incident kinds only for NONE, ON_LOCATION
/// and ON_WAY_BACK, and a separate NOTIFY_START_BREATHING.
/// </summary>
[ProtoContract(Name="TelemetryStateIcmIncidentState")]
public enum TelemetryStateIcmIncidentState
{
    [ProtoEnum(Name="NONE", Value=0)]
    NONE = 0,
    [ProtoEnum(Name="ACTIVATED", Value=1)]
    ACTIVATED,
    [ProtoEnum(Name="STARTED_BREATHING", Value=2)]
    STARTED_BREATHING,
    [ProtoEnum(Name="ON_LOCATION", Value=3)]
    ON_LOCATION,
    [ProtoEnum(Name="ON_WAY_BACK", Value=4)]
    ON_WAY_BACK,
    [ProtoEnum(Name="FINISHED", Value=5)]
    FINISHED
};

[ProtoContract(Name="TelemetryStateIcmLogonState")]
public enum TelemetryStateIcmLogonState
{
    [ProtoEnum(Name="NEW_DEVICE", Value=0)]
    NEW_DEVICE = 0,
    [ProtoEnum(Name="PENDING", Value=1)]
    PENDING,
    [ProtoEnum(Name="COMPLETED", Value=2)]
    COMPLETED,
    /// <summary>
    /// LoggedOn is an alias for COMPLETED (2) without its own ProtoEnum attribute, so it serializes
    /// as COMPLETED.
    /// </summary>
    LoggedOn = COMPLETED
};

/// <summary>
/// LOW_BATTERY_ALARM is 0, so a notification whose type was never set reads as a low-battery alarm.
/// </summary>
[ProtoContract(Name="TelemetryStateIcmNotificationType")]
public enum TelemetryStateIcmNotificationType
{
    [ProtoEnum(Name="LOW_BATTERY_ALARM", Value=0)]
    LOW_BATTERY_ALARM = 0,
    [ProtoEnum(Name="TEMPERATURE_ALARM", Value=1)]
    TEMPERATURE_ALARM,
    [ProtoEnum(Name="RADIO_LINK_LOST", Value=2)]
    RADIO_LINK_LOST,
    [ProtoEnum(Name="LACK_OF_MOTION_ALARM", Value=3)]
    LACK_OF_MOTION_ALARM,
    [ProtoEnum(Name="MANUAL_ALARM", Value=4)]
    MANUAL_ALARM,
    [ProtoEnum(Name="PRESSURE_ALARM", Value=5)]
    PRESSURE_ALARM,
    [ProtoEnum(Name="REMAINING_TIME_ALARM", Value=6)]
    REMAINING_TIME_ALARM
};

/// <summary>
/// The explicit PAR_CHECK_UNSPECIFIED at 0 precedes PAR_CHECK_NONE at 1, so "unset" and "no check"
/// are separate values. The numbering 0–6 matches TelemetryStateLunarParCheck member for member.
/// </summary>
[ProtoContract(Name="TelemetryStateIcmParCheck")]
public enum TelemetryStateIcmParCheck
{
    [ProtoEnum(Name="PAR_CHECK_UNSPECIFIED", Value=0)]
    PAR_CHECK_UNSPECIFIED = 0,
    [ProtoEnum(Name="PAR_CHECK_NONE", Value=1)]
    PAR_CHECK_NONE,
    [ProtoEnum(Name="PAR_CHECK_REQUESTED", Value=2)]
    PAR_CHECK_REQUESTED,
    [ProtoEnum(Name="PAR_CHECK_RECEIVED", Value=3)]
    PAR_CHECK_RECEIVED,
    [ProtoEnum(Name="PAR_CHECK_CONFIRMED", Value=4)]
    PAR_CHECK_CONFIRMED,
    [ProtoEnum(Name="PAR_CHECK_CLEARED", Value=5)]
    PAR_CHECK_CLEARED,
    [ProtoEnum(Name="PAR_CHECK_NO_RESPONSE", Value=6)]
    PAR_CHECK_NO_RESPONSE
};

[ProtoContract(Name="TelemetryStateIcmPassAlarm")]
public enum TelemetryStateIcmPassAlarm
{
    [ProtoEnum(Name="NOTHING", Value=0)]
    NOTHING = 0,
    [ProtoEnum(Name="ACKNOWLEDGE_REQUESTED", Value=1)]
    ACKNOWLEDGE_REQUESTED,
    [ProtoEnum(Name="AWAITING_ACKNOWLEDGE", Value=2)]
    AWAITING_ACKNOWLEDGE,
    [ProtoEnum(Name="ACKNOWLEDGED", Value=3)]
    ACKNOWLEDGED,
    [ProtoEnum(Name="CONFIRMED_ON_BASE", Value=4)]
    CONFIRMED_ON_BASE
};

/// <summary>
/// CONNECTED is 0, so default(T) reads as connected; the three link-lost members take 2–4.
/// </summary>
[ProtoContract(Name="TelemetryStateIcmState")]
public enum TelemetryStateIcmState
{
    [ProtoEnum(Name="CONNECTED", Value=0)]
    CONNECTED = 0,
    [ProtoEnum(Name="LOGGED_OUT", Value=1)]
    LOGGED_OUT,
    [ProtoEnum(Name="LINK_LOST_LONG_RANGE", Value=2)]
    LINK_LOST_LONG_RANGE,
    [ProtoEnum(Name="LINK_LOST_USB", Value=3)]
    LINK_LOST_USB,
    [ProtoEnum(Name="LINK_LOST_LAN", Value=4)]
    LINK_LOST_LAN
};

[ProtoContract(Name="TelemetryStateLunarEvacuation")]
public enum TelemetryStateLunarEvacuation
{
    [ProtoEnum(Name="LUNAR_NONE", Value=0)]
    LUNAR_NONE = 0,
    [ProtoEnum(Name="LUNAR_REQUESTED", Value=1)]
    LUNAR_REQUESTED,
    [ProtoEnum(Name="LUNAR_RECEIVED", Value=2)]
    LUNAR_RECEIVED,
    [ProtoEnum(Name="LUNAR_CONFIRMED", Value=3)]
    LUNAR_CONFIRMED
};

[ProtoContract(Name="TelemetryStateLunarParCheck")]
public enum TelemetryStateLunarParCheck
{
    [ProtoEnum(Name="LUNAR_PAR_CHECK_UNSPECIFIED", Value=0)]
    LUNAR_PAR_CHECK_UNSPECIFIED = 0,
    [ProtoEnum(Name="LUNAR_PAR_CHECK_NONE", Value=1)]
    LUNAR_PAR_CHECK_NONE,
    [ProtoEnum(Name="LUNAR_PAR_CHECK_REQUESTED", Value=2)]
    LUNAR_PAR_CHECK_REQUESTED,
    [ProtoEnum(Name="LUNAR_PAR_CHECK_RECEIVED", Value=3)]
    LUNAR_PAR_CHECK_RECEIVED,
    [ProtoEnum(Name="LUNAR_PAR_CHECK_CONFIRMED", Value=4)]
    LUNAR_PAR_CHECK_CONFIRMED,
    [ProtoEnum(Name="LUNAR_PAR_CHECK_CLEARED", Value=5)]
    LUNAR_PAR_CHECK_CLEARED,
    [ProtoEnum(Name="LUNAR_PAR_CHECK_NO_RESPONSE", Value=6)]
    LUNAR_PAR_CHECK_NO_RESPONSE
};

/// <summary>
/// PARTIMER_ELAPSED is the only member and has value 0, so any unset team notification type reads
/// as it.
/// </summary>
[ProtoContract(Name="TelemetryStateTeamNotificationType")]
public enum TelemetryStateTeamNotificationType
{
    [ProtoEnum(Name="PARTIMER_ELAPSED", Value=0)]
    PARTIMER_ELAPSED = 0
};


/// <summary>
/// Severity levels are numbered 0–2 in the order INFORMATION, WARNING, ALARM, so numeric
/// comparisons follow that order.
/// </summary>
[ProtoContract(Name="TelemetryNotificationSeverity")]
public enum TelemetryNotificationSeverity
{
    [ProtoEnum(Name="INFORMATION", Value=0)]
    INFORMATION = 0,
    [ProtoEnum(Name="WARNING", Value=1)]
    WARNING,
    [ProtoEnum(Name="ALARM", Value=2)]
    ALARM
};

}
