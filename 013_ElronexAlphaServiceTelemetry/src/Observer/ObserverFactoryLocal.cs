/*
 * Gives out observers for observed items. Attach checks the item against the telemetry, node and
 * notification types and joins the observers from each branch, so an item that implements several
 * of these types gets every matching observer. Each observer is built on first need with the timer
 * passed to the constructor, then cached and reused for later items. Dispose releases the four
 * cached fields.
 */
namespace Elronex.AlphaService.Telemetry.Observer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using global::Elronex.AlphaService.Telemetry.Devices;
    using global::Elronex.AlphaService.Telemetry.Telemetry;
    using global::Elronex.A2Service.Messages;
    using global::Elronex.Library;
    using global::Elronex.Library.Extensions;
    using global::Elronex.Library.Threading;

    public class ObserverFactoryLocal : IObserverFactory, IDisposable
    {
        #region Private members

        /// <summary>
        /// Every observer this factory creates gets this same timer, and NetworkingStateObserver
        /// hooks its Tick to send the local state.
        /// </summary>
        private readonly IBackgroundTimer _backgroundTimer;
        private NetworkingStateObserver _networkingStateObserver;
        private TelemetryTeamsObserver _telemetryTeamsObserver;
        private TelemetrySectorsObserver _telemetrySectorsObserver;
        private NetworkingLocalNotificationObserver _networkingLocalNotificationObserver;

        #endregion

        public ObserverFactoryLocal(IBackgroundTimer backgroundTimer)
        {
            _backgroundTimer = backgroundTimer;
        }

        /// <summary>
        /// The finalizer goes through the same Dispose as an explicit call.
        /// </summary>
        ~ObserverFactoryLocal()
        {
            Dispose();
        }

        public void Dispose()
        {
            TypeExtensions.SafeDispose(ref _networkingStateObserver);
            TypeExtensions.SafeDispose(ref _telemetryTeamsObserver);
            TypeExtensions.SafeDispose(ref _telemetrySectorsObserver);
            TypeExtensions.SafeDispose(ref _networkingLocalNotificationObserver);
        }

        /// <summary>
        /// Each `as` cast gives null when the type does not match, and each overload turns null
        /// into an empty sequence, so an item that matches no type returns no observers instead of
        /// throwing.
        /// </summary>
        public virtual IEnumerable<IObserver> Attach(INotifyPropertyChanged item)
        {
            return (Attach(item as ITelemetry)
                    .Concat(Attach(item as ITelemetryNode)))
                    .Concat(Attach(item as INotification));
        }

        protected virtual IEnumerable<IObserver> Attach(ITelemetry item)
        {
            // A telemetry item gets three observers. The ?? assignments create each one only the
            // first time, so a second telemetry item reuses the same three instances and is
            // attached to them as well.
            IEnumerable<IObserver<INotifyPropertyChanged>>
                observers = item == null
                                 ? Enumerable.Empty<IObserver<INotifyPropertyChanged>>()
                                 : new IObserver<INotifyPropertyChanged>[]
                                       {
                                           _networkingStateObserver ??
                                           (_networkingStateObserver = new NetworkingStateObserver(_backgroundTimer)),
                                           _telemetryTeamsObserver ??
                                           (_telemetryTeamsObserver = new TelemetryTeamsObserver(_backgroundTimer)),
                                           _telemetrySectorsObserver ??
                                           (_telemetrySectorsObserver = new TelemetrySectorsObserver(_backgroundTimer))
                                       };

            observers.ForEach(observer => observer.Attach(item));

            return observers;
        }

        /// <summary>
        /// This factory gives nodes no observer. NetworkingStateObserver attaches itself to nodes
        /// it finds in the telemetry's observable collection properties.
        /// </summary>
        protected virtual IEnumerable<IObserver> Attach(ITelemetryNode item)
        {
            return Enumerable.Empty<IObserver>();
        }

        protected virtual IEnumerable<IObserver> Attach(INotification item)
        {         
            // Like the telemetry branch, but with one lazily created notification observer that
            // all notifications share.
            IEnumerable<IObserver<INotification>>
                observers = item == null
                                ? Enumerable.Empty<IObserver<INotification>>()
                                : new IObserver<INotification>[]
                                      {
                                          _networkingLocalNotificationObserver ??
                                          (_networkingLocalNotificationObserver =
                                           new NetworkingLocalNotificationObserver(_backgroundTimer))
                                      };

            observers.ForEach(observer => observer.Attach(item));

            return observers;
        }
    }
}
