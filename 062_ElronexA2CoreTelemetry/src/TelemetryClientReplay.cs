/*
 * Replay variant of the telemetry client: it reports itself as a replay and hands out replay
 * observer factories in place of the base client's local and remote ones, each wrapping the client
 * observer passed to the constructor.
 */
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.Library.Settings;
using Elronex.Library.Threading;
using System;
using System.ComponentModel;

namespace Elronex.A2.Core.Telemetry
{
    public class TelemetryClientReplay : TelemetryClient
    {
        public TelemetryClientReplay(string name, IServiceBusFactory serviceBusFactory, ITelemetryDatabaseShim telemetryDatabaseShim, ISettings settings, Elronex.AlphaService.Telemetry.Observer.IObserver<INotifyPropertyChanged> clientObserver, ITelemetryNodeInfo telemetryNodeInfo) 
            :base(name, serviceBusFactory, telemetryDatabaseShim, settings, clientObserver, telemetryNodeInfo)
        {
        }

        protected override bool IsReplay => true;

        protected override IObserverFactory GetLocalObserverFactory(IBackgroundTimer backgroundTimer)
        {
            lock (_observerLock)
            {
                // Built on the first call and reused afterwards; the lock keeps concurrent callers
                // from creating two factories.
                return _localObserverFactory ?? (_localObserverFactory = new ObserverFactoryReplay(_clientObserver));
            }
        }
        protected override IObserverFactory GetRemoteObserverFactory(IBackgroundTimer backgroundTimer)
        {
            lock (_observerLock)
            {
                // Cached apart from the local factory but built the same way; the background timer
                // is not used.
                return _remoteObserverFactory ?? (_remoteObserverFactory = new ObserverFactoryReplay(_clientObserver));
            }
        }
    }
}
