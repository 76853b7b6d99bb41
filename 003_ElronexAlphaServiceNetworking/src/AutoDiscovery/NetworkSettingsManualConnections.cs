/*
 * Settings class read under the Networking section. Connections starts as an empty list, so it is
 * never null before loading.
 */
using System.Collections.Generic;
using Elronex.Library.Settings;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    [Setting(Name = "Networking")]
    public class NetworkSettingsManualConnections: INetworkSettingsManualConnections
    {
        public NetworkSettingsManualConnections()
        {
            Connections = new List<string>();
        }

        [Setting]
        public IList<string> Connections { get; set; }
    }
}
