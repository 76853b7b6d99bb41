/*
 * Adapts telemetry notifications from the telemetry service into list items that can be shown,
 * reminded, confirmed and removed. The abstract base holds the shared state: reminder and ordering
 * dates, confirmation, and the alarm setting. Each item loads that setting lazily from a static
 * cache keyed by setting record id, and the cache fills from the database the first time any item
 * asks for a record. Two subclasses wrap ICM and team notifications and supply message text,
 * details, severity and the setting record id. Reading Settings also decides CanRemove, and
 * Confirm stamps the underlying notification with the current user, resolved through the IoC
 * container.
 */
#nullable enable

using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain.Extensions;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.Library.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.AlphaControl.Domain.Models
{
    public abstract class TelemetryNotificationBase : ITelemetryNotificationModel
    {
        /// <summary>
        /// Shared by every notification instance and guarded by a lock on itself. A record missing
        /// from the database is stored as null, so it is not queried again.
        /// </summary>
        private static readonly IDictionary<Guid, AlarmSetting> _alarmSettingsBuffer =
            new Dictionary<Guid, AlarmSetting>();

        private DateTime? _orderDate;
        private DateTime? _remindDate;
        protected IIoC _ioC;

        protected ITelemetryService? _telemetryService;
        private AlarmSettingModel? _settings;

        public TelemetryNotificationBase(ITelemetryService? telemetryService, IIoC ioC)
        {
            _telemetryService = telemetryService;
            _ioC = ioC;
            CanRemove = true;
        }

        public abstract Guid Id { get; }
        public abstract DateTime CreatedAt { get; }
        public abstract string Message { get; }
        public abstract string? ItemName { get; }
        public abstract string? Details { get; }
        public abstract string? AdditionalDetails { get; }
        public abstract string? Sound { get; }
        public virtual bool IsConfirmed { get; set; }

        public bool CanRemove { get; set; }
        public bool IsRemovedFromInternalNotificationList { get; set; }

        /// <summary>
        /// Always false during replay; otherwise enabled until the item is removed from the
        /// internal list.
        /// </summary>
        public bool IsButtonEnabled
        {
            get
            {
                if (IsReplay)
                    return false;

                return !IsRemovedFromInternalNotificationList;
            }
        }

        /// <summary>
        /// Depends on the service passed in; once Dispose clears that service, this becomes false.
        /// </summary>
        public bool IsReplay => _telemetryService is ITelemetryReplay;
        public virtual bool IsReminded { get; set; }

        /// <summary>
        /// Shown only when the setting allows messages, the item is unconfirmed and no reminder is
        /// pending.
        /// </summary>
        public virtual bool IsShownInList =>
            Settings.ShowMessage && !IsConfirmed && RemindAt.HasValue == false;

        /// <summary>
        /// Ordered by the latest reminder time if one was ever set, and by creation time otherwise.
        /// </summary>
        public DateTime OrderDate => _orderDate ?? CreatedAt;
        public DateTime? RemindAt
        {
            get => _remindDate;
            // Setting a time also moves the order date, but clearing it does not: created at
            // 10:00, reminded at 10:15, then cleared, OrderDate stays 10:15.
            set
            {
                _remindDate = value;
                if (_remindDate.HasValue)
                    _orderDate = _remindDate;
            }
        }

        public INotification? Notification { get; set; }
        public abstract Severity Severity { get; }
        public AlarmSettingModel? Settings
        {
            get
            {
                // Loaded once per instance; GetSettingsFromDb never returns null, so later reads
                // use the stored model.
                return _settings ??= GetSettingsFromDb();
            }
            private set => _settings = value;
        }

        protected abstract Guid GetDatabaseAlarmSettingId();

        /// <summary>
        /// Looks up the record id in the shared cache under the lock, and queries the database and
        /// stores a clone only on a miss. A missing record maps to an empty setting. As a side
        /// effect, CanRemove becomes true in replay or when the setting's CloseMessage is set,
        /// which replaces the constructor's default.
        /// </summary>
        private AlarmSettingModel GetSettingsFromDb()
        {
            var recordId = GetDatabaseAlarmSettingId();
            AlarmSetting? dbSetting;
            lock (_alarmSettingsBuffer)
            {
                if (!_alarmSettingsBuffer.TryGetValue(recordId, out dbSetting))
                {
                    using var db = new DatabaseRepository<AlarmSetting>(true, true, true);
                    dbSetting = db.Select(record => record.ID == recordId).FirstOrDefault();
                    dbSetting = dbSetting?.Clone();
                    _alarmSettingsBuffer.Add(recordId, dbSetting);
                }
            }

            var setting = dbSetting == null ? AlarmSettingModel.Empty() : AlarmSettingMapper.ToViewObject(dbSetting);
            CanRemove = IsReplay || setting.CloseMessage;
            return setting;
        }

        /// <summary>
        /// Clears the buffer under the same lock that GetSettingsFromDb uses.
        /// </summary>
        public static void ResetAlarmSettingsBuffer()
        {
            // Instances that have already read Settings keep their loaded model; only later first
            // reads see fresh database values.
            lock (_alarmSettingsBuffer)
            {
                _alarmSettingsBuffer.Clear();
            }
        }

        /// <summary>
        /// Repeated calls do nothing. Local state is updated even when there is no underlying
        /// notification. When there is one, ConfirmedAt uses local time, and the full name joins
        /// last and first name with ", " and skips blank parts, so a missing first name leaves only
        /// the last name.
        /// </summary>
        public virtual void Confirm()
        {
            if (IsConfirmed)
                return;

            RemindAt = null;
            IsReminded = false;
            IsConfirmed = true;
            CanRemove = true;

            if (Notification == null)
                return;

            var principal = _ioC.Get<IAppPrincipal>(null);
            Notification.ConfirmedAt = DateTime.Now;
            Notification.ConfirmedBy = new NotificationConfirmer
            {
                Id = principal.AppIdentity.Id,
                UserName = principal.AppIdentity.Name,
                FullName = StringExtensions.JoinWithFilter(", ", JoinFilter.NullOrWhiteSpace, new[]
                {
                    principal.AppIdentity.LastName,
                    principal.AppIdentity.FirstName,
                })
            };
        }

        public virtual void Dispose()
        {
            _telemetryService = null;
        }
    }

    public class TelemetryNotificationModelIcm : TelemetryNotificationBase
    {
        /// <summary>
        /// Casts the base Notification, which the constructor sets to the ICM notification.
        /// </summary>
        protected IIcmNotification IcmNotification => (IIcmNotification)Notification;

        public TelemetryNotificationModelIcm(IIcmNotification notification, ITelemetryService? telemetryService, IIoC ioC) : base(telemetryService, ioC)
        {
            Notification = notification;
        }

        public override Guid Id => IcmNotification.Id;
        public override DateTime CreatedAt => IcmNotification.CreatedAt;

        public override string Message
        {
            get
            {
                // Known alarm types map to localized texts; any other type falls back to its enum
                // name.
                switch (IcmNotification.NotificationType)
                {
                    case IcmNotificationType.LowBatteryAlarm:
                        return Resources.TelemetryAlarmIcmBatteryLow;
                    case IcmNotificationType.TemperatureAlarm:
                        return Resources.TelemetryAlarmIcmTemperature;
                    case IcmNotificationType.RadioLinkLost:
                        return Resources.TelemetryAlarmIcmRadioLinkLost;
                    case IcmNotificationType.PressureAlarm:
                        return Resources.TelemetryAlarmIcmPressure;
                    case IcmNotificationType.LackOfMotionAlarm:
                        return Resources.TelemetryAlarmIcmNoMotion;
                    case IcmNotificationType.ManualAlarm:
                        return Resources.TelemetryAlarmIcmManual;
                    default:
                        return IcmNotification.NotificationType.ToString();
                }
            }
        }

        public override string? ItemName => IcmNotification.Team?.Name;

        public override string? Details
        {
            get
            {
                // The ICM's sector comes first; the team's sector is used only when the ICM gives
                // none, and neither is looked up without a telemetry service. Team location and
                // sector name are joined with "; " and blank parts are dropped, so a team without
                // a location gives only the sector name.
                var sector = IcmNotification.Icm != null && _telemetryService != null
                    ? _telemetryService.GetSectorOfIcm(IcmNotification.Icm)
                    : null;

                sector ??= IcmNotification.Team != null && _telemetryService != null
                    ? _telemetryService.GetSectorOfTeam(IcmNotification.Team)
                    : null;

                return StringExtensions.JoinWithFilter("; ", JoinFilter.NullOrWhiteSpace, new[] { IcmNotification.Team?.Location, sector?.Name });
            }
        }

        public override string? AdditionalDetails => IcmNotification.Icm?.GetNameForDisplay();
        public override Severity Severity => IcmNotification.Severity;

        public override string? Sound => Settings.SoundPath;
        public ITeam? Team => IcmNotification.Team;
        public IIcm? Icm => IcmNotification.Icm;
        public IcmNotificationType NotificationType => IcmNotification.NotificationType;

        /// <summary>
        /// The notification type selects the alarm setting record.
        /// </summary>
        protected override Guid GetDatabaseAlarmSettingId() => IcmNotificationTypeMapper.GetIdOfDatabaseRecord(NotificationType);
    }

    public class TelemetryNotificationModelTeam : TelemetryNotificationBase
    {
        protected ITeamNotification TeamNotification => (ITeamNotification)Notification;

        public TelemetryNotificationModelTeam(ITeamNotification notification, ITelemetryService telemetryService, IIoC ioC) : base(telemetryService, ioC)
        {
            Notification = notification;
        }

        public override Guid Id => TeamNotification.Id;
        public override DateTime CreatedAt => TeamNotification.CreatedAt;

        public override string Message
        {
            get
            {
                switch (TeamNotification.NotificationType)
                {
                    case TeamNotificationType.ParTimerElapsed:
                        return Resources.TelemetryAlarmParTimerElapsed;
                    default:
                        return TeamNotification.NotificationType.ToString();
                }
            }
        }

        public override string? ItemName => TeamNotification.Team?.Name;
        /// <summary>
        /// Team notifications carry no details, no additional details and no sound.
        /// </summary>
        public override string? Details => null;
        public override string? AdditionalDetails => null;
        public override Severity Severity => TeamNotification.Severity;

        /// <summary>
        /// Every team notification uses this fixed record id, whatever its type.
        /// </summary>
        protected override Guid GetDatabaseAlarmSettingId() => Guid.Parse("{00000000-0000-0000-0000-000000000009}");

        public override string? Sound => null;
        public ITeam? Team => TeamNotification.Team;
        public TeamNotificationType NotificationType => TeamNotification.NotificationType;
    }
}
