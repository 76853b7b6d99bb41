/*
 * Connects the local service bus to remote peer items. Every IExtensible published locally goes
 * through SendToNetwork, which wraps it in a RawMessage, records its id, and delivers it either to
 * the one item named in the receiver path or to all items. Items without an id wait in a pending
 * list until AddItem sees them again with an id. A 500 ms timer sends alive pings and drops
 * expired message ids and disconnected items. One lock guards the pending list, the id table and
 * the cleanup pass.
 */
namespace Elronex.AlphaService.Networking.Peer
{
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using Messages;
  using Messages.Internal;
  using ServiceBus;
  using Library;
  using Library.Extensions;
  using ProtoBuf;

  public class PeerNode : IPeerNode
  {
    private readonly IPeerNaming _peerNaming;
    private readonly object _lockObject;

    /// <summary>
    /// The timer ticks every 500 ms and only checks these limits: cleanup runs at most every 10 s,
    /// message ids expire after 5 min, and pings go out at most every 1 s.
    /// </summary>
    private readonly int _cleanupIntervalInMSec;
    private readonly int _cleanupTimeoutInMSec;
    private readonly int _sendPingIntervalInMSec;
    private DateTime _cleanupLastTime;
    private DateTime _sendPingLastTime;

    /// <summary>
    /// The field is static, so every PeerNode in the process shares the cached machine name.
    /// </summary>
    private static string _machineNameBuffer;
    private IDisposableList<IPeerItem> _pendingItems;
    private IDictionary<string, DateTime> _receivedMessageIds;

    private IDisposable _messageCleanupTimer;


    public PeerNode(string id, IServiceBus serviceBus)
    {
      _peerNaming = new PeerNaming();
      _lockObject = new object();

      _cleanupIntervalInMSec = (int)Math.Round(new TimeSpan(0, 0, 10).TotalMilliseconds);
      _cleanupTimeoutInMSec = (int)Math.Round(new TimeSpan(0, 5, 0).TotalMilliseconds);
      _sendPingIntervalInMSec = (int)Math.Round(new TimeSpan(0, 0, 1).TotalMilliseconds);
      _pendingItems = new DisposableList<IPeerItem>();
      _receivedMessageIds = new ConcurrentDictionary<string, DateTime>();

      Id = id;
      ServiceBus = serviceBus;
      Items = new ConcurrentDictionary<string, IPeerItem>();

      // A lost-node notice, as sent by PeerNodeMonitor, removes the item with that id.
      ServiceBus.Subscribe<IExtensible>(SendToNetwork);
      ServiceBus.Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost);

      // The PeerNodeServiceBus overrides need the naming to recognise endpoint names nested under
      // this endpoint.
      if (ServiceBus is PeerNodeServiceBus peerNodeServiceBus)
        peerNodeServiceBus.Naming = _peerNaming;

      // The timer starts at once and repeats every 500 ms. Exceptions from a tick are swallowed,
      // so later ticks still run.
      _messageCleanupTimer = CreateTimer(state =>
      {
        try
        {
          SendAlivePing();
          CleanUp();
        }
        catch
        {
          // ignored
        }
      }, 0, 500);

      ServiceBus.IsActive = true;
    }

    public void Dispose()
    {
      // After the collections and the bus are set to null, IsKnownId, TryAddKnownMessageId,
      // RemoveItem and SendAlivePing check for null and return early.
      TypeExtensions.SafeDispose(ref _messageCleanupTimer);
      TypeExtensions.SafeDispose(ref _pendingItems);

      if (Items != null)
      {
        foreach (var item in Items)
        {
          item.Value.Dispose();
        }
        Items = null;
      }

      if (ServiceBus != null)
      {
        ServiceBus.Dispose();
        ServiceBus = null;
      }
      _receivedMessageIds = null;
    }

    public void AddItem(IPeerItem item)
    {
      // A null id means the peer has not identified itself yet. A later call with an id moves the
      // item into Items. If another item already holds that id, the existing one stays and this
      // item ends up in neither collection.
      if (item.Id == null)
      {
        lock (_lockObject)
          _pendingItems.Add(item);
      }
      else
      {
        lock (_lockObject)
        {
          if (_pendingItems.Contains(item))
            _pendingItems.Remove(item);
        }

        if (!Items.ContainsKey(item.Id))
          Items.Add(item.Id, item);
      }
    }

