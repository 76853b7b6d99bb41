/*
 * A multicast beacon bound to a local address that raises TcpClientAccepted and can send pings
 * carrying a reconnect port.
 */
using System.Collections.Generic;
using System.Net;

namespace Elronex.AlphaService.Networking.Peer
{
    public interface IPeerBeacon: System.IDisposable
    {
        event TcpClientAccepted TcpClientAccepted;

        int Port { get; }

        void Start(IPeerSettings settings);
        void Start(IPeerSettings settings, IEnumerable<IPAddress> localAddresses);
        void Stop();

        void SendPing(IPAddress host, int port, int reconnectPort);
    }
}
