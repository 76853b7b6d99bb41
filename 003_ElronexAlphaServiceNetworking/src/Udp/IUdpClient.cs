using JetBrains.Annotations;
using System;
using System.Net;

namespace Elronex.AlphaService.Networking.Udp
{
    public interface IUdpClient: IDisposable
    {
        /// <summary>
        /// Returns the number of bytes sent, as the standard UdpClient send does.
        /// </summary>
        int SendTo(byte[] buffer, IPEndPoint remoteEP);

        /// <summary>
        /// Joins a multicast group.
        /// </summary>
        /// <param name="multicastAddr">The multicast addr.</param>
        /// <param name="localAddress">The local address.</param>
        void JoinMulticastGroup(IPAddress multicastAddr, IPAddress localAddress);

        /// <summary>
        /// Each BeginReceive must be matched by one EndReceive, which fills remoteEP with the
        /// sender.
        /// </summary>
        IAsyncResult BeginReceive(AsyncCallback requestCallback);

        byte[] EndReceive(IAsyncResult asyncResult, ref IPEndPoint remoteEP);
    }
}
