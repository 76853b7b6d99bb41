/*
 * Opens outgoing TCP connections to the endpoints in the manual connection settings, skipping any
 * host and port the peer node already has a TCP item for. Reconnect runs when Invalidate has
 * flagged the settings or when LastCheckedAt is older than TIMEOUT_IN_MSECS, and reloads both
 * settings objects on each run. Each entry is parsed into host and port, connected, wrapped into a
 * peer item through the inherited BuildItem, and authenticated.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.AlphaService.Networking.Peer;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public class ManualConnections : AutoDiscoveryBase, IManualConnections
    {
        private const int TIMEOUT_IN_MSECS = 10000;

        private readonly INetworkSettingsManualConnections _networkManualConnections = new NetworkSettingsManualConnections();
        private readonly INetworkSettings _listenerSettings = new NetworkSettings();
        
        private bool _isInvalid = true;

        protected DateTime LastCheckedAt { get; set; } = DateTime.MinValue;

        protected bool IsInvalid
        {
            get
            {
                lock (_lockObject)
                {
                    return _isInvalid;
                }
                
            }
            set
            {
                lock (_lockObject)
                {
                    _isInvalid = value;
                }
            }
        }

        public override void Invalidate()
        {
            IsInvalid = true;
        }

        public override void Reconnect()
        {
            // Skipping needs both conditions to fail; a pending invalidation or an expired
            // interval each trigger a run.
            if (!IsInvalid && !LastCheckedAt.IsOlderThan(TIMEOUT_IN_MSECS))
            {
                return;
            }

            // The flag is cleared before loading, so an Invalidate arriving during the run stays
            // set for the next call.
            IsInvalid = false;
            LoadSettings(_networkManualConnections);
            LoadSettings(_listenerSettings);
            
            foreach (var connection in _networkManualConnections.Connections.Where(item => !string.IsNullOrWhiteSpace(item)))
            {
                try
                {
                    var arr = connection.Split(':');
                    var host = arr[0];
                    var port = 0;
                    // Anything other than exactly one colon followed by a number falls back to the
                    // listener port. "peer:9000" gives port 9000, while "peer" or "a:b:c" use the
                    // listener port with host "peer" or "a".
                    if (arr.Count() != 2 || !int.TryParse(arr[1], out port))
                    {
                        port = _listenerSettings.Port;
                    }
                    
                    InitManualConnection(host, port);
                }
                catch (Exception ex)
                {
                    // A failure on one entry is logged, and the loop moves on to the next entry.
                    Logger.FatalException(string.Format("Failed initializing manual connection ({0}): {1} - {2}", connection, ex.GetType(), ex.Message), ex);
                }
            }

            LastCheckedAt = DateTime.Now;
        }

        protected virtual ITcpClient CreateTcpClient(string host, int port)
        {
            // System.Net.Sockets.TcpClient(host, port) connects while being constructed, so an
            // unreachable host throws here. The method is virtual so a subclass can supply another
            // client.
            return new TcpClientWrapper(new System.Net.Sockets.TcpClient(host, port));
        }

        private void InitManualConnection(string host, int port)
        {
            Func<IPeerItem, bool> findManualPeerItem = item =>
            {
                var peerItem = item as ITcpPeerItem;
                // Host matching uses plain string Equals, which is exact and case-sensitive.
                return peerItem != null && peerItem.Host.Equals(host) && peerItem.Port.Equals(port);
            };

            if (!_peerNode.Any(findManualPeerItem))
            {
                // not found -> establish connection
                BuildItem(null, CreateTcpClient(host, port)).Authenticate();
            }
        }
    }
}
