/*
 * Supplies telemetry code with settings, the local base station name and a UI-thread dispatcher,
 * and builds the telemetry database plumbing. The constructor decides once whether incidents are
 * private. Initialize must be called next: it creates a client service bus, a database service bus
 * and the database, and it registers a telemetry DB factory in the service locator. The two buses
 * are cross-subscribed so that messages pass between them. Dispose undoes the registration and
 * disposes the buses and database that Initialize created.
 */
using System;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;
using Elronex.Library.Settings;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public class TelemetryServiceSettings : ITelemetryServiceSettings
    {
        private readonly ITelemetryServiceSettingsContentFactory _contentFactory;
        private IServiceBus _serviceBus;
        private IDatabaseServiceBus _databaseServiceBus;
        private IDatabase _database;
        private bool disposedValue;

        public TelemetryServiceSettings(IAlphaPersonalNetworkService alphaPersonalNetworkService, IServiceLocator serviceLocator, ISettings settings, ITelemetryServiceSettingsContentFactory contentFactory)
        {
            ServiceLocator = serviceLocator;
            AlphaPersonalNetworkService = alphaPersonalNetworkService;
            Settings = settings;
            _contentFactory = contentFactory;

            var license = ServiceLocator.Resolve<IAlphaControlLicense>();
            // Only a Product license reads AllowOnlyPrivateIncidents from settings. A missing
            // license, or any other license type, forces private incidents.
            IsPrivateIncident = license is not null && license.LicenseType == LicenseTypes.Product ? settings.Read(new TelemetrySettings()).AllowOnlyPrivateIncidents : true;
        }

        public ISettings Settings { get; private set; }

        public IServiceLocator ServiceLocator { get; private set; }

        public IAlphaPersonalNetworkService AlphaPersonalNetworkService { get; private set; }


        public bool IsPrivateIncident { get; private set; }

        public string LocalBaseStationName => AlphaPersonalNetworkService.LocalMachineName;

        public void Initialize(Guid localNodeId, string messageQueueName)
        {
            _database = CreateDatabase(localNodeId, messageQueueName);
            // Registers a delegate rather than an instance, so the telemetry DB is produced from
            // _database through CreateTelemetryDb.
            ServiceLocator.Add(() => _database.CreateTelemetryDb());
        }

        public void ExecuteOnUiThread(Action callback)
        {
            Execute.OnUIThread(callback);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Removes the registration added by Initialize. The Contains check skips the
                    // removal when nothing was registered.
                    if (ServiceLocator.Contains<ITelemetryDB>())
                    {
                        ServiceLocator.Remove<ITelemetryDB>();
                    }

                    _serviceBus.SafeDispose();
                    _databaseServiceBus.SafeDispose();
                    _database.SafeDispose();
                    AlphaPersonalNetworkService = null;
                }

                // Set even when disposing is false, so any later call does nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }

        private IDatabase CreateDatabase(Guid localNodeId, string messageQueueName)
        {
            // A new GUID suffix gives each instance its own database endpoint name.
            string databaseEndpointName = ServiceBusEndPointNames.Database + Guid.NewGuid();
            // The client bus joins the telemetry client, database and incoming endpoint names, and
            // listens on the queue passed in.
            _serviceBus = ServiceLocator.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNameHelper.Concat(Elronex.AlphaService.Telemetry.Helper.ServiceBusEndPointNames.TelemetryClient, ServiceBusEndPointNames.Database, ServiceBusEndPointNames.Incoming), messageQueueName);

            DatabaseSettings databaseSettings = new DatabaseSettings();
            Settings.Read(databaseSettings);
            // Settings must be read before this call, because the alive intervals for both the
            // incident and the node come from databaseSettings.
            ITelemetryIncident telemetryIncident = _contentFactory.CreateTelemetryIncident(localNodeId, IsPrivateIncident, databaseSettings.AliveIncident);

            // The connector bus uses databaseEndpointName as its queue name. CreateDatabase
            // receives the same name, which ties the connector to the database's own bus.
            _databaseServiceBus = _contentFactory.CreateDatabaseServiceBus(ServiceBusEndPointNameHelper.Concat(new string[] { ServiceBusEndPointNames.Database, "Connector" }), databaseEndpointName, localNodeId, databaseSettings.AliveNode);
            // Must run after both buses have been assigned, since it subscribes each one to the
            // other.
            SetupServiceBus();
            return _contentFactory.CreateDatabase(ServiceLocator.Resolve<IServiceBusFactory>(), Settings, localNodeId, databaseEndpointName, IsPrivateIncident, telemetryIncident, ServiceLocator.Resolve<IDatabaseRepositoryFactory>());
        }

        private void SetupServiceBus()
        {
            // Each bus subscribes the other for every message type, forwarding all traffic in both
            // directions.
            _serviceBus.Subscribe<object>(_databaseServiceBus);
            _databaseServiceBus.Subscribe<object>(_serviceBus);
        }
    }
}
