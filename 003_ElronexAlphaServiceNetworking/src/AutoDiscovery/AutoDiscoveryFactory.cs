/*
 * Implements the auto-discovery factory that AutoDiscoveryBase resolves through the service
 * locator. Each method builds a new TCP serializer, TCP client service bus, peer naming or TCP
 * peer item directly from its arguments.
 */
namespace Elronex.AlphaService.Networking.AutoDiscovery
{
  using Messages;
  using Peer;
  using ServiceBus;
  using Library;

  public class AutoDiscoveryFactory : IAutoDiscoveryFactory
  {
    public ITcpSerializer CreateTcpSerializer(Serializer serializer)
    {
      return new TcpSerializer(serializer);
    }

    public ITcpServiceBus CreateTcpClientServiceBus(ITcpClient tcpClient, ITcpSerializer serializer)
    {
      return new TcpClientServiceBus(tcpClient, serializer);
    }

    public IPeerNaming CreatePeerNaming()
    {
      return new PeerNaming();
    }


    public ITcpPeerItem CreateTcpPeerItem(string id, string host, int port, IServiceBus serviceBus, IPeerNode node, IPeerNaming naming)
    {
      return new TcpPeerItem(id, host, port, serviceBus, node, naming);
    }
  }
}
