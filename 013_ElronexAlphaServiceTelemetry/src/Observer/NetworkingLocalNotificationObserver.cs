/*
 * Applies notification confirmations that arrive over the service bus. Each
 * CommandNotificationConfirm is matched by its guid against ObservedObjects. If the notification
 * is found and not yet confirmed, the confirmer is copied from the message and stamped with local
 * time, and then the telemetry broadcasts its local state. Property changes on notifications are
 * ignored.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Threading;
using Elronex.ServiceBus;

using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public class NetworkingLocalNotificationObserver : ObserverBase<INotification>
    {

        public NetworkingLocalNotificationObserver(IBackgroundTimer backgroundTimer)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (ServiceBus != null)
            {
                // Clearing the reference after disposing keeps a second Dispose call from
                // disposing the bus again.
                ServiceBus.Dispose();
                ServiceBus = null;
            }
            base.Dispose(disposing);
        }

        protected override void SubscribeServiceBus()
        {
            ServiceBus.Subscribe<CommandNotificationConfirm>(HandleCommandNotificationConfirm);
        }

        protected override void OnPropertyChanged(INotification sender, PropertyChangedEventArgs e)
        {
        }

        private void HandleCommandNotificationConfirm(IMessageArgs args, CommandNotificationConfirm message)
        {
            // Messages without a confirmer are dropped, so a confirmation is never cleared this
            // way.
            if (message.confirmer == null)
                return;

            // new Guid(byte[]) throws unless the array holds exactly 16 bytes.
            var receivedGuid = new Guid(message.guid);
            var notification = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (notification == null)
                return;

            // The first confirmation wins: a notification that is already confirmed keeps its
            // confirmer and time.
            if (notification.ConfirmedBy != null && message.confirmer != null)
                return;

            var confirmer = new NotificationConfirmer();
            confirmer.FromProtoBuf(message.confirmer);
            notification.ConfirmedBy = confirmer;
            notification.ConfirmedAt = DateTime.Now;
            Telemetry.BroadcastLocalState();
        }
    }
}
