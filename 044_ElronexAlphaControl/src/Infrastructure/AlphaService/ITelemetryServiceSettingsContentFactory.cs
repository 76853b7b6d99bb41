/*
 * Creates the telemetry incident, the database and the database service bus, each tied to a local
 * node Guid. CreateDatabase takes an ITelemetryIncident, so an incident has to exist before the
 * database is created.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    using System;

    using Elronex.AlphaService.Contracts;
    using Elronex.AlphaService.Database;

    public interface ITelemetryServiceSettingsContentFactory
    {
        ITelemetryIncident CreateTelemetryIncident(Guid localNodeId, bool isPrivateIncident, int aliveIncident);

        IDatabase CreateDatabase(
            IServiceBusFactory serviceBusFactory,
            Elronex.Library.Settings.ISettings settings,
            Guid localNodeId,
            string databaseMessageQueueName,
            bool isPrivateIncident,
            ITelemetryIncident telemetryIncident,
            IDatabaseRepositoryFactory databaseRepositoryFactory);

        IDatabaseServiceBus CreateDatabaseServiceBus(string name, string databaseMessageQueueName, Guid localNodeId, int aliveNode);
    }
}
