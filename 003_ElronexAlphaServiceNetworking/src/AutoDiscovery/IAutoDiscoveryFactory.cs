/*
 * Creates the TCP-side pieces of a peer connection: a serializer, a service bus over a TCP client
 * using that serializer, peer naming, and a peer item that binds id, host and port to them.
 */
using Elronex.Library;
using Elronex.ServiceBus;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public interface IAutoDiscoveryFactory
    {
        ITcpSerializer CreateTcpSerializer(Serializer serializer);
        ITcpServiceBus CreateTcpClientServiceBus(ITcpClient tcpClient, ITcpSerializer serializer);
        IPeerNaming CreatePeerNaming();
        ITcpPeerItem CreateTcpPeerItem(string id, string host, int port, IServiceBus serviceBus, IPeerNode node, IPeerNaming naming);
    }
}