    public void RemoveItem(IPeerItem item)
    {
      // The item is disposed before it leaves the collections. The null checks let this run even
      // after the node was disposed.
      item.Dispose();

      lock (_lockObject)
      {
        if (_pendingItems != null && _pendingItems.Contains(item))
          _pendingItems.Remove(item);
      }

      if (Items != null && item.Id != null && Items.ContainsKey(item.Id))
        Items.Remove(item.Id);
    }

    public bool IsKnownId(string id)
    {
      lock (_lockObject)
      {
        if (Items == null)
          return false;

        // An id is known if it is this node's own id, a key in Items, or the id of a pending item
        // that is not Disconnected.
        return Id.Equals(id)
               || Items.ContainsKey(id)
               || _pendingItems.Any(item => item.State != PeerItemState.Disconnected && item.Id == id);
      }
    }

    public bool Any(Func<IPeerItem, bool> compareFunc)
    {
      lock (_lockObject)
        return Items.Values.Any(compareFunc) || _pendingItems.Any(compareFunc);
    }

    public bool TryAddKnownMessageId(string messageId)
    {
      lock (_lockObject)
      {
        if (_receivedMessageIds == null)
          return false;

        // Returns true only the first time an id is seen, so callers can drop duplicates. The id
        // stays known until CleanUp expires it.
        var notKnownYet = !_receivedMessageIds.ContainsKey(messageId);
        if (notKnownYet)
          _receivedMessageIds.Add(messageId, DateTime.Now);

        return notKnownYet;
      }
    }

    public void InternalSend(object message)
    {
      try
      {
        // Queue items are unwrapped only so rename and state-request messages can be handled
        // locally. Failures there are swallowed, and the original message is still sent on the
        // bus.
        var msg = message is IMessageQueueItem item ? item.Message : message;
        HandlePeerRenameMachineMessage(msg as PeerRenameMachine);
        HandlePeerNodeStateRequest(msg as PeerNodeStateRequest);
      }
      catch
      {
        // ignored
      }

      ServiceBus.Send(message);
    }

    #region Properties
    public string Id { get; private set; }

    public virtual string MachineName
    {
      get
      {
        return GetMachineName();
      }
    }

    /// <summary>
    /// Here the getter returns null and the setter discards the value, so a rename is kept only by
    /// an override.
    /// </summary>
    public virtual string HumanReadableMachineName { get { return null; } set { } }

    public virtual DeviceType DeviceType { get; set; }

    public IDictionary<string, IPeerItem> Items { get; private set; }

    public IServiceBus ServiceBus { get; private set; }

    protected virtual IDisposable CreateTimer(TimerCallback callback, int dueTime, int period)
    {
      return new Timer(callback, null, dueTime, period);
    }
    #endregion
    #region Handling
    private void HandleMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
    {
      var item = Items.ContainsKey(message.Id) ? Items[message.Id] : null;

      if (item != null)
        RemoveItem(item);
    }

    private void HandlePeerNodeStateRequest(PeerNodeStateRequest message)
    {
      if (message == null)
        return;

      var localIpAndPort = Computer.LocalIPAddress();
      var response = new PeerNodeStateResponse
      {
        node_id = Id,
        ip = localIpAndPort == null ? (string)null : localIpAndPort.ToString(),
        machine_name = MachineName,
        display_name = HumanReadableMachineName,
        device_type = DeviceType
      };

      var items = Items.Values.ToList();
      foreach (var item in items)
      {
        // The cast to the response enum depends on both enums sharing the same numeric values.
        var itemState = new PeerNodeStateResponse.PeerNodeStateResponsePeerItem
        {
          remote_node_id = item.Id,
          state = (PeerNodeStateResponse.PeerItemState)item.State,
          direction = item.IsClient
            ? PeerNodeStateResponse.PeerItemConnectionDirection.Outbound
            : PeerNodeStateResponse.PeerItemConnectionDirection.Inbound,
          remote_host = item is ITcpPeerItem itemTcp ? itemTcp.Host : null,
          remote_port = item is ITcpPeerItem tcpItem ? tcpItem.Port : 0
        };
        response.peer_items.Add(itemState);
      }

      // Null args give the response a new GUID and no receiver, so it is broadcast to every item.
      SendToNetwork(null, response);
    }

    private void HandlePeerRenameMachineMessage(PeerRenameMachine message)
    {
      if (message == null)
        return;

      if (message.machine_name == MachineName) // Is this my new caption?
      {
        HumanReadableMachineName = string.IsNullOrWhiteSpace(message.new_name)
          ? null
          : message.new_name;
      }
    }

