/*
 * Runs the database endpoint's service bus and, on idle calls, writes a keep-alive timestamp for
 * the local node into its IncidentConnection row, inserting that row on first use.
 */
using System;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// The bus of the database endpoint. When its queue is idle it keeps the IncidentConnection row of the local
    /// node fresh (at most every half AliveNode seconds), which TelemetryDB reads as the list of connected nodes.
    /// </summary>
    public class DatabaseServiceBus : ServiceBus.ServiceBus, IDatabaseServiceBus
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(DatabaseServiceBus));

        private readonly IServiceLocator _serviceLocator;

        private DateTime _lastAliveAt = DateTime.MinValue;

        public DatabaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IServiceLocator serviceLocator)
            : base(nameOfEndpoint, nameOfMessageQueue)
        {
            _serviceLocator = serviceLocator;
        }

        public int AliveNode { get; set; }

        public Guid LocalNode { get; set; }

        public void OnIdle()
        {
            // Skips when no local node is set or too little time has passed. With AliveNode = 30 a
            // write happens at most every 15 seconds, and AliveNode = 0 allows one on every idle
            // call.
            if (LocalNode == Guid.Empty || DateTime.Now - _lastAliveAt < TimeSpan.FromSeconds(AliveNode / 2.0))
            {
                return;
            }

            // Set before the write, so a failing write is not retried until the next interval.
            _lastAliveAt = DateTime.Now;
            try
            {
                // Uses a registered factory when the locator has one, otherwise a default
                // DatabaseRepositoryFactory.
                var factory = _serviceLocator.Contains<IDatabaseRepositoryFactory>()
                    ? _serviceLocator.Resolve<IDatabaseRepositoryFactory>()
                    : new DatabaseRepositoryFactory();
                using (var repository = factory.CreateDatabaseRepository<IncidentConnection>(false, true, false))
                {
                    // Read once, so the lookup, the insert and WhoSavesThis all use the same node
                    // even if LocalNode changes meanwhile.
                    var localNode = LocalNode;
                    var connection = repository.FirstOrDefault(c => c.NodeID == localNode)
                                     ?? repository.Insert(new IncidentConnection { NodeID = localNode });
                    connection.TimeStamp = DateTime.Now;
                    connection.WhoSavesThis = localNode;
                    repository.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed rather than thrown out of OnIdle.
                Logger.Error(ex, "Keep-alive of node {0} not written: {1}", LocalNode, ex.Message);
            }
        }
    }
}
