/*
 * Supplies the observers that watch local telemetry items on the client side. The public Attach
 * hooks the injected client observer to each item, then appends whatever the base factory's Attach
 * returns. The protected overloads, one per item kind, build their observers on first use, keep
 * them in fields and reuse them, so one observer instance watches every item of its kind. Dispose
 * releases those cached observers, and the finalizer also calls Dispose.
 */
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.AlphaService.Telemetry.Observer.BaseStationObserver;
using Elronex.AlphaService.Telemetry.Observer.IcmObserver;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Elronex.A2.Core.Telemetry
{
    /// <summary>
    ///     Factory used by the telemetry client to create observers.
    /// </summary>
    public class ObserverFactoryLocalClient : ObserverFactoryBase
    {
        #region members

        /// <summary>
        /// Cached observers, null until the first non-null item of the matching kind is attached,
        /// then shared by every later item of that kind.
        /// </summary>
        private NetworkingLocalBaseStationObserver _networkingLocalBaseStationObserver;
        private NetworkingLocalIcmObserver _networkingLocalIcmObserver;
        private ConnectedDeviceIcmObserverCommon _connectedDeviceIcmObserverCommon;
        private IcmRemainingTimeCorrectionObserver _icmRemainingTimeCorrectionObserver;
        private NotificationIcmObserver _notificationIcmObserver;
        private NetworkingStateObserver _networkingStateObserver;
        private NotificationAltairObserver _notificationAltairObserver;
        private ConnectedDeviceIcmCylinderObserver _connectedDeviceIcmCylinderObserver;
        private NetworkingLocalNotificationObserver _networkingLocalNotificationObserver;
        private TelemetryTeamsObserver _telemetryTeamsObserver;
        private TelemetrySectorsObserver _telemetrySectorsObserver;

        /// <summary>
        /// Supplied by the caller and attached to every item passed to the public Attach; Dispose
        /// does not release it.
        /// </summary>
        private readonly IObserver<INotifyPropertyChanged> _clientObserver;

        /// <summary>
        /// Handed to each observer created here except NetworkingLocalBaseStationObserver and
        /// ConnectedDeviceIcmObserverCommon, which are built without it.
        /// </summary>
        private readonly IBackgroundTimer _backgroundTimer;

        #endregion members

        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public ObserverFactoryLocalClient(IBackgroundTimer backgroundTimer, IObserver<INotifyPropertyChanged> clientObserver)
        {
            _backgroundTimer = backgroundTimer;
            _clientObserver = clientObserver;
        }

        #endregion constructor

        #region destructor

        ~ObserverFactoryLocalClient()
        {
            // Runs the same release as an explicit Dispose call, so observers created by Attach
            // are also disposed when the factory is finalized.
            Dispose();
        }

        #endregion destructor

        #region dispose

        /// <summary>
        /// Releases the eleven cached observers; observers for item kinds never attached were never
        /// created, and the injected client observer and timer stay with their owner.
        /// </summary>
        public override void Dispose()
        {
            TypeExtensions.SafeDispose(ref _networkingStateObserver);
            TypeExtensions.SafeDispose(ref _telemetryTeamsObserver);
            TypeExtensions.SafeDispose(ref _telemetrySectorsObserver);
            TypeExtensions.SafeDispose(ref _networkingLocalBaseStationObserver);
            TypeExtensions.SafeDispose(ref _networkingLocalIcmObserver);
            TypeExtensions.SafeDispose(ref _connectedDeviceIcmObserverCommon);
            TypeExtensions.SafeDispose(ref _icmRemainingTimeCorrectionObserver);
            TypeExtensions.SafeDispose(ref _notificationIcmObserver);
            TypeExtensions.SafeDispose(ref _notificationAltairObserver);
            TypeExtensions.SafeDispose(ref _connectedDeviceIcmCylinderObserver);
            TypeExtensions.SafeDispose(ref _networkingLocalNotificationObserver);
        }

        #endregion dispose

        #region methods

        public override IEnumerable<IObserver> Attach(INotifyPropertyChanged item)
        {
            // The client observer is attached before the base call, so it is always the first
            // element of the returned sequence.
            _clientObserver.Attach(item);
            return new[] { _clientObserver }.Concat(base.Attach(item));
        }

        #endregion methods

        #region local items
        protected override IEnumerable<IObserver> Attach(ITelemetry item)
        {
            // A null item yields an empty sequence and nothing is attached; otherwise the three
            // observers are created on the first call and the same instances are returned on every
            // later call.
            var observers = item == null
                ? Enumerable.Empty<IObserver<INotifyPropertyChanged>>()
                : new IObserver<INotifyPropertyChanged>[]
                {
                    _networkingStateObserver ?? (_networkingStateObserver = new NetworkingStateObserver(_backgroundTimer)),
                    _telemetryTeamsObserver?? (_telemetryTeamsObserver = new TelemetryTeamsObserver(_backgroundTimer)),
                    _telemetrySectorsObserver ?? (_telemetrySectorsObserver = new TelemetrySectorsObserver(_backgroundTimer)),
                };
            // The item must also implement INotifyPropertyChanged, or this cast throws
            // InvalidCastException.
            observers.ForEach(observer => observer.Attach((INotifyPropertyChanged)item));
            return observers;
        }

        protected override IEnumerable<IObserver> Attach(IBaseStation item)
        {
            // One shared base station observer; it is the only observer here created without the
            // background timer.
            var observers = item == null
                ? Enumerable.Empty<IObserver<IBaseStation>>()
                : new IObserver<IBaseStation>[]
                {
                    _networkingLocalBaseStationObserver ?? (_networkingLocalBaseStationObserver = new NetworkingLocalBaseStationObserver())
                };
            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }

        /// <summary>
        /// Example: attaching two ICMs creates the four observers on the first call, attaches both
        /// ICMs to those same four instances, and returns the same four each time.
        /// </summary>
        protected override IEnumerable<IObserver> Attach(IIcm item)
        {
            var observers = item == null
                ? Enumerable.Empty<IObserver<IIcm>>()
                : new IObserver<IIcm>[]
                {
                    _networkingLocalIcmObserver ?? (_networkingLocalIcmObserver = new NetworkingLocalIcmObserver (_backgroundTimer)),
                    _connectedDeviceIcmObserverCommon ?? (_connectedDeviceIcmObserverCommon = new ConnectedDeviceIcmObserverCommon()),
                    _icmRemainingTimeCorrectionObserver ?? (_icmRemainingTimeCorrectionObserver = new IcmRemainingTimeCorrectionObserver(_backgroundTimer)),
                    _notificationIcmObserver ?? (_notificationIcmObserver = new NotificationIcmObserver(_backgroundTimer))
                };
            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }

        protected override IEnumerable<IObserver> Attach(IAltair item)
        {
            var observers = item == null
                ? Enumerable.Empty<IObserver<IAltair>>()
                : new IObserver<IAltair>[]
                {
                    _notificationAltairObserver ?? (_notificationAltairObserver = new NotificationAltairObserver(_backgroundTimer))
                };
            // Attaches the item to the cached observer; a null item leaves the sequence empty, so
            // nothing is attached.
            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }

        protected override IEnumerable<IObserver> Attach(ICylinder item)
        {
            // Cylinders get a single shared observer, created with the background timer the first
            // time a non-null cylinder arrives.
            var observers = item == null
                ? Enumerable.Empty<IObserver<ICylinder>>()
                : new IObserver<ICylinder>[]
                {
                    _connectedDeviceIcmCylinderObserver ?? (_connectedDeviceIcmCylinderObserver = new ConnectedDeviceIcmCylinderObserver(_backgroundTimer))
                };
            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }

        protected override IEnumerable<IObserver> Attach(INotification item)
        {
            var observers = item == null
                ? Enumerable.Empty<IObserver<INotification>>()
                : new IObserver<INotification>[]
                {
                    _networkingLocalNotificationObserver ?? (_networkingLocalNotificationObserver = new NetworkingLocalNotificationObserver(_backgroundTimer))
                };
            // Every notification attached through this factory is watched by this single observer
            // instance.
            observers.ForEach(observer => observer.Attach(item));
            return observers;
        }

        #endregion local items
    }
}
