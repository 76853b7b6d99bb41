/*
 * Contract for a TCP listener that starts from network settings, raises TcpClientAccepted for each
 * accepted client, and stops on request.
 */
using System;
using System.Net;
using Elronex.Library;

namespace Elronex.AlphaService.Networking
{
    public delegate void TcpClientAccepted(TcpClientWrapper tcpClient, object state);

    public interface INetworkListener: IDisposable
    {
        event TcpClientAccepted TcpClientAccepted;

        IPAddress Host { get; }
        int Port { get; }

        void Start(INetworkSettings settings);

        void Stop();
    }
}
