/*
 * Implements IUdpClient on a raw IPv4 UDP socket whose outgoing multicast traffic is pinned to one
 * interface index. The port and TTL are only stored at construction; JoinMulticastGroup applies
 * them when it binds to localAddress:port and adds the membership. Receives reuse one buffer and
 * return a copy of just the bytes read, with the sender passed back through the ref argument.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Networking.Udp
{
  public class UdpClientSocket : IUdpClient
  {
    private Socket _socket;

    private readonly int _port;
    private readonly int _ttl;
    /// <summary>
    /// Sized for the largest UDP datagram. It is shared, so only one receive may be pending at a
    /// time; PeerBeacon re-arms only after EndReceive.
    /// </summary>
    private readonly byte[] receiveBuffer = new byte[65535];
    private EndPoint _receiveEndPoint = new IPEndPoint(IPAddress.Any, 0);

    public UdpClientSocket(int networkInterfaceIndex, int port, short ttl)
    {
      _port = port;
      _ttl = ttl;

      _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
      // IP_MULTICAST_IF takes an interface index in network byte order. On a little-endian host,
      // index 3 becomes 0x03000000.
      _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.HostToNetworkOrder(networkInterfaceIndex));
    }

    #region Implementation of IUdpClient

    public int SendTo(byte[] buffer, IPEndPoint remoteEP)
    {
      return _socket.SendTo(buffer, remoteEP);
    }

    public void JoinMulticastGroup(IPAddress multicastAddr, IPAddress localAddress)
    {
      // TTL and ReuseAddress must be set before Bind, and the membership is added after it.
      // ReuseAddress lets other sockets bind the same port.
      _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, _ttl);
      _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
      _socket.Bind(new IPEndPoint(localAddress, _port));
      _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(multicastAddr, localAddress));
    }

    public IAsyncResult BeginReceive(AsyncCallback requestCallback)
    {
      // Resetting the endpoint before each receive keeps a previous sender from carrying over.
      _receiveEndPoint = new IPEndPoint(IPAddress.Any, 0);
      return _socket.BeginReceiveFrom(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, ref _receiveEndPoint, requestCallback, this);
    }

    public byte[] EndReceive(IAsyncResult asyncResult, ref IPEndPoint remoteEP)
    {
      int bytes = _socket.EndReceiveFrom(asyncResult, ref _receiveEndPoint);
      remoteEP = (IPEndPoint)_receiveEndPoint;
      // Copied out so the next receive cannot overwrite data already returned.
      return receiveBuffer.BlockCopy(0, bytes);
    }

    public void Dispose()
    {
      TypeExtensions.SafeDispose(ref _socket);
    }

    #endregion
  }
}
