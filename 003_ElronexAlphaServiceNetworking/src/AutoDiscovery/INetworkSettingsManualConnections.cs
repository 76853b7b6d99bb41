/*
 * Holds manual connection entries, each parsed by ManualConnections as host or host:port.
 */
using System.Collections.Generic;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public interface INetworkSettingsManualConnections
    {
        IList<string> Connections { get; set; }
    }
}
