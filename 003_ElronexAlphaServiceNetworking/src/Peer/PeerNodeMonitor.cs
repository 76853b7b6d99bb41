/*
 * Keeps a table of nodes heard from through PeerPing messages and announces when they appear or go
 * silent. A ping with a new node_id adds an entry and sends MessageNetworkingNodeNew. Later pings
 * refresh the entry's timestamp, display name and device type. Every 500 ms the timer removes
 * nodes silent for over 30 s and sends MessageNetworkingNodeLost, which PeerNode handles by
 * removing the matching item. The monitor disposes both the bus and the timer.
 */
namespace Elronex.AlphaService.Networking.Peer
{
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Linq;
  using Messages;
  using Messages.Internal;
  using ServiceBus;
  using Library.Threading;
  using Library.Extensions;
  using Library;
  using NLog;

  public class PeerNodeMonitor : IPeerNodeMonitor
  {
    private const int INTERVAL_IN_MSEC = 500;
    private static readonly Logger Logger = NLogManager.GetLogger(typeof(PeerNodeMonitor));
    private IBackgroundTimer _timeoutTimer;
    private IServiceBus _serviceBus;
    private bool _disposed;
    private readonly int _timeoutForNodeInMSec = 30000;

    public PeerNodeMonitor(IServiceBus serviceBus, IBackgroundTimer timer)
    {
      Logger.Debug("Creating");

      ActiveNodes = new ConcurrentDictionary<string, IMonitoredNode>();
      _serviceBus = serviceBus;
      _serviceBus
        .Subscribe<PeerRenameMachine>(HandlePeerRenameMachineMessage)
        .Subscribe<PeerPing>(HandlePeerPingMessage);

      _timeoutTimer = timer;
      _timeoutTimer.Interval = INTERVAL_IN_MSEC;
      _timeoutTimer.Tick += CheckForTimeouts;
      _timeoutTimer.Start();
    }

    public void Dispose()
    {
      // Repeated calls return early. The Tick handler is detached before the timer and the bus are
      // disposed.
      if (_disposed)
        return;

      if (!_disposed)
      {
        if (_timeoutTimer != null)
          _timeoutTimer.Tick -= CheckForTimeouts;
      }
      _disposed = true;
      Logger.Debug("Disposing");
      TypeExtensions.SafeDispose(ref _timeoutTimer);
      TypeExtensions.SafeDispose(ref _serviceBus);
    }

    /// <summary>
    /// Entries are dropped without sending any lost notice.
    /// </summary>
    public void Clear()
    {
      ActiveNodes.Clear();
    }

    public IDictionary<string, IMonitoredNode> ActiveNodes
    {
      get; private set;
    }



    private void HandlePeerRenameMachineMessage(IMessageArgs args, PeerRenameMachine msg)
    {
      // Only the first node with a matching machine_name is renamed, and only its display_name
      // changes.
      var entry = ActiveNodes
        .Where(pair => pair.Value != null)
        .Select(pair => pair.Value)
        .FirstOrDefault(value => value != null && value.Node != null && value.Node.machine_name == msg.machine_name);
      if (entry != null)
      {
        Logger.Debug("Node rename received: {0} [{1} -> {2}]",
          entry.Node.node_id, entry.Node.display_name, msg.new_name);
        entry.Node.display_name = msg.new_name;
      }
    }

    private void HandlePeerPingMessage(IMessageArgs args, PeerPing msg)
    {
      if (msg.node_id == null)
        return;

      if (ActiveNodes.ContainsKey(msg.node_id))
      {
        ActiveNodes[msg.node_id].LastAliveReceivedAt = DateTime.Now;
        ActiveNodes[msg.node_id].Node.display_name = msg.display_name;
        ActiveNodes[msg.node_id].Node.device_type = msg.device_type;
      }
      else
      {
        Logger.Debug("New node discovered: {0} => Add node {1}", msg.machine_name, msg.node_id);
        ActiveNodes.Add(msg.node_id, new MonitoredNode(msg));

        _serviceBus.Send(new MessageNetworkingNodeNew { Id = msg.node_id });
      }
      // The count rises for new and known nodes alike, so a node's first ping leaves PingCount at
      // 1.
      ActiveNodes[msg.node_id].PingCount++;
    }

    /// <summary>
    /// Checks whether nodes have sent their last "alive" message with a specific timeout
    /// And removes the old ones from the "alive-list"
    /// </summary>
    private void CheckForTimeouts(object sender, EventArgs e)
    {
      // Expired entries are copied into a list first, so the dictionary is not changed while it is
      // being enumerated. Remove takes the key/value pair, so an entry is removed only if it still
      // holds the same value.
      var items = ActiveNodes
          .Where(item => item.Value.LastAliveReceivedAt.IsOlderThan(_timeoutForNodeInMSec))
          .ToList();
      foreach (var item in items)
      {
        var value = item.Value;
        var node = value.Node;
        Logger.Debug("Timeout for {0} after {1} Ping => marking node {2} as lost",
          node.machine_name, value.PingCount, item.Key);
        ActiveNodes.Remove(item);

        _serviceBus.Send(new MessageNetworkingNodeLost
        {
          Id = item.Key
        });
      }
    }
  }
}
