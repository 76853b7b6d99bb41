namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using Elronex.Library.Threading;

    /// <summary>
    /// Observer for handling notifications from remote icms.
    /// </summary>
    public class NotificationIcmRemoteObserver : NotificationIcmObserver
    {
        #region static stuff

        /// <summary>
        /// Property names are repeated here so the switch below can use them as constant case
        /// labels.
        /// </summary>
        private const string StateProperty = nameof(IIcm.State);

        private const string DeviceStatusProperty = nameof(IIcm.DeviceStatus);

        private const string RemainingTimeProperty = nameof(IIcm.RemainingTime);

        #endregion

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        public NotificationIcmRemoteObserver(IBackgroundTimer backgroundTimer)
            : base(backgroundTimer)
        {

        }

        #endregion

        /// <summary>
        /// process an icm in order for creation notifications
        /// </summary>
        /// <param name="icm">icm</param>
        protected override void ProcessIcm(IIcm icm)
        {
            // Exceptions are swallowed so one failing icm does not stop the timer tick from
            // processing the other observed icms.
            try
            {
                /* Do not process any other notifications other than lostlink for remote signal!!! */
                if (icm.HasLostLink)
                {
                    // Only the pressure check runs here, and only while the link is lost. A remote
                    // icm with a working link gets no pressure notifications from this observer.
                    base.ProcessIcm(icm);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnPropertyChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            /* Do not process any other notifications other than lostlink for remote signal!!! */
            if (sender.HasLostLink == false)
            {
                // Property changes are ignored entirely while the link is up, so remaining-time
                // notifications are neither added nor removed until the link is lost.
                return;
            }

            /* Here are all changed properties, which are allowed to process... */
            /* * "RemainingTime" --> remaining time alarm */

            switch (e.PropertyName)
            {
                // State and device status are consumed but not forwarded, so radio-link, battery,
                // temperature and PASS notifications are never created for remote icms.
                case StateProperty:
                case DeviceStatusProperty:
                    break;
                case RemainingTimeProperty:
                    base.OnPropertyChanged(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Create an icm notification.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <param name="notificationType">notification type</param>
        /// <returns>notification</returns>
        protected override IcmNotification CreateNotification(IIcm icm, IcmNotificationType notificationType)
        {
            // The base builds the notification with its severity, team and icm snapshot; only the
            // local flag is changed here.
            var notification = base.CreateNotification(icm, notificationType);

            // This flag is what the RemoveNotification override filters on, so only notifications
            // created by this observer get removed by it.
            notification.IsLocal = true;

            return notification;
        }

        /// <summary>
        /// Removes notifications of local icms only!
        /// </summary>
        /// <param name="icm">icm</param>
        /// <param name="notificationType">notification type</param>
        /// <returns>
        /// true if a notification (or more during last invocation) have been removed
        /// </returns>
        protected override bool RemoveNotification(IIcm icm, IcmNotificationType notificationType)
        {
            // ToList takes a snapshot first, because removing from the collection while the query
            // is still reading it would modify it during enumeration.
            var notifications = NotificationsByType(icm, notificationType).Where(notification => notification.IsLocal).ToList();

            /* If here's at least one item... */
            if (notifications.Any())
            {
                /* ...remove each item in the collection */
                icm.Notifications.RemoveRange(notifications);

                /* write to log */
                Logger.Info("icm {0} [{1}]: {2} - notification removed", icm.Id, icm.FirefighterName, notificationType);

                return true;
            }

            return false;
        }

    }
}
