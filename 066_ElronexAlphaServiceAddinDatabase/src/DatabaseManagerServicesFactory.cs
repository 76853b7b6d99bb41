/*
 * Puts the creation of the database and connector bus, and the calls on the process-wide
 * serializer, behind IDatabaseManagerServicesFactory, so DatabaseManager depends only on that
 * interface. Each method of the concrete class passes its arguments straight to a constructor or
 * to Serializer.Instance and adds no logic of its own.
 */
using System;
using System.Reflection;

using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Messages;
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;

using Elronex.Library;

namespace Elronex.AlphaService.Addin.Database
{
    /// <summary>
    /// DatabaseManager calls the Append method in its constructor and the Remove method in Dispose,
    /// always with the same assembly.
    /// </summary>
    public interface IDatabaseManagerServicesFactory
    {
        void SerializerAppendProtoBufsFromAssembly(Assembly assembly);
        void SerializerRemoveProtoBufsFromAssembly(Assembly assembly);
        IServiceBus CreateDatabaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IServiceLocator serviceLocator, int aliveNode, Guid uniqueIdOfComputer);
        IDatabase CreateDatabase(IServiceBus serviceBus, Library.Settings.ISettings settings, Guid localNode, bool isPrivateIncident, ITelemetryIncident telemetryIncident, IDatabaseRepositoryFactory databaseRepositoryFactory);
    }

    public class DatabaseManagerServicesFactory : IDatabaseManagerServicesFactory
    {
        public IDatabase CreateDatabase(IServiceBus serviceBus, Library.Settings.ISettings settings, Guid localNode, bool isPrivateIncident, ITelemetryIncident telemetryIncident, IDatabaseRepositoryFactory databaseRepositoryFactory)
        {
            return new AlphaService.Database.Database(serviceBus, settings, localNode, isPrivateIncident, telemetryIncident, databaseRepositoryFactory);
        }

        public IServiceBus CreateDatabaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IServiceLocator serviceLocator, int aliveNode, Guid uniqueIdOfComputer)
        {
            // AliveNode and LocalNode are set through the object initializer after the constructor
            // runs, not passed to it.
            return new DatabaseServiceBus(nameOfEndpoint, nameOfMessageQueue, serviceLocator) { AliveNode = aliveNode, LocalNode = uniqueIdOfComputer };
        }

        public void SerializerRemoveProtoBufsFromAssembly(Assembly assembly)
        {
            // Acts on the shared Serializer.Instance, so the removal affects every user of that
            // instance in the process.
            Serializer.Instance.RemoveProtoBufsFromAssembly(assembly);
        }

        public void SerializerAppendProtoBufsFromAssembly(Assembly assembly)
        {
            Serializer.Instance.AppendProtoBufsFromAssembly(assembly);
        }
    }
}
