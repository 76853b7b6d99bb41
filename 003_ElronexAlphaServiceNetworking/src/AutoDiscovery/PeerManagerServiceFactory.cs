/*
 * Default factory that constructs PeerBeacon and PeerNodeMonitor directly from the given
 * arguments.
 */
using JetBrains.Annotations;
using Elronex.Library.Threading;
using Elronex.ServiceBus;
using System.Net;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaService.Networking.Udp;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public class PeerManagerServiceFactory : IPeerManagerServiceFactory
    {

        /// <summary>
        /// localAddress may be null, as it is for Beacon's one-off ping beacon.
        /// </summary>
        public IPeerBeacon CreatePeerBeacon(IPAddress localAddress, [NotNull]IPeerNode node, IUdpFactory udpFactory, INetworkInterface networkInterface)
        {
            return new PeerBeacon(localAddress, node, udpFactory, networkInterface);
        }

        public IPeerNodeMonitor CreatePeerNodeMonitor([NotNull]IServiceBus serviceBus, IBackgroundTimer timer)
        {
            return new PeerNodeMonitor(serviceBus, timer);
        }
    }
}
