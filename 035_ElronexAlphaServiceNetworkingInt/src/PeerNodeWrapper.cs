using Elronex.AlphaService.Networking.Peer;
using Moq;
using Elronex.ServiceBus;
using System;
using System.Collections.Generic;
using System.IO;

namespace Elronex.AlphaService.Networking.Integration.Tests
{
    /// <summary>
    /// We need to wrap and configure a lot of layers to create the test environment.
    /// </summary>
    class PeerNodeWrapper : IDisposable
    {
        public IPeerNode Node { get; private set; }
        public Mock<IServiceBus> MockedServiceBus { get; private set; }

        private List<PeerItemWrapper> _itemWrappers = new List<PeerItemWrapper>();

        public PeerNodeWrapper( string id )
        {
            // Only this constructor creates the mock, so MockedServiceBus stays null when a
            // service bus is supplied.
            this.MockedServiceBus = new Mock<IServiceBus>();
            this.Node = new PeerNode( id, this.MockedServiceBus.Object );
        }

        public PeerNodeWrapper( string id, IServiceBus servicebus )
        {
            this.Node = new PeerNode( id, servicebus );
        }

        /// <summary>
        /// Only the node is disposed here; the item wrappers are left for their own Dispose, and a
        /// second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if ( this.Node != null )
            {
                this.Node.Dispose();
                this.Node = null;
            }
        }

        /// <summary>
        /// Force the receive to process any queued message.
        /// </summary>
        public void ForceReceive()
        {
            this._itemWrappers.ForEach( item => item.ForceReceive() );
        }

        /// <summary>
        /// Add an item to the peer node.
        /// </summary>
        public PeerItemWrapper AddItem( string id, Stream sendBuffer, Stream receiveBuffer )
        {
            if ( id == null )
            {
                // A null id becomes the node id plus a one-based position, for example "A_1" then
                // "A_2"; an explicit id that matches a generated one would collide.
                id = string.Format( "{0}_{1}", this.Node.Id, this._itemWrappers.Count + 1 );
            }

            var itemWrapper = new PeerItemWrapper( this.Node, id, sendBuffer, receiveBuffer );
            this._itemWrappers.Add( itemWrapper );
            // The item is registered under the same id as its wrapper, so ForceReceive reaches
            // every item the node knows.
            Node.Items.Add( id, itemWrapper.Item );
            return itemWrapper;
        }
    }
}
