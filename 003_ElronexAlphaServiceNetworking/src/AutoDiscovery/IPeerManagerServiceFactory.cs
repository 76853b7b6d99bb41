/*
 * Builds the peer beacons and node monitors. Beacon asks for one beacon per local address, plus a
 * throwaway beacon with a null address for pings.
 */
using System.Net;
using Elronex.Library.Threading;
using Elronex.ServiceBus;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaService.Networking.Udp;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public interface IPeerManagerServiceFactory
    {
        IPeerBeacon CreatePeerBeacon(IPAddress localAddress, IPeerNode node, IUdpFactory udpFactory, INetworkInterface networkInterface);
        IPeerNodeMonitor CreatePeerNodeMonitor(IServiceBus serviceBus, IBackgroundTimer timer);
    }
}
