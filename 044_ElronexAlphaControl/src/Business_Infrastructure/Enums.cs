/*
 * Internal state enums for alarms, connections, links, the magnetic key and incident location. In
 * every enum the first member is zero, which is the value of an unset field.
 */
namespace Elronex.AlphaControl.Business_Infrastructure
{
    internal enum AlarmState
    {
        NoAlarm = 0,
        Alarm,
        AlarmAcknowledged
    }

    /// <summary>
    /// Ends in a remote confirmation where AlarmState ends in an acknowledgement.
    /// </summary>
    internal enum AlarmStateRemotelyConfirmable
    {
        NoAlarm = 0,
        Alarm,
        AlarmRemotelyConfirmed
    }

    internal enum AltairConnectionState
    {
        Disconnected = 0,
        Connecting,
        Connected
    }

    internal enum FailureState
    {
        NoFailure = 0,
        Failure,
        FailureAcknowledged
    }

    internal enum IncidentLocationReachedState
    {
        IncidentLocationNotReached = 0,
        IncidentLocationReached,
        IncidentLocationLeaved
    }

    /// <summary>
    /// Adds Searching and Disconnecting stages beside those in AltairConnectionState.
    /// </summary>
    internal enum LrrConnectionState
    {
        Disconnected = 0,
        Searching,
        Connecting,
        Connected,
        Disconnecting
    }

    /// <summary>
    /// Repeater is a link state of its own, separate from Link.
    /// </summary>
    internal enum LrrLinkState
    {
        NoLink = 0,
        Link,
        Repeater
    }

    /// <summary>
    /// Unknown is the implicit zero. The other members pair key presence with which alarm detection
    /// is active.
    /// </summary>
    internal enum MagneticKeyState
    {
        Unknown,
        KeyPresentMotionAlarmDetectionDisabledOtherAlarmsEnabled,
        KeyAbsentAllAlarmDetectionEnabled,
        KeyPresentPiezoInMuteState
    }

    /// <summary>
    /// PreAlarm comes between NoAlarm and Alarm. The last stage matches
    /// AlarmStateRemotelyConfirmable.
    /// </summary>
    internal enum MotionAlarmState
    {
        NoAlarm = 0,
        PreAlarm,
        Alarm,
        AlarmRemotelyConfirmed
    }

    /// <summary>
    /// Above-shutdown pressure is its own value, apart from plain below-alarm-level pressure.
    /// </summary>
    internal enum SystemPressureAlarmState
    {
        NoAlarm = 0,
        PressureBelowAlarmLevel,
        PressureBelowAlarmLevelButAboveShutdownPressure,
        PressureBelowAlarmLevelAcknowledged
    }

    /// <summary>
    /// Three alarm causes share one acknowledged value, so that value does not record which cause
    /// was acknowledged.
    /// </summary>
    internal enum OverhaulAlarmState
    {
        NoAlarm = 0,
        AlarmServiceTimeExpired,
        AlarmHoursUnderPressure,
        AlarmRtcNotSet,
        AlarmAcknowledged
    }
}
