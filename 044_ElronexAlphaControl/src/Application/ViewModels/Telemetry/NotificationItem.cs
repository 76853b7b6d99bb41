/*
 * Bindable wrapper around a telemetry notification that adds display state, namely a member info
 * state and a pressure-circle flag. Each setter raises a change for its own property on every
 * assignment, even when the value is unchanged.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class NotificationItem : PropertyChangedBase
    {
        public ITelemetryNotificationModel Notification
        {
            get => notification;
            set
            {
                notification = value;
                NotifyOfPropertyChange(() => Notification);
            }
        }

        public MemberInfoState State
        {
            get => _state;
            set
            {
                _state = value;
                NotifyOfPropertyChange(() => State);
            }
        }

        /// <summary>
        /// Read straight from the wrapped notification, so Notification must be set before this is
        /// read, and replacing Notification raises a change only for Notification.
        /// </summary>
        public DateTime OrderDate => notification.OrderDate;
        public bool ShowPressureCircle
        {
            get => _showPressureCircle;
            set
            {
                _showPressureCircle = value;
                NotifyOfPropertyChange(() => ShowPressureCircle);
            }
        }

        private MemberInfoState _state;
        private bool _showPressureCircle;
        private ITelemetryNotificationModel notification;
    }

}
