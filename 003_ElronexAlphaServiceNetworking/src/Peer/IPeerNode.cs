using System;
using System.Collections.Generic;

namespace Elronex.AlphaService.Networking.Peer
{
    /// <summary>
    /// Represents a node which is not the server itself but connected in the network. This aggregates a collection of PeerItems.
    /// </summary>
    public interface IPeerNode: IDisposable
    {
        string Id { get; }
        string MachineName { get; }
        string HumanReadableMachineName { get; }
        DeviceType DeviceType { get; }
        /// <summary>
        /// Items are keyed by string.
        /// </summary>
        IDictionary<string, IPeerItem> Items { get; }
        /// <summary>
        /// Returns whether the id was newly added, so messages can be deduplicated.
        /// </summary>
        bool TryAddKnownMessageId(string messageId);

        /// <summary>
        /// Adds the specified item to this Node.
        /// </summary>
        void AddItem(IPeerItem item);

        /// <summary>
        /// Removes the specified item from this Node.
        /// </summary>
        void RemoveItem(IPeerItem item);

        bool IsKnownId(string id);

        /// <summary>
        /// True if any item matches compareFunc; ManualConnections uses it to avoid duplicate
        /// connections.
        /// </summary>
        bool Any(Func<IPeerItem, bool> compareFunc);

        void InternalSend(object message);
    }
}
