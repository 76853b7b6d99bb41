/*
 * Connection state and contract for a single remote peer link.
 */
using System;

namespace Elronex.AlphaService.Networking.Peer
{
    public enum PeerItemState
    {
        New,
        Authenticating,
        Connected,
        Disconnected,
        /// <summary>
        /// Active and Authenticated share Connected's value, and ReceiverAuthenticating shares
        /// Authenticating's, so comparisons cannot tell these pairs apart.
        /// </summary>
        Active = Connected,
        Authenticated = Connected,
        ReceiverAuthenticating = Authenticating
    }

    public interface IPeerItem: IDisposable
    {
        string Id { get; }
        PeerItemState State { get; }
        bool IsClient { get; }

        void Authenticate();

        /// <summary>
        /// Sends a message to this remote node.
        /// </summary>
        void Send(object message);
    }
}
