using System;
using System.IO;
using System.Reflection;
using Elronex.AlphaService.Messages;
using ProtoBuf;

using Moq;

using Elronex.AlphaService.Networking.Peer;
using Elronex.ServiceBus;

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
        /// The item talks to its remote end over a TCP bus on a stream pair: it writes to
        /// sendBuffer and reads receiveBuffer. The bus queue runs only on ForceReceive.
        /// </summary>
        public PeerItemWrapper( IPeerNode node, string id, Stream sendBuffer, Stream receiveBuffer )
        {
            // The link serializer of the peer network (see AutoDiscoveryBase.BuildItem).
            var serializer = new Elronex.AlphaService.Messages.Serializer();
            serializer.AppendProtoBufsFromAssembly( Assembly.GetAssembly( typeof( PeerAuthenticate ) ) );

            var queueFactory = new MessageQueueSyncForUnitTestsFactory();
            this.ServiceBus = new TcpClientServiceBus( new StreamTcpClient( id, sendBuffer, receiveBuffer ), new TcpSerializer( serializer ), queueFactory );
            this.ServiceBus.Subscribe<IExtensible>();
            this.ServiceBus.Subscribe<RawMessage>();
            this.MessageQueue = queueFactory.Queue;

            this.Item = new PeerItem( id, this.ServiceBus, node, new PeerNaming() );
        }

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

    public class MessageQueueSyncForUnitTestsFactory : IMessageQueueFactory
    {
        public MessageQueueSyncForUnitTests Queue { get; private set; }

        public IMessageQueue CreateMessageQueue( string name, Logger logger )
        {
            return this.Queue = new MessageQueueSyncForUnitTests( name, logger );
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
        public new void OnIdle()
        {
            base.OnIdle();
        }
    }
}
