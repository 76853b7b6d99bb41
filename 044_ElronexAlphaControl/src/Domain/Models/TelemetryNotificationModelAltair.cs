/*
 * Adapts an Altair notification from telemetry into the shared notification model: it exposes the
 * notification's id, time, Icm, team and severity, turns its type into a localized message, and
 * builds detail text from the sensor reading or the Icm's Altair peripheral. The constructor
 * stores the notification in the base Notification property, and the type-specific accessors read
 * it back through the AltairNotification cast, so the stored object must stay an
 * IAltairNotification. GetDatabaseAlarmSettingId chooses one of two fixed ids by notification
 * type.
 */
using System;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Extensions;
using Elronex.AlphaControl.Domain.Utility;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library;
using Elronex.Library.Extensions;
using IIcm = Elronex.AlphaService.Telemetry.Devices.IIcm;
using ITelemetryService = Elronex.A2.Core.Telemetry.ITelemetryService;

namespace Elronex.AlphaControl.Domain.Models
{
    public class TelemetryNotificationModelAltair : TelemetryNotificationBase
    {
        protected IAltairNotification AltairNotification => (IAltairNotification) Notification;

        public TelemetryNotificationModelAltair(IAltairNotification notification, ITelemetryService telemetryService, IIoC ioC) : base(telemetryService, ioC)
        {
            Notification = notification;
        }

        public override Guid Id => Notification.Id;

        public override DateTime CreatedAt => Notification.CreatedAt;

        public IIcm Icm => AltairNotification.Icm;
        public ITeam Team => AltairNotification.Team;
        public AltairNotificationType NotificationType => AltairNotification.NotificationType;

        /// <summary>
        /// Types without a resource string fall back to the enum member name, so a new type still
        /// shows readable text instead of failing. LackOfMotionAlarm shares the motion-or-instant
        /// message.
        /// </summary>
        public override string Message
        {
            get
            {
                switch (AltairNotification.NotificationType)
                {
                    case AltairNotificationType.BatteryLow:
                        return Resources.TelemetryAlarmAltairBatteryLow;
                    case AltairNotificationType.PumpFailure:
                        return Resources.TelemetryAlarmAltairPumpFailure;
                    case AltairNotificationType.SensorSignalFailure:
                        return Resources.TelemetryAlarmAltairSensorSignalFailure;
                    case AltairNotificationType.SensorHighAlarm:
                        return Resources.TelemetryAlarmAltairSensorHighAlarm;
                    case AltairNotificationType.SensorLowAlarm:
                        return Resources.TelemetryAlarmAltairSensorLowAlarm;
                    case AltairNotificationType.LackOfMotionAlarm:
                        return Resources.TelemetryAlarmAltairMotionOrInstantAlarm;
                    case AltairNotificationType.Lost:
                        return Resources.TelemetryAltairStateLost;
                    default:
                        return AltairNotification.NotificationType.ToString();
                }
            }
        }

        /// <summary>
        /// Null when the notification has no team.
        /// </summary>
        public override string ItemName => AltairNotification.Team?.Name;

        public override string Details
        {
            get
            {
                // Sensor details take priority; the Icm branch is tried only when no sensor is
                // attached.
                if (AltairNotification.Sensor != null)
                {
                    // The gas data provider is resolved from the service locator on every read of
                    // Details.
                    var gasDataProvider = ServiceLocator.Instance.Resolve<ITelemetryAltairGasData>();

                    // A null GasType becomes the enum's default value; if the provider knows no
                    // gas for that type, Details is null.
                    var gasData = gasDataProvider.GasDataByType(AltairNotification.Sensor.GasType.GetValueOrDefault());
                    return gasData != null ? $"{gasData.Name} {gasData.ShortFormat(AltairNotification.Sensor.RawValue)}" : null;
                }
                if (AltairNotification.Icm != null)
                {
                    // Takes the first peripheral that is an IAltair and labels it with a common
                    // Altair name and its SerialId; null when the Icm has none.
                    var altairDevice = AltairNotification.Icm.Peripherals.FirstOfTypeOrNull<IAltair>();
                    return altairDevice != null ? $"{Resources.TelemetryAltairNameCommon} {altairDevice.SerialId}" : null;
                }

                return null;
            }
        }

        public override string AdditionalDetails => AltairNotification.Icm?.GetNameForDisplay();
        public override Severity Severity => AltairNotification.Severity;

        protected override Guid GetDatabaseAlarmSettingId()
        {
            var gasId = new Guid("00000000-0000-0000-0000-00000000000A");
            var icmId = new Guid("00000000-0000-0000-0000-00000000000B");
            
            // BatteryLow and PumpFailure share one id and the other five listed types share the
            // other; unlike Message there is no fallback, so any unlisted type throws
            // ArgumentOutOfRangeException.
            switch (NotificationType)
            {
                case AltairNotificationType.BatteryLow:
                    return gasId;
                case AltairNotificationType.PumpFailure:
                    return gasId;
                case AltairNotificationType.SensorSignalFailure:
                    return icmId;
                case AltairNotificationType.SensorHighAlarm:
                    return icmId;
                case AltairNotificationType.SensorLowAlarm:
                    return icmId;
                case AltairNotificationType.LackOfMotionAlarm:
                    return icmId;
                case AltairNotificationType.Lost:
                    return icmId;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override string Sound => null;
    }
}
