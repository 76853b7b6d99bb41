using System;

namespace Elronex.AlphaService.Networking.Peer
{
    /// <summary>
    /// Monitored node
    /// </summary>
    public interface IMonitoredNode
    {
        /// <summary>
        /// Monitored node
        /// </summary>
        PeerPing Node { get; }
        /// <summary>
        /// Gets or sets the last time the node replied
        /// </summary>
        DateTime LastAliveReceivedAt { get; set; }
        /// <summary>
        /// Gets or sets the total number of pings sent to the node.
        /// </summary>
        uint PingCount { get; set; }
    }
}
