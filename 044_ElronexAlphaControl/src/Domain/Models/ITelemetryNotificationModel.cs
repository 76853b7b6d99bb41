/*
 * Describes one disposable telemetry notification with its identity, text, sound, severity and
 * timestamps. It also holds settable flags for confirmation, removal and reminders, an optional
 * reminder time and the INotification it wraps.
 */
namespace Elronex.AlphaControl.Domain.Models
{
    using System;

    using Elronex.AlphaService.Telemetry.Devices;

    public interface ITelemetryNotificationModel : IDisposable
    {
        Guid Id { get; }

        DateTime CreatedAt { get; }

        string Message { get; }

        string ItemName { get; }

        string Details { get; }

        string AdditionalDetails { get; }

        string Sound { get; }

        Severity Severity { get; }

        DateTime OrderDate { get; }

        bool IsConfirmed { get; set; }

        bool CanRemove { get; set; }

        bool IsRemovedFromInternalNotificationList { get; set; }

        bool IsReminded { get; set; }

        bool IsShownInList { get; }

        /// <summary>
        /// Nullable, so a notification can have no reminder time at all.
        /// </summary>
        DateTime? RemindAt { get; set; }

        AlarmSettingModel Settings { get;  }
      
        INotification Notification { get; set; }

        void Confirm();
    }
}
