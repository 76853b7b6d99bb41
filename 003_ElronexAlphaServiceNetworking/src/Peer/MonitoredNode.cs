/*
 * Holds the PeerPing that announced a node, when that node was last heard from, and how many pings
 * it has sent.
 */
namespace Elronex.AlphaService.Networking.Peer
{
  using System;
  using Messages;

  public class MonitoredNode : IMonitoredNode
  {
    public MonitoredNode(PeerPing node)
    {
      Node = node;
      LastAliveReceivedAt = DateTime.Now;
    }

    public PeerPing Node { get; internal set; }

    public DateTime LastAliveReceivedAt { get; set; }

    public UInt32 PingCount { get; set; }
  }
}
