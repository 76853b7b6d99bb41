/*
 * Listener address and ports loaded from settings.
 */
using System.Net;

namespace Elronex.AlphaService.Networking
{
    public interface INetworkSettings
    {
        int Port { get; set; }
        int NEPort { get; set; }
        IPAddress Address { get; set; }
    }
}
