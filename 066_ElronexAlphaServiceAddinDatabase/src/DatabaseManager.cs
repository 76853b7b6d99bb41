/*
 * Links the host's main service bus to a database-side bus. The constructor registers the database
 * message assembly with the serializer. It creates the database on its own bus endpoint and a
 * connector bus on the same queue name, resolves the main bus, and then sets up the forwarding
 * subscriptions. Dispose undoes these steps: it removes the serializer registration and then
 * releases both buses and the database.
 */
using System;
using System.Reflection;
using NLog;

using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.ServiceBus;

using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Addin.Database
{
    public class DatabaseManager : IDisposable
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(DatabaseManager));
        private IDatabase database;
        private IServiceBus _databaseServiceBus;
        private IServiceBus _serviceBus;
        private readonly IDatabaseManagerServicesFactory _databaseManagerServicesFactory;

        public DatabaseManager(IServiceLocator serviceLocator, IDatabaseManagerServicesFactory databaseManagerServicesFactory)
        {
            Logger.Debug("Starting DatabaseManager");

            _databaseManagerServicesFactory = databaseManagerServicesFactory;
            databaseManagerServicesFactory.SerializerAppendProtoBufsFromAssembly(typeof(AlphaService.Database.Messages.IDatabaseMessage).Assembly);

            var settings = serviceLocator.Resolve<Library.Settings.ISettings>();

            // A fresh Guid is appended so each manager gets its own queue name. The database's bus
            // and the connector are both given this name, which ties them to one queue.
            string databaseServiceBusMessageQueueEndpoint = ServiceBusEndPointNames.Database + Guid.NewGuid();
            database = databaseManagerServicesFactory.CreateDatabase(serviceLocator.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNames.Database, databaseServiceBusMessageQueueEndpoint), settings, Computer.UniqueIdOfComputer(), false, serviceLocator.Resolve<ITelemetryIncident>(), serviceLocator.Resolve<IDatabaseRepositoryFactory>());
            var databaseSettings = new DatabaseSettings();
            // Read fills databaseSettings from the resolved settings; only its AliveNode is used,
            // and it goes to the connector bus.
            settings.Read(databaseSettings);
            _databaseServiceBus = databaseManagerServicesFactory.CreateDatabaseServiceBus(ServiceBusEndPointNames.Database + "Connector", databaseServiceBusMessageQueueEndpoint, serviceLocator, databaseSettings.AliveNode, Computer.UniqueIdOfComputer());
            _serviceBus = serviceLocator.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNames.Database);

            SetupServiceBus();
        }

        public void Dispose()
        {
            Logger.Debug("Disposing");

            _databaseManagerServicesFactory.SerializerRemoveProtoBufsFromAssembly(typeof(AlphaService.Database.Messages.IDatabaseMessage).Assembly);
            // Both buses are released before the database they carry messages for.
            TypeExtensions.SafeDispose(ref _serviceBus);
            TypeExtensions.SafeDispose(ref _databaseServiceBus);
            TypeExtensions.SafeDispose(ref database);
        }

        private void SetupServiceBus()
        {
            // Registers the connector with the main bus for database messages, beeper requests,
            // telemetry state, base station renames and incident close commands.
            _serviceBus.Subscribe<AlphaService.Database.Messages.IDatabaseMessage>(_databaseServiceBus);
            _serviceBus.Subscribe<Telemetry.Messages.Internal.TelemetryActivateBeeperRequestBase>(_databaseServiceBus);
            _serviceBus.Subscribe<Telemetry.Messages.TelemetryState>(_databaseServiceBus);
            _serviceBus.Subscribe<Telemetry.Messages.CommandBaseStationRename>(_databaseServiceBus);
            _serviceBus.Subscribe<Telemetry.Messages.CommandIncidentClose>(_databaseServiceBus);

            // The reverse link registers the main bus with the connector: database messages go
            // both ways, and beeper responses answer the requests above.
            _databaseServiceBus.Subscribe<AlphaService.Database.Messages.IDatabaseMessage>(_serviceBus);
            _databaseServiceBus.Subscribe<Telemetry.Messages.Internal.TelemetryActivateBeeperResponseBase>(_serviceBus);
        }
    }
}
