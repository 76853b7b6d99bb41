/*
 * Creates UDP clients bound to an endpoint or a server bound to an interface index and port, each
 * with a TTL.
 */
using System.Net;

namespace Elronex.AlphaService.Networking.Udp
{
    public interface IUdpFactory
    {
        IUdpClient CreateUdpClient(IPEndPoint endPoint, short ttl);
        IUdpClient CreateUdpServer(int networkInterfaceIndex, int port, short ttl);
    }
}
