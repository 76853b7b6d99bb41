/*
 * Base observer for base stations that follows each station's ICM collection and reacts to
 * networking node events on the service bus. Attach subscribes to ICM collection changes and
 * replays the current ICMs to the overridable handler, while Detach only unsubscribes. When a
 * remote node hosting observed stations is lost, those stations and all their ICMs are marked as
 * LAN link lost and a NetworkConnectionLost notification is raised. When the node returns, that
 * notification is removed and only LAN-lost states are restored, all under the telemetry write
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using Elronex.AlphaService.Telemetry.Messages.Internal;

namespace Elronex.AlphaService.Telemetry.Observer.BaseStationObserver
{
    public class ConnectedDeviceBaseStationObserverBase<T> : ObserverBase<T>
        where T : IBaseStation
    {
        public override void Attach(T objectToObserve)
        {
            base.Attach(objectToObserve);
            objectToObserve.Icms.CollectionChanged += OnIcmsCollectionChanged;
            // The subscription only reports later changes, so the ICMs already on the station are
            // fed to the handler as one Add event carrying the Icms collection. Subscribing first
            // means nothing added after this point is missed.
            OnIcmsCollectionChanged(objectToObserve, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, objectToObserve.Icms));
        }

        public override void Detach(T objectToUnregisterFrom)
        {
            base.Detach(objectToUnregisterFrom);
            // No Remove event is replayed, so subclasses get no callback for ICMs still present at
            // detach.
            objectToUnregisterFrom.Icms.CollectionChanged -= OnIcmsCollectionChanged;
        }

        protected override void OnPropertyChanged(T sender, PropertyChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Empty hook that subclasses override to react to ICM changes, including the replay from
        /// Attach.
        /// </summary>
        protected virtual void OnIcmsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Severity for a newly created notification; AddNotification indexes this map, so creating
        /// a notification of an unlisted type throws KeyNotFoundException.
        /// </summary>
        private IDictionary<BaseStationNotificationType, Severity> _notificationSeverity = new Dictionary<BaseStationNotificationType, Severity>()
        {
            { BaseStationNotificationType.PowerLost, Severity.Alarm },
            { BaseStationNotificationType.BatteryLow, Severity.Warning },
            { BaseStationNotificationType.UsbConnectionLost, Severity.Alarm },
            { BaseStationNotificationType.NetworkConnectionLost, Severity.Warning },
        };

        /// <summary>
        /// Formats args into the text first, then adds the station prefix, e.g. a station printing
        /// as S with "lost {0}" and 3 gives "BaseStation [S]: lost 3".
        /// </summary>
        protected string FormatLogText(IBaseStation baseStation, string format, params object[] args)
        {
            return FormatLogText(baseStation, String.Format(format, args));
        }

        protected string FormatLogText(IBaseStation baseStation, string text)
        {
            return String.Format("BaseStation [{0}]: {1}", baseStation, text);
        }

        protected string GetListeningEndpointName()
        {
            // Skip two, take two keeps the third and fourth parts of the endpoint name, rejoins
            // them and wraps the result in asterisks, e.g. parts p1..p4 give "*" + join(p3,p4) +
            // "*"; with fewer parts the middle is shorter or empty.
            var subscribeEndpoint = Elronex.ServiceBus.ServiceBusEndPointNameHelper.Concat(Elronex.ServiceBus.ServiceBusEndPointNameHelper.Split(ServiceBus.Endpoint).Skip(2).Take(2));
            return String.Format("*{0}*", subscribeEndpoint);
        }

        protected void AddNotification(IBaseStation device, BaseStationNotificationType notificationType)
        {
            // A station keeps at most one notification per type, so a repeat call re-arms the
            // existing one instead of adding a duplicate.
            var notification = device.Notifications.OfType<BaseStationNotification>().FirstOrDefault(item => item.NotificationType == notificationType);
            if (notification == null)
            {
                device.Notifications.Add(new BaseStationNotification()
                {
                    Id = Guid.NewGuid(),
                    CreatedAt = DateTime.Now,
                    NotificationType = notificationType,
                    Severity = _notificationSeverity[notificationType],
                });
            }
            else
            {
                // Clearing the confirmation makes an acknowledged notification active again, and
                // CreatedAt moves to the new occurrence.
                notification.ConfirmedAt = null;
                notification.ConfirmedBy = null;
                notification.CreatedAt = DateTime.Now;
            }
        }

        protected void RemoveNotification(IBaseStation device, BaseStationNotificationType notificationType)
        {
            // ToList copies the matches first because removing while enumerating Notifications
            // would change the collection under the query; every notification of the type is
            // removed.
            device.Notifications.OfType<BaseStationNotification>().Where(item => item.NotificationType == notificationType).ToList().ForEach(item => device.Notifications.Remove(item));
        }

        #region connecting via networking
        protected override void SubscribeServiceBus()
        {
            base.SubscribeServiceBus();

            ServiceBus
                .Subscribe<MessageNetworkingNodeNew>(HandleMessageNetworkingNodeNew)
                .Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost);
        }

        private void HandleMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
            var currentNode = GetAffectedNode(message.Id);
            if (currentNode == null || Telemetry.LocalNode == currentNode)
            {
                return;
            }

            using (Telemetry.WriteLock.Acquire())
            {
                ObservedObjects.Where(station => currentNode.BaseStations.Contains(station)).ForEach(station =>
                {
                    AddNotification(station, BaseStationNotificationType.NetworkConnectionLost);

                    station.State = TelemetryStateBaseStationState.BASE_LINK_LOST_LAN;
                    station.Icms.ForEach(icm =>
                    {
                        // Must be read before the state is overwritten below: an ICM already in
                        // any link-lost state keeps its earlier LostLinkRecognizedAt, so the first
                        // loss time is preserved.
                        var connectionLost = icm.State.IsIn(
                            TelemetryStateIcmState.LINK_LOST_LAN,
                            TelemetryStateIcmState.LINK_LOST_LONG_RANGE,
                            TelemetryStateIcmState.LINK_LOST_USB
                        );
                        // Every ICM of the station is forced to LINK_LOST_LAN, even one lost over
                        // long range or USB.
                        icm.State = TelemetryStateIcmState.LINK_LOST_LAN;
                        if (!connectionLost)
                        {
                            icm.LostLinkRecognizedAt = Telemetry.LocalTimeToRemoteTime(icm);
                        }
                    });
                });
            }
        }
        
        private void HandleMessageNetworkingNodeNew(IMessageArgs args, MessageNetworkingNodeNew message)
        {
            var currentNode = GetAffectedNode(message.Id);
            if (currentNode == null || Telemetry.LocalNode == currentNode)
            {
                return;
            }

            using (Telemetry.WriteLock.Acquire())
            {
                // On a returning node the NetworkConnectionLost notification is cleared only on the
                // observed stations hosted by that node.
                ObservedObjects.Where(station => currentNode.BaseStations.Contains(station)).ForEach(station =>
                {
                    RemoveNotification(station, BaseStationNotificationType.NetworkConnectionLost);

                    // Only the LAN-lost station state is reverted, and only LAN-lost ICMs are
                    // matched below; other states are left as they are.
                    if (station.State == TelemetryStateBaseStationState.BASE_LINK_LOST_LAN)
                    {
                        station.State = TelemetryStateBaseStationState.BASE_CONNECTED;
                    }
                    station.Icms.Where(icm => icm.State == TelemetryStateIcmState.LINK_LOST_LAN).ForEach(icm =>
                    {
                        icm.State = TelemetryStateIcmState.CONNECTED;
                    });
                });
            }
        }

        private ITelemetryNode GetAffectedNode(string nodeId)
        {
            IEnumerable<ITelemetryNode> currentNetworkingNodes;
            using (Telemetry.ReadLock.Acquire())
            {
                // ToList materializes the list inside the read lock, so the query is not evaluated
                // later without it; only nodes hosting at least one observed station are kept.
                currentNetworkingNodes = Telemetry.Nodes.Where(node => ObservedObjects.Cast<IBaseStation>().Intersect(node.BaseStations).Any()).ToList();
            }
            // The id is resolved against that snapshot; a null result makes both message handlers
            // return without changes.
            return Telemetry.GetAffectedNode(nodeId, currentNetworkingNodes);
        }
        #endregion
    }
}
