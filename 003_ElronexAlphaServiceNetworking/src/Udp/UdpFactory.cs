/*
 * Creates the two IUdpClient kinds PeerBeacon uses: an endpoint-bound UdpClientWrapper for
 * listening and a per-interface UdpClientSocket for sending pings. Both methods are virtual.
 */
using System.Net;

namespace Elronex.AlphaService.Networking.Udp
{
  public class UdpFactory : IUdpFactory
  {
    public virtual IUdpClient CreateUdpClient(IPEndPoint endPoint, short ttl)
    {
      return new UdpClientWrapper(endPoint, ttl);
    }

    public virtual IUdpClient CreateUdpServer(int networkInterfaceIndex, int port, short ttl)
    {
      return new UdpClientSocket(networkInterfaceIndex, port, ttl);
    }
  }
}
