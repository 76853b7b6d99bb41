using Elronex.AlphaService.Networking.Peer;

namespace Elronex.A2.Core.AlphaPersonalNetwork
{
    /// <summary>
    /// The peer node of the client's personal network (node id = computer id + "_APN").
    /// </summary>
    public interface IAlphaPersonalNetworkServicePeerNode : IPeerNode
    {
    }
}
