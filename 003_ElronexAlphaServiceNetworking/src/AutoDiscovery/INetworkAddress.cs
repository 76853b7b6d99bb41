/*
 * Supplies the local IP addresses and reports whether they changed since the last check.
 */
using System.Collections.Generic;
using System.Net;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public interface INetworkAddress
    {
        IEnumerable<IPAddress> Adresses { get; }

        bool IsChanged();
    }
}
