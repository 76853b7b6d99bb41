/*
 * Peer item for TCP links that records host and port and unregisters itself from the node when its
 * bus disconnects.
 */
using Elronex.ServiceBus;


namespace Elronex.AlphaService.Networking.Peer
{
	public class TcpPeerItem : PeerItem, ITcpPeerItem
	{
		public TcpPeerItem(string id, IServiceBus serviceBus, IPeerNode node, IPeerNaming naming) : base(id, serviceBus, node, naming)
		{
			// The handler uses the node parameter, not the base field, so removal still works
			// after Dispose.
			if (serviceBus is ITcpServiceBus sb)
				sb.Disconnected += (sender, disconnected) => { node.RemoveItem(this); };
		}

		public TcpPeerItem(string id, string host, int port, IServiceBus serviceBus, IPeerNode node, IPeerNaming naming) : this(id, serviceBus, node, naming)
		{
			Host = host;
			Port = port;
		}

		public string Host { get; private set; }

		public int Port { get; private set; }
	}
}
