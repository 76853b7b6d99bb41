using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using Elronex.Library.Threading;
using System;
using System.ComponentModel;
using System.Linq;

namespace Elronex.A2.Core.Telemetry
{
    /// <summary>
    ///     Telemetry client that can be integrated into applications
    /// </summary>
    public class TelemetryClient : TelemetryHandler
    {
        #region members

        protected Elronex.AlphaService.Telemetry.Observer.IObserver<INotifyPropertyChanged> _clientObserver;

        protected readonly object _observerLock = new object();
        protected IObserverFactory _localObserverFactory;
        protected IObserverFactory _remoteObserverFactory;

        protected ISettings _settings;

        #endregion members

        #region constructor

        /// <summary>
        ///     Telemetry client instantiated in custom applications that are integrated in A2.
        /// </summary>
        /// <param name="name">Name of the Service as it will be recorded on the database.</param>
        /// <param name="serviceBusFactory">Service Bus for telemetry client to communicate on the network.</param>
        /// <param name="telemetryDatabaseShim"></param>
        /// <param name="settings">Instance to read settings.</param>
        public TelemetryClient(string name, IServiceBusFactory serviceBusFactory, ITelemetryDatabaseShim telemetryDatabaseShim, ISettings settings, Elronex.AlphaService.Telemetry.Observer.IObserver<INotifyPropertyChanged> clientObserver, ITelemetryNodeInfo telemetryNodeInfo)
            : base(name, serviceBusFactory, telemetryDatabaseShim, telemetryNodeInfo)
        {
            _settings = settings;

            _clientObserver = clientObserver;

            // The settings and the host observer are stored before this call, so any override the
            // base initialization reaches (LoadSettings, the observer factory getters) finds them
            // set.
            base.Initialize();
        }

        #endregion constructor

        #region dispose

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Base disposal runs first, while the settings instance is still available to it.
            _settings = null;
        }

        #endregion dispose

        #region methods
        /// <summary>
        /// Left empty so the base setup runs only through the explicit base.Initialize call in the
        /// constructor.
        /// </summary>
        protected override void Initialize()
        {
        }
        /// <summary>
        /// Settings are read into the stored instance, so this must not be called after Dispose has
        /// cleared it.
        /// </summary>
        protected override void LoadSettings(object settings)
        {
            _settings.Read(settings);
        }

        /// <summary>
        ///     Factory method gets instances of observer specific to this type of telemetry client.
        /// </summary>
        /// <returns>Observer collection specific to A2 application.</returns>
        protected override IObserverFactory GetLocalObserverFactory(IBackgroundTimer backgroundTimer)
        {
            // Both factory getters share one lock, so concurrent callers get the same cached
            // factory instead of each creating their own.
            lock (_observerLock)
            {
                //
                // client receives remote updates so the local factory is a client
                // and the remote factory is also a client
                //

                return _localObserverFactory ?? (_localObserverFactory = new ObserverFactoryLocalClient(backgroundTimer, _clientObserver));
            }
        }

        /// <summary>
        ///     Factory method gets instances of observer specific to this type of telemetry client.
        /// </summary>
        /// <returns>Observer collection specific to Telemetry Server application.</returns>
        protected override IObserverFactory GetRemoteObserverFactory(IBackgroundTimer backgroundTimer)
        {
            // The factory is created on first call; later calls return it even if a different
            // timer is passed.
            lock (_observerLock)
            {
                //
                // client receives remote updates so the local factory is a client
                // and the remote factory is also a client
                //

                return _remoteObserverFactory ?? (_remoteObserverFactory = new ObserverFactoryRemoteClient(backgroundTimer, _clientObserver));
            }
        }

        protected override Guid GetLocalNodeGuid()
        {
            // Reversing the byte array flips the whole 16-byte order of the machine id, so byte 0
            // of the id becomes byte 15 of the node Guid. The same machine always gets the same
            // node id, but it is not the same Guid value as the machine id.
            return new Guid(Computer.UniqueIdOfComputer().ToByteArray().Reverse().ToArray());
        }

        #endregion methods
    }
}
