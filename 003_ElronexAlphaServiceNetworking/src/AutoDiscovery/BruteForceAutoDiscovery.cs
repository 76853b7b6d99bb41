/*
 * Reuses the manual-connection logic, but pins the connection list to the single endpoint given at
 * construction.
 */
using Elronex.Library;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    /// <summary>
    /// Establishes connection to provided remote endpoint on each reconnect.
    /// </summary>
    public class BruteForceAutoDiscovery : ManualConnections
    {
        public string RemoteEndpoint { get; set; }

        public BruteForceAutoDiscovery(string remoteEndpoint)
        {
            RemoteEndpoint = remoteEndpoint;
        }

        protected override void LoadSettings(object settings)
        {
            // The base load runs first; the loaded Connections list is then replaced, so whatever
            // the settings held is always overwritten with RemoteEndpoint.
            base.LoadSettings(settings);

            if (settings is INetworkSettingsManualConnections)
            {
                var networkSettingsManualConnections = (INetworkSettingsManualConnections) settings;

                networkSettingsManualConnections.Connections.Clear();
                networkSettingsManualConnections.Connections.Add(RemoteEndpoint);
            }
        }
    }
}
