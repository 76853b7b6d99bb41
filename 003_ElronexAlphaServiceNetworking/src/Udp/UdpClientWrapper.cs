/*
 * Implements IUdpClient over UdpClient bound to the given endpoint. It has broadcast enabled, uses
 * the given TTL, and has multicast loopback off, so its own multicast sends are not looped back to
 * this host.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Networking.Udp
{
  public class UdpClientWrapper : IUdpClient
  {
    private UdpClient _udpClient;
    
    public UdpClientWrapper(IPEndPoint endPoint, short ttl)
    {
      _udpClient = new UdpClient(endPoint)
      {
        MulticastLoopback = false,
        EnableBroadcast = true,
        Ttl = ttl,
      };
    }

    #region Implementation of IUdpClient

    public int SendTo(byte[] buffer, IPEndPoint remoteEP)
    {
      return _udpClient.Send(buffer, buffer.Length, remoteEP);
    }

    public void JoinMulticastGroup(IPAddress multicastAddr, IPAddress localAddress)
    {
      _udpClient.JoinMulticastGroup(multicastAddr, localAddress);
    }

    public IAsyncResult BeginReceive(AsyncCallback requestCallback)
    {
      // Passes itself as the async state, which PeerBeacon's callback casts back to IUdpClient.
      return _udpClient.BeginReceive(requestCallback, this);
    }

    public byte[] EndReceive(IAsyncResult asyncResult, ref IPEndPoint remoteEP)
    {
      // remoteEP receives the sender's endpoint.
      return _udpClient.EndReceive(asyncResult, ref remoteEP);
    }

    public void Dispose()
    {
      TypeExtensions.SafeDispose(ref _udpClient);
    }

    #endregion
  }
}
