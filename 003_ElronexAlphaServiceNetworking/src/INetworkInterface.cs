/*
 * Wraps the listing of network interfaces so callers can substitute it.
 */
using System.Net.NetworkInformation;

namespace Elronex.AlphaService.Networking
{
    public interface INetworkInterface
    {
        NetworkInterface[] GetAllNetworkInterfaces();
    }
}
