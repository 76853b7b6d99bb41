/*
 * Connects a device object to the observers for each device interface it implements. Each observer
 * is created on first use, stored in a field, and shared by every later device of that type.
 * Attach returns the observers the item was attached to, so the caller can track them. Dispose
 * disposes every stored observer, and the finalizer calls Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Elronex.A2Service.Messages;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Observer.BaseStationObserver;
using Elronex.AlphaService.Telemetry.Observer.IcmObserver;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public class ObserverFactoryConnectedDevices : IObserverFactory, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// The single timer handed to every timer-driven observer this factory creates.
        /// </summary>
        readonly IBackgroundTimer _backgroundTimer;

        private ConnectedDeviceBaseStationObserver _connectedDeviceBaseStationObserver;
        private NetworkingLocalBaseStationObserver _networkingLocalBaseStationObserver;

        private ConnectedDeviceAlphaBaseObserver _connectedDeviceAlphaBaseObserver;

        private ConnectedDeviceIcmObserver _connectedDeviceIcmObserver;
        private ConnectedDeviceIcmObserverCommon _connectedDeviceIcmObserverCommon;
        private NetworkingLocalIcmObserver _networkingLocalIcmObserver;
        private NotificationIcmObserver _notificationIcmObserver;

        private ConnectedDeviceAlphaScoutObserverMessages _connectedDeviceAlphaScoutObserverMessages;
        private ConnectedDeviceAlphaScoutObserverStatus _connectedDeviceAlphaScoutObserverStatus;
        private ConnectedDeviceAlphaScoutObserverAltair _connectedDeviceAlphaScoutObserverAltair;

        private NotificationAltairObserver _notificationAltairObserver;

        private ConnectedDeviceIcmCylinderObserver _connectedDeviceIcmCylinderObserver;

        #endregion

        #region Ctor

        public ObserverFactoryConnectedDevices(IBackgroundTimer backgroundTimer)
        {
            _backgroundTimer = backgroundTimer;
        }

        /// <summary>
        /// The finalizer runs the same disposal as an explicit Dispose call.
        /// </summary>
        ~ObserverFactoryConnectedDevices()
        {
            Dispose();
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes each observer field in declaration order, including ones that were never
        /// created.
        /// </summary>
        public void Dispose()
        {
            TypeExtensions.SafeDispose(ref _connectedDeviceBaseStationObserver);
            TypeExtensions.SafeDispose(ref _networkingLocalBaseStationObserver);
            TypeExtensions.SafeDispose(ref _connectedDeviceAlphaBaseObserver);
            TypeExtensions.SafeDispose(ref _connectedDeviceIcmObserver);
            TypeExtensions.SafeDispose(ref _connectedDeviceIcmObserverCommon);
            TypeExtensions.SafeDispose(ref _networkingLocalIcmObserver);
            TypeExtensions.SafeDispose(ref _notificationIcmObserver);
            TypeExtensions.SafeDispose(ref _connectedDeviceAlphaScoutObserverMessages);
            TypeExtensions.SafeDispose(ref _connectedDeviceAlphaScoutObserverStatus);
            TypeExtensions.SafeDispose(ref _connectedDeviceAlphaScoutObserverAltair);
            TypeExtensions.SafeDispose(ref _notificationAltairObserver);
            TypeExtensions.SafeDispose(ref _connectedDeviceIcmCylinderObserver);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Each cast that fails yields null, and that overload returns an empty sequence. An object
        /// implementing several interfaces, such as an ICM that is also an IAlphaScout, is
        /// therefore attached to the observers of every matching type. All six overloads are called
        /// while this expression is built, so attaching happens even if the result is never
        /// enumerated.
        /// </summary>
        public virtual IEnumerable<IObserver> Attach(INotifyPropertyChanged item)
        {
            return Attach(item as IBaseStation)
                .Concat(Attach(item as IAlphaBase))
                .Concat(Attach(item as IIcm))
                .Concat(Attach(item as IAlphaScout))
                .Concat(Attach(item as IAltair))
                .Concat(Attach(item as ICylinder));
        }

        /// <summary>
        /// A null item creates nothing and returns empty. Otherwise each missing observer is
        /// created through the ?? assignment, the item is attached to both, and the same instances
        /// are returned.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(IBaseStation item)
        {
            (item != null
                ? new IObserver<IBaseStation>[]
                {
                    _connectedDeviceBaseStationObserver ?? (_connectedDeviceBaseStationObserver = new ConnectedDeviceBaseStationObserver()),
                    _networkingLocalBaseStationObserver ?? (_networkingLocalBaseStationObserver = new NetworkingLocalBaseStationObserver())
                }
                : Enumerable.Empty<IObserver<IBaseStation>>())
                .ForEach(observer => observer.Attach(item));

            // By this point both fields have been set above, so the returned array holds no nulls.
            return item != null
                ? new IObserver[]
                {
                    _connectedDeviceBaseStationObserver,
                    _networkingLocalBaseStationObserver
                }
                : Enumerable.Empty<IObserver>();
        }

        /// <summary>
        /// Follows the same create-attach-return pattern with a single observer.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(IAlphaBase item)
        {
            (item != null
                ? new IObserver<IAlphaBase>[]
                {
                    _connectedDeviceAlphaBaseObserver ?? (_connectedDeviceAlphaBaseObserver = new ConnectedDeviceAlphaBaseObserver()),
                }
                : Enumerable.Empty<IObserver<IAlphaBase>>())
                .ForEach(observer => observer.Attach(item));

            return item != null
                ? new IObserver[]
                {
                    _connectedDeviceAlphaBaseObserver
                }
                : Enumerable.Empty<IObserver>();
        }

        /// <summary>
        /// Three of the four ICM observers receive the shared timer;
        /// ConnectedDeviceIcmObserverCommon is created without it.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(IIcm item)
        {
            (item != null
                ? new IObserver<IIcm>[]
                {
                    _connectedDeviceIcmObserver ?? (_connectedDeviceIcmObserver = new ConnectedDeviceIcmObserver(_backgroundTimer)),
                    _connectedDeviceIcmObserverCommon ?? (_connectedDeviceIcmObserverCommon = new ConnectedDeviceIcmObserverCommon()),
                    _networkingLocalIcmObserver ?? (_networkingLocalIcmObserver = new NetworkingLocalIcmObserver(_backgroundTimer)),
                    _notificationIcmObserver ?? (_notificationIcmObserver = new NotificationIcmObserver(_backgroundTimer)),
               }
                : Enumerable.Empty<IObserver<IIcm>>())
                .ForEach(observer => observer.Attach(item));

            return item != null
                ? new IObserver[]
                {
                    _connectedDeviceIcmObserver,
                    _connectedDeviceIcmObserverCommon,
                    _networkingLocalIcmObserver,
                    _notificationIcmObserver
                }
                : Enumerable.Empty<IObserver>();
        }

        /// <summary>
        /// A scout that is also an IIcm reaches this overload as well, so it gets both the ICM
        /// observers and these three.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(IAlphaScout item)
        {
            (item != null
                ? new IObserver<IAlphaScout>[]
                {
                    _connectedDeviceAlphaScoutObserverMessages ?? (_connectedDeviceAlphaScoutObserverMessages = new ConnectedDeviceAlphaScoutObserverMessages(_backgroundTimer)),
                    _connectedDeviceAlphaScoutObserverStatus ?? (_connectedDeviceAlphaScoutObserverStatus = new ConnectedDeviceAlphaScoutObserverStatus()),
                    _connectedDeviceAlphaScoutObserverAltair ?? (_connectedDeviceAlphaScoutObserverAltair = new ConnectedDeviceAlphaScoutObserverAltair())
                }
                : Enumerable.Empty<IObserver<IAlphaScout>>())
                .ForEach(observer => observer.Attach(item));

            return item != null
                ? new IObserver[]
                {
                    _connectedDeviceAlphaScoutObserverMessages,
                    _connectedDeviceAlphaScoutObserverStatus,
                    _connectedDeviceAlphaScoutObserverAltair
                }
                : Enumerable.Empty<IObserver>();
        }

        /// <summary>
        /// An IAltair has one timer-driven notification observer.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(IAltair item)
        {
            (item != null
                ? new IObserver<IAltair>[]
                {
                    _notificationAltairObserver ?? (_notificationAltairObserver = new NotificationAltairObserver(_backgroundTimer)),
                }
                : Enumerable.Empty<IObserver<IAltair>>())
                .ForEach(observer => observer.Attach(item));

            return item != null
                ? new IObserver[]
                {
                    _notificationAltairObserver
                }
                : Enumerable.Empty<IObserver>();
        }

        /// <summary>
        /// Creates the local ConnectedDeviceIcmCylinderObserver; this factory does not create the
        /// remote subclass.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(ICylinder item)
        {
            (item != null
                ? new IObserver<ICylinder>[]
                {
                    _connectedDeviceIcmCylinderObserver ?? (_connectedDeviceIcmCylinderObserver = new ConnectedDeviceIcmCylinderObserver(_backgroundTimer)),
                }
                : Enumerable.Empty<IObserver<ICylinder>>())
                .ForEach(observer => observer.Attach(item));

            return item != null
                ? new IObserver[]
                {
                    _connectedDeviceIcmCylinderObserver
                }
                : Enumerable.Empty<IObserver>();
        }
        #endregion
    }
}
