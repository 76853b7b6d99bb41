/*
 * Holds manually entered connection strings as a settings class, tagged with the setting name
 * "Networking".
 */
using Elronex.Library.Settings;
using System.Collections.Generic;

namespace Elronex.AlphaService.Addin.Networking
{
    [Setting(Name="Networking")]
    public class NetworkSettingsManualConnections
    {
        public NetworkSettingsManualConnections()
        {
            // Connections starts as an empty list, so it is non-null straight after construction.
            this.Connections = new List<string>();
        }


        [Setting]
        public IList<string> Connections { get; set; }
    }
}
