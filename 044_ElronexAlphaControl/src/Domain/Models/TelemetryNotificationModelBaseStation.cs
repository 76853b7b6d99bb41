/*
 * Adapts a base station notification into the shared notification model, reading id, time,
 * severity and type from the notification. The display name comes from a constructor argument
 * rather than from the notification, so the caller must supply it. Details, additional details and
 * sound are always null, and every notification maps to one fixed alarm setting id whatever its
 * type.
 */
using System;
using Elronex.AlphaControl.Domain.Utility;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using ITelemetryService = Elronex.A2.Core.Telemetry.ITelemetryService;

namespace Elronex.AlphaControl.Domain.Models
{
    public class TelemetryNotificationModelBaseStation : TelemetryNotificationBase
    {
        /// <summary>
        /// Set once in the constructor and returned as ItemName.
        /// </summary>
        private readonly string _baseStationName;
        protected IBaseStationNotification BaseStationNotification => (IBaseStationNotification)Notification;

        public TelemetryNotificationModelBaseStation(IBaseStationNotification notification, string baseStationName, ITelemetryService telemetryService, IIoC ioC) : base(telemetryService, ioC)
        {
            Notification = notification;
            _baseStationName = baseStationName;
        }

        public override Guid Id => BaseStationNotification.Id;

        public override DateTime CreatedAt => BaseStationNotification.CreatedAt;

        /// <summary>
        /// PowerLost reports the supply voltage loss message; unlisted types fall back to the enum
        /// member name.
        /// </summary>
        public override string Message
        {
            get
            {
                switch (BaseStationNotification.NotificationType)
                {
                    case BaseStationNotificationType.PowerLost:
                        return Resources.TelemetryAlarmBaseSupplyVoltageLost;
                    case BaseStationNotificationType.BatteryLow:
                        return Resources.TelemetryAlarmBaseBatteryLow;
                    case BaseStationNotificationType.UsbConnectionLost:
                        return Resources.TelemetryAlarmBaseUsbConnectionLost;
                    case BaseStationNotificationType.NetworkConnectionLost:
                        return Resources.TelemetryAlarmBaseNetworkConnectionLost;
                    default:
                        return BaseStationNotification.NotificationType.ToString();
                }
            }
        }

        public override string ItemName => _baseStationName;

        public override string Details => null;

        public override string AdditionalDetails => null;

        public override Severity Severity => BaseStationNotification.Severity;

        public override string Sound => null;

        /// <summary>
        /// Returns the same id for every notification type, so all base station alarms share one
        /// alarm setting.
        /// </summary>
        protected override Guid GetDatabaseAlarmSettingId()
        {
            return new Guid("00000000-0000-0000-0000-000000000008");
        }
    }
}
