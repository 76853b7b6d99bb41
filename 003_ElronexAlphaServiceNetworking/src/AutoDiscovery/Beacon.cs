/*
 * Runs one multicast peer beacon for each local IP address and sends UDP pings from a background
 * loop. Reconnect decides whether the beacons need setting up again: after a failure once the
 * retry delay has passed, or when the local address list has changed. It passes that decision to
 * SetupBeacon as a default or forced mode, and SetupBeacon then reloads settings if needed and
 * calls Cleanup and StartBeacon. _peerBeacons maps each address to its started beacon, or to null
 * when starting it failed. Initialize must run before Reconnect, because it resolves the UDP
 * factory and network interface that every beacon is built with.
 */
using System;
using System.Linq;
using System.Net;
using JetBrains.Annotations;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaService.Networking.Udp;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public class Beacon : AutoDiscoveryBase, IBeacon
    {
        /// <summary>
        /// Age limit passed to IsOlderThan, both for retrying after a failed setup and for
        /// rechecking the local address list.
        /// </summary>
        private const int TimeoutReconnect = 30;
        /// <summary>
        /// Minimum gap between ping rounds, in seconds, as measured with TotalSeconds in
        /// SendUdpPing.
        /// </summary>
        private const int TimeoutUdpPing = 5;
        
        /// <summary>
        /// Starts at DateTime's default value, so the first SendUdpPing call that passes the
        /// settings checks sends at once.
        /// </summary>
        private DateTime _pingLastSentAt;

        private IUdpFactory _udpFactory;
        private INetworkInterface _networkInterface;
        private IBackgroundProcess _backgroundPing;

        private DateTime? _addressesLastCheckedAt = DateTime.MinValue;
        /// <summary>
        /// Null means the beacons were set up successfully. DateTime.MinValue means settings must
        /// be reloaded on the next setup. Any other value is the time of the last failed setup, in
        /// which case the settings already loaded are reused.
        /// </summary>
        private DateTime? _failedAt = DateTime.MinValue;

        private readonly INetworkSettings _listenerSettings = new NetworkSettings();
        private readonly IPeerSettings _peerSettings = new PeerSettings();
        private readonly System.Collections.Generic.IDictionary<IPAddress, IPeerBeacon> _peerBeacons = new System.Collections.Generic.Dictionary<IPAddress, IPeerBeacon>();

        protected DateTime? FailedAt
        {
            get
            {
                lock (_lockObject)
                {
                    return _failedAt;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    _failedAt = value;
                }
            }
        }

        protected DateTime? AddressesLastCheckedAt
        {
            get
            {
                lock (_lockObject)
                {
                    return _addressesLastCheckedAt;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    _addressesLastCheckedAt = value;
                }
            }
        }


        public override void Initialize([NotNull] IServiceLocator serviceLocator, IPeerManagerServiceFactory serviceFactory, IPeerNode peerNode, INetworkAddress networkAddress)
        {
            base.Initialize(serviceLocator, serviceFactory, peerNode, networkAddress);
            
            _udpFactory = serviceLocator.Resolve<IUdpFactory>();
            _networkInterface = serviceLocator.Resolve<INetworkInterface>();

            // Each run tries a ping and then sleeps one second even if the ping throws, so
            // SendUdpPing is polled about once a second and limits itself to TimeoutUdpPing.
            _backgroundPing = serviceLocator.Resolve<IBackgroundFactory>().CreateBackgroundAction(() =>
            {
                try
                {
                    SendUdpPing();
                }
                finally
                {
                    System.Threading.Thread.Sleep(1000);
                }

            }, true);
            _backgroundPing.Start("peer ping");
        }

        public override void Invalidate()
        {
            // MinValue makes the next SetupBeacon reload both settings objects. Reconnect still
            // only acts on it when IsOlderThan reports it older than TimeoutReconnect.
            FailedAt = DateTime.MinValue;
        }

        public override void Reconnect()
        {
            var reconnect = ReconnectUdpListenerAction.None;
            // FailedAt is null while the beacons are set up, so a healthy beacon skips this
            // branch. Only a recorded time that has passed TimeoutReconnect selects a default
            // setup.
            if (FailedAt != null)
            {
                if (FailedAt.Value.IsOlderThan(TimeoutReconnect))
                {
                    reconnect = ReconnectUdpListenerAction.Default;
                }
            }
           
            if (reconnect == ReconnectUdpListenerAction.None)
            {
                // Only when no default setup is due, the local address list is rechecked, at most
                // once per TimeoutReconnect period.
                if (AddressesLastCheckedAt != null)
                {
                    if (AddressesLastCheckedAt.Value.IsOlderThan(TimeoutReconnect))
                    {
                        try
                        {
                            // The timestamp is set before the check, so an exception from
                            // IsChanged still waits a full period before the next attempt.
                            AddressesLastCheckedAt = DateTime.Now;
                            // With NetworkAddress, IsChanged also replaces Adresses with the fresh
                            // list, which StartBeacon then iterates.
                            if (_networkAddress.IsChanged())
                            {
                                Logger.Info("Network address check detected -> reinitializing udp listener");
                                // Forced makes SetupBeacon stop every existing beacon even when
                                // the settings still match, since the set of addresses itself has
                                // changed.
                                reconnect = ReconnectUdpListenerAction.Forced;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.FatalException(string.Format("Failed checking for network addresses: {0} - {1}", ex.GetType(), ex.Message), ex);
                        }
                    }
                }
            }
            
            if (reconnect != ReconnectUdpListenerAction.None)
            {
                SetupBeacon(reconnect == ReconnectUdpListenerAction.Forced);
            }
        }

        protected override void Dispose(bool disposing)
        {
            Cleanup();

            _backgroundPing.SafeDispose();

            base.Dispose(disposing);
        }

        private void SetupBeacon(bool isForced)
        {
            // Settings are reloaded only when FailedAt is MinValue (initial or invalidated). After
            // a failure, the previous values are reused for the retry.
            if (FailedAt != null)
            {
                // do not reload settings if we encountered an error last time
                if (FailedAt.Value.Equals(DateTime.MinValue))
                {
                    LoadSettings(_peerSettings);
                    LoadSettings(_listenerSettings);
                }
            }

            try
            {
                if (isForced)
                {
                    Logger.Info("Shutting down beacons (forced)");
                    Cleanup();
                }

                if (_peerBeacons.Any())
                {
                    if (_peerSettings.IsActive)
                    {
                        // Null entries from failed starts are skipped here. If the remaining
                        // beacons all match the settings, nothing is rebuilt and the failed
                        // addresses are not retried by this path.
                        if (_peerBeacons.Values.Where(v => v != null).All(pb => pb.Equals(_peerSettings)))
                        {
                            // all okay - nothing to do
                            return;
                        }
                    }

                    // cleanup as a new connection needs to be established or the beacon has to be shut down
                    if (!_peerSettings.IsActive)
                    {
                        Logger.Info("Shutting down beacons");
                    }
                    // Reached when settings are inactive or some beacon differs from them. Every
                    // beacon is stopped and the dictionary cleared before StartBeacon rebuilds it.
                    Cleanup();    
                }

                // reconnect
                if (_peerSettings.IsActive)
                {
                    StartBeacon();
                    // Null marks success, so Reconnect stops choosing the default path until a
                    // failure or Invalidate records a time again.
                    FailedAt = null;
                }
            }
            catch (Exception ex)
            {
                Logger.FatalException(string.Format("Failed starting beacons ({0}:{1} - ttl: {2}): {3} - {4}", _peerSettings.MulticastGroup, _peerSettings.Port, _peerSettings.Ttl, ex.GetType().Name, ex.Message), ex);

                // an error occured - no need to reload settings on next try
                FailedAt = DateTime.Now;
                // FailedAt now holds the failure time, which both delays the next default setup by
                // TimeoutReconnect and skips the settings reload.
                Cleanup();
            }
        }

        private void StartBeacon()
        {
            // Only addresses without an entry get a beacon, so after Cleanup everything is
            // rebuilt, while on a partial set only new addresses are added.
            foreach (var ip in _networkAddress.Adresses)
            {
                if (!_peerBeacons.ContainsKey(ip))
                {
                    IPeerBeacon peerBeacon = null;
                    try
                    {
                        peerBeacon = _serviceFactory.CreatePeerBeacon(ip, _peerNode, _udpFactory, _networkInterface);
                        peerBeacon.TcpClientAccepted += ListenerOnTcpClientAccepted;
                        peerBeacon.Start(_peerSettings);
                        Logger.Info("Starting beacon: {0} - {1}:{2} (ttl: {3})", ip, _peerSettings.MulticastGroup, _peerSettings.Port, _peerSettings.Ttl);
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorException(string.Format("Failed starting beacon ({0} - {1}:{2} - ttl: {3}): {4} - {5}", ip, _peerSettings.MulticastGroup, _peerSettings.Port, _peerSettings.Ttl, ex.GetType().Name, ex.Message), ex);
                        peerBeacon = null;
                    }

                    // A null entry is still stored so the address counts as handled. It gets no
                    // beacon until Cleanup empties the dictionary.
                    _peerBeacons.Add(ip, peerBeacon);
                }
            }
        }

        private void Cleanup()
        {
            try
            {
                // Each entry is stopped, unsubscribed from the accept event and disposed. Null
                // entries from failed starts are only logged.
                for (var i = _peerBeacons.Count - 1; i >= 0; i--)
                {
                    var kvp = _peerBeacons.ElementAt(i);
                    Logger.Info("Stopping beacon " + kvp.Key);

                    if (kvp.Value != null)
                    {
                        kvp.Value.Stop();
                        kvp.Value.TcpClientAccepted -= ListenerOnTcpClientAccepted;
                        kvp.Value.Dispose();
                    }
                }
            }
            finally
            {
                // Clearing in finally empties the dictionary even if a Stop or Dispose throws, so
                // the next StartBeacon always starts from an empty map.
                _peerBeacons.Clear();
            }
        }

        private void SendUdpPing()
        {
            // Pings go out only while the peer settings are active, pinging is enabled and at
            // least TimeoutUdpPing seconds have passed since the last round.
            if (!_peerSettings.IsActive || !_peerSettings.CanSendUdpPing || (DateTime.Now - _pingLastSentAt).TotalSeconds < TimeoutUdpPing)
            {
                return;
            }

            try
            {
                // A short-lived beacon with a null local address is created only to send, and is
                // disposed after both pings.
                using (var peerBeacon = _serviceFactory.CreatePeerBeacon(null, _peerNode, _udpFactory, _networkInterface))
                {
                    // Each round pings the multicast group on the peer port and on the next port
                    // up, passing the listener port as the reconnect port. With peer port 5000,
                    // the pings go to 5000 and 5001.
                    peerBeacon.SendPing(_peerSettings.MulticastGroup, _peerSettings.Port, _listenerSettings.Port);
                    peerBeacon.SendPing(_peerSettings.MulticastGroup, _peerSettings.Port + 1, _listenerSettings.Port);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException(string.Format("Unable to send udp ping: {0} - {1}", ex.GetType().Name, ex.Message), ex);
            }

            // Updated even after a failed send, so failures are retried on the TimeoutUdpPing
            // cadence rather than on every one-second loop pass.
            _pingLastSentAt = DateTime.Now;
        }

        /// <summary>
        /// None leaves the beacons alone. Default rebuilds only when the settings or beacons
        /// differ. Forced stops all beacons first.
        /// </summary>
        private enum ReconnectUdpListenerAction
        {
            None    = 0,
            Default = 1,
            Forced  = 2
        }
    }
}