    private void SendAlivePing()
    {
      // The last-send time is updated in finally, even when sending throws.
      if (!_sendPingLastTime.IsOlderThan(_sendPingIntervalInMSec) || Items == null)
        return;

      if (Items.Any(item => item.Value.State == PeerItemState.Connected))
      {
        try
        {
          var pingMsg = new PeerPing
          {
            node_id = Id,
            machine_name = MachineName,
            display_name = HumanReadableMachineName,
            device_type = DeviceType
          };
          SendToNetwork(null, pingMsg);
        }
        finally
        {
          _sendPingLastTime = DateTime.Now;
        }
      }
    }

    private void CleanUp()
    {
      if (!_cleanupLastTime.IsOlderThan(_cleanupIntervalInMSec))
        return;

      try
      {
        // MessageIDs
        lock (_lockObject)
        {
          // "fire and forget" Messages older than 5 minutes
          _receivedMessageIds
              .Where(pair => pair.Value.IsOlderThan(_cleanupTimeoutInMSec))
              .Select(pair => pair.Key)
              .ToList()
              .ForEach(id => _receivedMessageIds.Remove(id));

          // RemoveItem takes _lockObject again. Monitor locks are re-entrant on the same thread,
          // so this does not deadlock. ToList snapshots each collection before any item is removed
          // from it.
          Items
              .Select(keyValuePair => keyValuePair.Value)
              .Where(item => item.State == PeerItemState.Disconnected)
              .ToList()
              .ForEach(RemoveItem);

          _pendingItems
              .Where(item => item.State == PeerItemState.Disconnected)
              .ToList()
              .ForEach(RemoveItem);
        }
      }
      catch
      {
        // ignored
      }
      finally
      {
        // This is set in finally, so a failed pass still waits a full interval before it runs
        // again.
        _cleanupLastTime = DateTime.Now;
      }
    }

    #endregion

    #region Helper

    private void SendToNetwork(IMessageArgs args, IExtensible message)
    {
      if (!CanSendMessage(args, message))
        return;

      // A supplied id is kept unless it is Guid.Empty. Source becomes this node's id joined with
      // the endpoint name of the original source.
      var msg = new RawMessage(message)
      {
        Id = args != null && Guid.Empty != args.Id ? args.Id.ToString() : Guid.NewGuid().ToString(),
        TimestampUtc = args == null ? DateTime.UtcNow : args.TimestampUtc,
        Sender = Id,
        Source = args == null ? null : _peerNaming.JoinNames(Id, _peerNaming.ToEndpoint(args.Source)),
        Receiver = args == null ? null : args.Receiver,
        Priority = args == null ? Priority.Normal : args.Priority
      };

      // Recording the id here makes any later TryAddKnownMessageId call for the same id return
      // false.
      TryAddKnownMessageId(msg.Id);

      if (args != null && args.Receiver != null)
      {
        // Example: receiver names [own Id, A, B] drop the first name, msg.Receiver becomes A and B
        // joined, and only Items["A"] gets the message. With just [own Id], the receiver becomes
        // null and the message falls through to the broadcast loop. The same happens when the next
        // name is not a key in Items.
        var receivers = _peerNaming.SplitNames(args.Receiver).ToList();
        var i = 0;
        if (receivers[0].Equals(Id))   // without the first level -> normalize and go ahead
        {
          i++;
          msg.Receiver = receivers.Count == 1 ? null : _peerNaming.JoinNames(receivers.Skip(1));
        }
        if (i < receivers.Count)
        {
          if (Items.TryGetValue(receivers[i], out var item))
          {
            item.Send(msg);
            return;
          }
        }
      }

      // Special case: also supports Broadcast
      foreach (var keyValue in Items)
      {
        keyValue.Value.Send(msg);
      }
    }

    private static bool CanSendMessage(IMessageArgs args, IExtensible message)
    {
      // Messages that came over a cloud connection are not sent to peers. Neither are message
      // types whose NetworkIgnoreMessage attribute has a direction other than None.
      return !IsMessageForwardedFromCloud(args) && HasLocalNetworkAttribute(message);
    }

    private static bool HasLocalNetworkAttribute(IExtensible message)
    {
      var attribute = message.GetType().GetAttribute<NetworkIgnoreMessageAttribute>();
      return attribute == null || attribute.IgnoreDirection == NetworkIgnoreDirection.None;
    }

    private static bool IsMessageForwardedFromCloud(IMessageArgs args)
    {
      return args != null && args.IsFromCloudConnection;
    }

    public static string GetMachineName()
    {
      if (_machineNameBuffer == null)
      {
        _machineNameBuffer = Environment.MachineName;
      }
      return _machineNameBuffer;
    }
  }

  #endregion
}
