using System;

using Moq;

using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaService.Networking.PeerRepository;
using Elronex.ServiceBus;
using Elronex.AlphaService.Networking.Port;
using Elronex.AlphaService.Networking.Protocol;
using Elronex.AlphaService.Networking.Utils;

using NLog;

namespace Elronex.AlphaService.Networking.Integration.Tests
{
    /// <summary>
    /// We need to wrap and configure a lot of layers to create the test environment.
    /// </summary>
    class PeerItemWrapper : IDisposable
    {
        public IPeerItem Item { get; private set; }
        
        public TcpClientServiceBus ServiceBus { get; private set; }
        public MessageQueueSyncForUnitTests MessageQueue { get; private set; }

        /// <summary>
        /// Nulling Item makes repeated Dispose calls harmless.
        /// </summary>
        public void Dispose()
        {
            if ( this.Item != null )
            {
                this.Item.Dispose();
                this.Item = null;
            }
        }

        /// <summary>
        /// Force the receive to process any queued message.
        /// </summary>
        public void ForceReceive()
        {
            // Messages queued by the item are handled only here, synchronously, so a test controls
            // when each exchange step runs.
            this.MessageQueue.OnIdle();
        }
    }

    public class MessageQueueSyncForUnitTests : MessageQueueSync
    {
        public MessageQueueSyncForUnitTests( string name, Logger logger )
            : base( name, logger )
        { }

        /// <summary>
        /// Exposes the protected base OnIdle so tests can drain the queue on demand instead of
        /// waiting for an idle cycle.
        /// </summary>
        public void OnIdle()
        {
            base.OnIdle();
        }
    }
}
