/*
 * Multicast group, port, TTL and on/off switches that Beacon reads for its beacons and pings.
 */
using System.Net;

namespace Elronex.AlphaService.Networking.Peer
{
    public interface IPeerSettings
    {
        bool IsActive { get; set; }
        bool CanSendUdpPing { get; set; }
        int Port { get; set; }
        IPAddress MulticastGroup { get; set; }
        int Ttl { get; set; }
    }
}
