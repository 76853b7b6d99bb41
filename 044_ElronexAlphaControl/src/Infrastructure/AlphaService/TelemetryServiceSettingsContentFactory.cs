/*
 * Builds the concrete telemetry incident, database and database service bus objects behind
 * ITelemetryServiceSettingsContentFactory, so TelemetryServiceSettings gets them only through that
 * interface. Each method returns a newly constructed object and sets any alive interval and node
 * values right after construction.
 */
using System;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public class TelemetryServiceSettingsContentFactory : ITelemetryServiceSettingsContentFactory
    {
        public ITelemetryIncident CreateTelemetryIncident(Guid localNodeId, bool isPrivateIncident, int aliveIncident)
        {
            // AliveIncident is set after construction, and a new RepositoryIncidentFactory is
            // created for each incident.
            return new TelemetryIncident(localNodeId, isPrivateIncident, new RepositoryIncidentFactory())
            {
                AliveIncident = aliveIncident
            };
        }

        public IDatabase CreateDatabase(IServiceBusFactory serviceBusFactory, ISettings settings, Guid localNodeId, string databaseMessageQueueName, bool isPrivateIncident, ITelemetryIncident telemetryIncident, IDatabaseRepositoryFactory databaseRepositoryFactory)
        {
            // The database gets its own service bus, created under the Database endpoint name on
            // the queue name passed in.
            return new Elronex.AlphaService.Database.Database(serviceBusFactory.Create(ServiceBusEndPointNames.Database, databaseMessageQueueName), settings, localNodeId, isPrivateIncident, telemetryIncident, databaseRepositoryFactory);
        }

        public IDatabaseServiceBus CreateDatabaseServiceBus(string name, string databaseMessageQueueName, Guid localNodeId, int aliveNode)
        {

            // Takes the global ServiceLocator instance rather than one passed in. AliveNode and
            // LocalNode are set after construction.
            var databaseServiceBus = new DatabaseServiceBus(name, databaseMessageQueueName, Elronex.Library.ServiceLocator.Instance)
            {
                AliveNode = aliveNode,
                LocalNode = localNodeId
            };

            return databaseServiceBus;

        }
    }
}
