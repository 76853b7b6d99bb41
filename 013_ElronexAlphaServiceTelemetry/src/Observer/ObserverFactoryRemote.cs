/*
 * Maps a change-notifying item to remote-side observers by the interfaces it implements, attaching
 * the item to each observer before returning it. Each kind of observer is created on first need
 * and then shared by every later item of that kind, so one observer instance watches many items.
 * Dispose calls SafeDispose on each of the eight shared observer fields, and the finalizer calls
 * Dispose as well.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Observer.BaseStationObserver;
using Elronex.AlphaService.Telemetry.Observer.IcmObserver;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public class ObserverFactoryRemote : IObserverFactory
    {
        /// <summary>
        /// Handed to the observers that run timed work; the base-station and Lunar observers are
        /// built without it.
        /// </summary>
        protected readonly IBackgroundTimer _backgroundTimer;
        /// <summary>
        /// Each field stays null until the first item of the matching interface arrives, and then
        /// holds the one shared instance.
        /// </summary>
        private LostConnectionStateObserver _lostConnectionStateObserver;
        private ConnectedDeviceBaseStationObserver _connectedDeviceBaseStationObserver;
        private NetworkingRemoteBaseStationObserver _networkingRemoteBaseStationObserver;
        private NetworkingRemoteIcmObserver _networkingRemoteIcmObserver;
        private NotificationIcmRemoteObserver _notificationIcmRemoteObserver;
        private RemoteIcmCylinderObserver _remoteIcmCylinderObserver;
        private NetworkingRemoteNotificationObserver _networkingRemoteNotificationObserver;
        private NetworkingRemoteLunarObserver _networkingRemoteLunarObserver;

        public ObserverFactoryRemote(IBackgroundTimer backgroundTimer)
        {
            _backgroundTimer = backgroundTimer;
        }

        ~ObserverFactoryRemote()
        {
            // The finalizer reuses the public Dispose, so releasing the shared observers does not
            // depend on an explicit call.
            Dispose();
        }

        public void Dispose()
        {
            // Fields for observer kinds that were never needed are still null here.
            _lostConnectionStateObserver.SafeDispose();
            _connectedDeviceBaseStationObserver.SafeDispose();
            _networkingRemoteBaseStationObserver.SafeDispose();
            _networkingRemoteIcmObserver.SafeDispose();
            _notificationIcmRemoteObserver.SafeDispose();
            _remoteIcmCylinderObserver.SafeDispose();
            _networkingRemoteNotificationObserver.SafeDispose();
            _networkingRemoteLunarObserver.SafeDispose();
        }

        /// <summary>
        /// Only six interfaces are checked. A failed 'as' cast passes null, which each overload
        /// turns into an empty sequence. An item that is, say, both an IIcm and an ICylinder gets
        /// the two ICM observers followed by the cylinder observer.
        /// </summary>
        public virtual IEnumerable<IObserver> Attach(INotifyPropertyChanged item)
        {
            return Attach(item as ITelemetryNode)
                    .Concat(Attach(item as IBaseStation))
                    .Concat(Attach(item as ILunar))
                    .Concat(Attach(item as IIcm))
                    .Concat(Attach(item as Devices.Peripherals.ICylinder))
                    .Concat(Attach(item as INotification));
        }

        public IEnumerable<IObserver> Attach(ITelemetryNode item)
        {
            // The '?? (field = new ...)' pattern creates the observer for the first non-null node
            // and reuses it afterwards. Because the same instance is returned for every node, a
            // caller that fills only unset settings on returned observers affects it just the
            // first time.
            IEnumerable<IObserver<INotifyPropertyChanged>> observers =  (item!=null) ? new[]{_lostConnectionStateObserver ?? (_lostConnectionStateObserver = new LostConnectionStateObserver(_backgroundTimer))}
                                                                                     : Enumerable.Empty<IObserver<INotifyPropertyChanged>>();

            // The array is enumerated right away, so the item is already attached when the
            // sequence is returned; for null the empty sequence does nothing.
            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }

        /// <summary>
        /// Base stations get two observers, both created without the timer; being virtual, a
        /// subclass can change this set.
        /// </summary>
        public virtual IEnumerable<IObserver> Attach(IBaseStation item)
        {
            IEnumerable<IObserver<IBaseStation>> observers =  (item!=null) ? new IObserver<IBaseStation>[]{
                                                                                                                _connectedDeviceBaseStationObserver ?? (_connectedDeviceBaseStationObserver = new ConnectedDeviceBaseStationObserver()),
                                                                                                                _networkingRemoteBaseStationObserver ?? (_networkingRemoteBaseStationObserver = new NetworkingRemoteBaseStationObserver())
                                                                                                            }
                                                                                     : Enumerable.Empty<IObserver<IBaseStation>>();

            observers.ForEach(observer => observer.Attach(item));
            return observers;

        }

        public IEnumerable<IObserver> Attach(ILunar item)
        {
            IEnumerable<IObserver<ILunar>> observers = (item != null) ? new IObserver<ILunar>[] { _networkingRemoteLunarObserver ?? (_networkingRemoteLunarObserver = new NetworkingRemoteLunarObserver()) }
                                                                                     : Enumerable.Empty<IObserver<ILunar>>();

            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }

        /// <summary>
        /// ICM devices get a networking observer and a notification observer, both sharing the
        /// factory's timer.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(IIcm item)
        {
            IEnumerable<IObserver<IIcm>> observers =  (item!=null) ? new IObserver<IIcm>[]{
                                                                                                _networkingRemoteIcmObserver ?? (_networkingRemoteIcmObserver = new NetworkingRemoteIcmObserver(_backgroundTimer)),
                                                                                                _notificationIcmRemoteObserver ?? (_notificationIcmRemoteObserver = new NotificationIcmRemoteObserver(_backgroundTimer))
                                                                                            }
                                                                                   : Enumerable.Empty<IObserver<IIcm>>();

            observers.ForEach(observer => observer.Attach(item));
            return observers;

        }

        protected virtual IEnumerable<IObserver> Attach(Devices.Peripherals.ICylinder item)
        {
            IEnumerable<IObserver<Devices.Peripherals.ICylinder>> observers = (item != null) ? new[]{_remoteIcmCylinderObserver ?? (_remoteIcmCylinderObserver = new RemoteIcmCylinderObserver(_backgroundTimer))}
                                                                                     : Enumerable.Empty<IObserver<Devices.Peripherals.ICylinder>>();
                        
            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }

        /// <summary>
        /// Private, so unlike the IBaseStation, IIcm and ICylinder overloads it cannot be
        /// overridden by a subclass.
        /// </summary>
        private IEnumerable<IObserver> Attach(INotification item)
        {
            IEnumerable<IObserver<INotification>> observers = (item != null) ? new[] { _networkingRemoteNotificationObserver ?? (_networkingRemoteNotificationObserver = new NetworkingRemoteNotificationObserver(_backgroundTimer)) }
                                                                                     : Enumerable.Empty<IObserver<INotification>>();

            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }
    }
}
