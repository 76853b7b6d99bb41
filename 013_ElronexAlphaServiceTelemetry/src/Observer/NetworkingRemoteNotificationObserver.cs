/*
 * Sends a CommandNotificationConfirm over the service bus whenever an observed notification's
 * ConfirmedBy property changes while the observer is active. The message carries the notification
 * id as bytes and the confirmer in protobuf form, or null when ConfirmedBy is null. Other property
 * changes are ignored, and the timer passed to the constructor is not used.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Threading;

using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public class NetworkingRemoteNotificationObserver : ObserverBase<INotification>
    {

        private const string ConfirmedByProperty = "ConfirmedBy";

        public NetworkingRemoteNotificationObserver(IBackgroundTimer backgroundTimer)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (ServiceBus != null)
            {
                ServiceBus.Dispose();
                ServiceBus = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnPropertyChanged(INotification sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ConfirmedByProperty)
                OnConfirmedByChanged(sender);
        }

        private void OnConfirmedByChanged(INotification sender)
        {
            // Changes made while inactive are neither sent nor queued for later.
            if (!IsActive)
                return;

            Logger.Debug("Sending 'notification confirmed by' message: {0}", sender.Id);
            ServiceBus.Send(new CommandNotificationConfirm()
            {
                guid = sender.Id.ToByteArray(),
                confirmer = sender.ConfirmedBy == null ? null : sender.ConfirmedBy.ToProtoBuf()
            });
        }
    }
}
