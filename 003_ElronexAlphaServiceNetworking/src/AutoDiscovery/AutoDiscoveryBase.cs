/*
 * Turns a TCP client into a peer item and registers it with the peer node. Initialize stores the
 * service locator, factory, peer node and address, and must run before BuildItem. BuildItem
 * resolves the auto-discovery factory from the locator, builds a service bus over the client and
 * adds the new item to the node. Subclasses supply Invalidate and Reconnect and can override the
 * build, settings and dispose steps.
 */
using Elronex.AlphaService.Networking.Peer;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
  using System;
  using System.Reflection;
  using NLog;
  using Library;
  using Library.Settings;
  using Messages;
  using ServiceBus;
  using ProtoBuf;

  public abstract class AutoDiscoveryBase : IAutoDiscovery
  {
    internal ILogger Logger;
    protected IPeerNode _peerNode;
    protected IServiceLocator _serviceLocator;
    protected IPeerManagerServiceFactory _serviceFactory;
    protected INetworkAddress _networkAddress;
    protected readonly object _lockObject = new object();
    protected bool _disposedValue;

    protected AutoDiscoveryBase()
    {
      Logger = NLogManager.GetLogger(GetType());
    }

    public virtual void Initialize(IServiceLocator serviceLocator, IPeerManagerServiceFactory serviceFactory, IPeerNode peerNode,
      INetworkAddress networkAddress)
    {
      _peerNode = peerNode;
      _serviceFactory = serviceFactory;
      _serviceLocator = serviceLocator;
      _networkAddress = networkAddress;
    }

    protected virtual IPeerItem BuildItem(string id, ITcpClient tcpClient)
    {
      var factory = _serviceLocator.Resolve<IAutoDiscoveryFactory>();

      // The serializer gets every protobuf type from the assembly of PeerAuthenticate. PeerPing
      // and PeerRenameMachine are then removed from it before the bus is built.
      var serializer = new Messages.Serializer();
      serializer.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(PeerAuthenticate)));
      serializer.Remove<PeerPing>();
      serializer.Remove<PeerRenameMachine>();

      var serviceBus = factory.CreateTcpClientServiceBus(tcpClient, factory.CreateTcpSerializer(serializer));

      serviceBus.Subscribe<IExtensible>();
      serviceBus.Subscribe<RawMessage>();

      // The host and port set on the client are used first. Only when the host is blank or the
      // port is not positive are they read from the socket's remote endpoint. If that endpoint is
      // null too, the item gets a null host and port 0.
      string ip = null;
      int port = 0;
      if (!string.IsNullOrWhiteSpace(tcpClient.Host) && tcpClient.Port > 0)
      {
        ip = tcpClient.Host;
        port = tcpClient.Port;
      }
      else if (tcpClient.Client.RemoteEndPoint != null)
      {
        ip = ((System.Net.IPEndPoint)tcpClient.Client.RemoteEndPoint).Address.ToString();
        port = ((System.Net.IPEndPoint)tcpClient.Client.RemoteEndPoint).Port;
      }

      var peerItem = factory.CreateTcpPeerItem(id, ip, port, serviceBus, _peerNode, factory.CreatePeerNaming());

      // An item with a null id goes into the node's pending list until AddItem is called again
      // with an id.
      _peerNode.AddItem(peerItem);

      Logger.Info("New peer item added: {0} - {1}",
        id ?? "<unknown>", tcpClient.Client.RemoteEndPoint);
      return peerItem;
    }

    protected void ListenerOnTcpClientAccepted(ITcpClient tcpClient, object state)
    {
      // The state object carries the peer id, and Authenticate runs only when that id is non-null.
      var item = BuildItem((string)state, tcpClient);
      if (state != null)
        item.Authenticate();
    }

    protected virtual void LoadSettings(object settings)
    {
      _serviceLocator.Resolve<ISettings>().Read(settings);
    }

    protected virtual void Dispose(bool disposing)
    {
      _disposedValue = true;
    }

    #region IDisposable Support
    public void Dispose()
    {
      Dispose(true);
    }
    #endregion

    public abstract void Invalidate();
    public abstract void Reconnect();
  }
}
