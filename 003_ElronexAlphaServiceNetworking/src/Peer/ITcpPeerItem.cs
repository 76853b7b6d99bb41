/*
 * A peer item reached over TCP, which ManualConnections identifies by host and port.
 */
namespace Elronex.AlphaService.Networking.Peer
{
    public interface ITcpPeerItem: IPeerItem
    {
        string Host { get; }
        int Port { get; }
    }
}
