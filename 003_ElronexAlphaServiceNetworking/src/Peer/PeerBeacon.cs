/*
 * Discovers peers over UDP. Start binds a UDP client on LocalAddress:Port, optionally joins the
 * multicast group, and keeps one asynchronous receive outstanding, re-arming it after each
 * datagram. Each datagram is read as one length byte followed by a serialized PeerPing. A ping
 * from an unknown node that is not hub-to-hub causes a TCP connect back to the advertised port
 * when TcpClientAccepted has subscribers. The connected client is then raised with the remote node
 * id. SendPing works the other way: it sends this node's ping once through each multicast-capable
 * Ethernet or Wi-Fi interface that is up. The node supplies the id, the device type and the
 * known-id check, and it is cleared on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using NLog;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Networking.Udp;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Networking.Peer
{
  public class PeerBeacon : IPeerBeacon
  {
    #region members

    private static readonly Logger Logger = NLogManager.GetLogger(typeof (PeerBeacon));
    /// <summary>
    /// ConnectToTcpClient waits this long; when it runs out, the client is disposed and a
    /// TimeoutException is thrown.
    /// </summary>
    private const int CONNECT_TIMEOUT_IN_SECONDS = 5;

    private readonly IUdpFactory _udpFactory;
    private readonly INetworkInterface _networkInterface;
    private readonly Serializer _serializer = new Serializer();

    private bool _disposed;
    private IPeerNode _node;
    private IUdpClient _udpListener;

    #endregion

    #region construct and destruct

    public PeerBeacon(IPAddress localAddress, IPeerNode node, IUdpFactory udpFactory, INetworkInterface networkInterface)
    {
      Logger.Debug("Creating");

      LocalAddress = localAddress;
      _node = node;
      _udpFactory = udpFactory;
      _networkInterface = networkInterface;
    }

    /// <summary>
    /// Runs the same Dispose, so the UDP listener is released even if Dispose was never called.
    /// </summary>
    ~PeerBeacon()
    {
      Dispose();
    }

    #endregion

    #region Implementation of IPeerBeacon

    public event TcpClientAccepted TcpClientAccepted;

    public int Port { get; private set; }
    public IPAddress MulticastGroup { get; private set; }
    public IPAddress LocalAddress { get; private set; }
    public int Ttl { get; private set; }

    /// <summary>
    /// The flag makes teardown run once. After it, _node is null.
    /// </summary>
    public void Dispose()
    {
      if (_disposed)
        return;

      _disposed = true;

      DisposeUdpListener();
      _node = null;
    }

    /// <summary>
    /// The settings are copied into the properties first, because SetupUdpListener reads Port,
    /// MulticastGroup and Ttl from them.
    /// </summary>
    public void Start(IPeerSettings settings)
    {
      Port = settings.Port;
      MulticastGroup = settings.MulticastGroup;
      Ttl = settings.Ttl;

      SetupUdpListener();
    }

    /// <summary>
    /// Same as Start(settings), but it joins the group on each given address. A join that fails is
    /// logged and skipped, and the other addresses are still tried.
    /// </summary>
    public void Start(IPeerSettings settings, IEnumerable<IPAddress> localAddresses)
    {
      Port = settings.Port;
      MulticastGroup = settings.MulticastGroup;
      Ttl = settings.Ttl;

      SetupUdpListener(localAddresses);
    }

    /// <summary>
    /// Only the UDP listener is released; the node is kept, so Start can be called again.
    /// </summary>
    public void Stop()
    {
      DisposeUdpListener();
    }

    /// <summary>
    /// Example: with two qualifying interfaces, two short-lived sockets each send the same ping to
    /// host:port. If one interface fails, the error is logged and the next is still tried.
    /// reconnectPort goes into the ping's port field, and receivers connect back to that port.
    /// </summary>
    public void SendPing(IPAddress host, int port, int reconnectPort)
    {
      IPEndPoint endPoint = new IPEndPoint(host, port);

      Logger.Trace<IPEndPoint>("Sending 'ping' to {0}", endPoint);

      foreach (int index in GetNetworkInterfaceIndices())
      {
        try
        {
          using (IUdpClient udpClient = _udpFactory.CreateUdpServer(index, port, (short) Ttl))
          {
            udpClient.SendTo(SerializePingMessage(reconnectPort), endPoint);
          }
        }
        catch (Exception ex)
        {
          Logger.Error(String.Format("Failed sending 'ping' to {0} - Index:{1} [{2} - {3}]", endPoint, index, ex, ex.Message), ex);
        }
      }
    }

    #endregion

    #region publish / dispatch methods

    protected byte[] SerializePingMessage(int port)
    {
      // The payload is prefixed with one length byte, so a 40-byte payload goes out as 41 bytes
      // starting with 40. The byte cast keeps only the low 8 bits, so the payload must stay under
      // 256 bytes for the reader to get all of it.
      byte[] data = _serializer.SerializePayload(typeof (PeerPing), new PeerPing {node_id = _node.Id, port = port, device_type = _node.DeviceType});
      return new[] { (byte) data.Length }.Concat(data).ToArray();
    }

    protected PeerPing DeserializePingMessage(byte[] bytesReceived)
    {
      // Deserializes only the `length` bytes after the prefix and ignores the rest. Example: [3,
      // a, b, c, x] decodes a, b, c.
      byte length = bytesReceived[0];
      return _serializer.Deserialize<PeerPing>(bytesReceived.BlockCopy(1, length));
    }

    #endregion

    #region [---- NetworkInterfaceIndices ----]

    private IEnumerable<int> GetNetworkInterfaceIndices()
    {
      // Yields the IPv4 interface index of each qualifying interface; UdpClientSocket uses that
      // index as the outgoing multicast interface.
      return
        _networkInterface
          .GetAllNetworkInterfaces()
          .Where(x => x.SupportsMulticast && x.OperationalStatus == OperationalStatus.Up && (x.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || x.NetworkInterfaceType == NetworkInterfaceType.Ethernet))
          .Select(x => x.GetIPProperties().GetIPv4Properties().Index);
    }

    #endregion

    #region [---- UdpListener Methods ----]

    /// <summary>
    /// Disposes any earlier listener, so a repeated Start replaces it. The multicast group is
    /// joined on LocalAddress only.
    /// </summary>
    private void SetupUdpListener()
    {
      DisposeUdpListener();

      IPEndPoint localEndpoint = new IPEndPoint(LocalAddress, Port);

      Logger.Trace($"Starting udp listener: {localEndpoint}");
      _udpListener = _udpFactory.CreateUdpClient(localEndpoint, (short) Ttl);

      if (MulticastGroup != null)
      {
        Logger.Trace($"Joining multicast group - {MulticastGroup} - {LocalAddress}");
        _udpListener.JoinMulticastGroup(MulticastGroup, LocalAddress);
      }

      BeginReceive(_udpListener);
    }

    /// <summary>
    /// The socket is still bound to LocalAddress:Port; only the group membership is added per
    /// address.
    /// </summary>
    private void SetupUdpListener(IEnumerable<IPAddress> localAddresses)
    {
      DisposeUdpListener();

      IPEndPoint localEndpoint = new IPEndPoint(LocalAddress, Port);

      Logger.Trace($"Starting udp listener: {localEndpoint}");
      _udpListener = _udpFactory.CreateUdpClient(localEndpoint, (short) Ttl);

      if (MulticastGroup != null)
      {
        foreach (IPAddress ip in localAddresses)
        {
          try
          {
            _udpListener.JoinMulticastGroup(MulticastGroup, ip);
            Logger.Trace($"Joining multicast group - {MulticastGroup} - {ip}");
          }
          catch (Exception ex)
          {
            Logger.Warn($"Failed joining multicast group  - {MulticastGroup} - {ip} [{ex} - {ex.Message}]");
          }
        }
      }

      BeginReceive(_udpListener);
    }

    private void DisposeUdpListener()
    {
      if (_udpListener == null)
        return;

      Logger.Trace("Disposing udp listener");

      _udpListener.Dispose();
      _udpListener = null;
    }

    /// <summary>
    /// ObjectDisposedException means Stop or Dispose already released the client, so the receive
    /// loop ends quietly. Any other error disposes the listener, and no more pings are read until
    /// Start is called again.
    /// </summary>
    private void BeginReceive(IUdpClient udpListener)
    {
      try
      {
        udpListener.BeginReceive(UdpListenerReceive);
      }
      catch (ObjectDisposedException)
      {
      }
      catch (Exception ex)
      {
        Logger.FatalException(string.Format("Failed waiting for incoming data via udp: {0} - {1}", ex, ex.Message), ex);
        DisposeUdpListener();
      }
    }

    private void UdpListenerReceive(IAsyncResult ar)
    {
      // Both IUdpClient implementations pass themselves as the async state, so the cast gives back
      // the client that started this receive.
      IUdpClient udpListener = (IUdpClient)ar.AsyncState;

      try
      {
        IPEndPoint groupEp = null;
        // groupEp is filled in with the sender's endpoint.
        byte[] bytesReceived = udpListener.EndReceive(ar, ref groupEp);

        Logger.Trace(()=>$"Received a broadcast from {groupEp}: {bytesReceived.ToHex()}");

        // A bad datagram or a failed handler only produces a trace log here, and the finally block
        // still re-arms the receive.
        HandleReceivedPing(groupEp, DeserializePingMessage(bytesReceived));
      }
      catch (ObjectDisposedException)
      {
        // Clearing the local keeps the finally block from re-arming a disposed client.
        udpListener = null;
      } catch(Exception ex)
      {
        Logger.TraceException(
          $"Error retrieving broadcast via udp from {LocalAddress}: {ex} - {ex.Message}", ex);
      }
      finally
      {
        // continue reading
        if (udpListener != null)
          BeginReceive(udpListener);
      }
    }

    #endregion

    #region [---- PING handling ----]

    /// <summary>
    /// The filters run in order: hub-to-hub pings are dropped, then pings with an empty, whitespace
    /// or known id, and without subscribers nothing happens. Connect failures are logged here and
    /// not rethrown.
    /// </summary>
    private void HandleReceivedPing(IPEndPoint endPoint, PeerPing message)
    {
      // dismiss hubs if we are a hub as well
      if(_node.DeviceType==DeviceType.HUB && (message.device_type == DeviceType.HUB))
      {
        Logger.Trace("Ignoring peer connection request from other HUB ({0} - {1}:{2}) -> message dropped", message.node_id, endPoint?.Address, message.port);
        return;
      }

      if (String.IsNullOrWhiteSpace(message.node_id) || _node.IsKnownId(message.node_id))
      {
        Logger.Trace("Peer known ({0} - {1}:{2}) -> message dropped", message.node_id, endPoint?.Address, message.port);
        return;
      }

      if (TcpClientAccepted != null)
      {
        try
        {
          ConnectToTcpClient(endPoint, message);
        }
        catch (Exception ex)
        {
          Logger.ErrorException(
            string.Format("Peer rejected ({0} - {1}:{2}) [{3} - {4}]", message.node_id, endPoint.Address, message.port, ex.GetType(), ex.Message), ex);
        }
      }
    }

    /// <summary>
    /// Connects to the sender's UDP source address, but on the port advertised in the ping rather
    /// than the UDP source port. EndConnect rethrows any connection error, which HandleReceivedPing
    /// then logs.
    /// </summary>
    protected internal virtual void ConnectToTcpClient(IPEndPoint endPoint, PeerPing message)
    {
      TcpClient tcpClient = new TcpClient();

      IAsyncResult result = tcpClient.BeginConnect(endPoint.Address.ToString(), message.port, null, null);
      if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(CONNECT_TIMEOUT_IN_SECONDS), false))
      {
        TypeExtensions.SafeDispose(ref tcpClient);
        throw new TimeoutException(String.Format("Timout expired ({0} secs)", CONNECT_TIMEOUT_IN_SECONDS));
      }

      tcpClient.EndConnect(result);

      // Raised on the receive callback's thread, with the remote node id as the second argument.
      TcpClientAccepted(new TcpClientWrapper(tcpClient), message.node_id);
      Logger.Debug("Peer accepted ({0} - {1}:{2})", message.node_id, endPoint.Address, message.port);
    }

    #endregion
  }
}
