using System;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Tests;
using Elronex.AlphaService.Telemetry;
using Elronex.Library;
using Elronex.ServiceBus;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// An alphaSERVICE on this computer, in this process: its settings file and database add-in (066) on a new Firebird
    /// database, on the queue of alphaCONTROL's personal network node. On one queue the service's endpoints carry no
    /// node name in front, so the alphaCONTROL node takes the name they start with, as for a service on its computer.
    /// </summary>
    internal sealed class LocalService : IDisposable
    {
        private readonly string _path;
        private readonly AlphaService.Addin.Database.AddIn _database = new AlphaService.Addin.Database.AddIn();

        public LocalService(string name)
        {
            _path = FirebirdServer.NewDatabasePath(name);
            Assert.IsTrue(FirebirdServer.CreateDatabase(_path));
            FirebirdServer.UseDatabase(_path);
            Network = AlphaPersonalNetworkService.CreateInstance(new AlphaPersonalNetworkSettings(), ServiceBusEndPointNames.Base);
            Buses = new ServiceBuses(Network.ServiceBusMessageQueueName);
            Replace(Network);
            Replace(Buses);
            RemoveDatabaseServices();
            _database.Initialize();
            _database.Start();
        }

        public IAlphaPersonalNetworkService Network { get; }

        public IServiceBusFactory Buses { get; }

        public static void Replace<T>(T service)
        {
            ServiceLocator.Instance.Remove<T>();
            ServiceLocator.Instance.Add(service);
        }

        public void Dispose()
        {
            _database.Dispose();
            Network.Dispose();
            RemoveDatabaseServices();
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(_path).DeleteDatabase();
        }

        /// <summary>
        /// What the database add-in registers: another test's registrations would make it throw, and its incident would
        /// keep later tests in this test's database.
        /// </summary>
        private static void RemoveDatabaseServices()
        {
            ServiceLocator.Instance.Remove<IDatabaseRepositoryFactory>();
            ServiceLocator.Instance.Remove<ITelemetrySettings>();
            ServiceLocator.Instance.Remove<ITelemetryIncident>();
        }

        /// <summary>
        /// The service's buses: its own queue is the node's, as the peer link joins them; named queues stay apart.
        /// </summary>
        private sealed class ServiceBuses : IServiceBusFactory
        {
            private readonly string _queue;

            public ServiceBuses(string queue)
            {
                _queue = queue;
            }

            public IServiceBus Create(string nameOfEndpoint) => new ServiceBus.ServiceBus(nameOfEndpoint, _queue);

            public IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue) => new ServiceBus.ServiceBus(nameOfEndpoint, nameOfMessageQueue);

            public IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory) =>
                new ServiceBus.ServiceBus(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory);

            public IServiceBus Create(ITcpClient tcpClient) => throw new NotSupportedException();
        }
    }
}
