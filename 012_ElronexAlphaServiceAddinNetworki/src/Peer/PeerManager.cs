/*
 * Builds and owns the peer networking stack. It registers the peer message types with the
 * serializer, creates the peer-node bus and the peer node, creates a monitor on its own bus, and
 * initializes every auto-discovery strategy against the node. It then starts a background action
 * that calls Reconnect on every strategy and pauses one second afterwards. A settings-changed
 * message on the peer bus invalidates every strategy. Dispose stops reconnection first and then
 * releases the strategies, node, monitor and bus. The factory methods are virtual so subclasses
 * can substitute components.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Networking.AutoDiscovery;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.Addin.Networking.Peer
{
    public class PeerManager : IDisposable
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(PeerManager));
        private readonly IList<IAutoDiscovery> _listAutoDiscovery = new List<IAutoDiscovery>();
        private IBackgroundProcess _backgroundReconnect;
        private IServiceBus _serviceBus;
        private readonly INetworkInterface _networkInterface;
        private readonly IBackgroundFactory _backgroundFactory;
        private IPeerNode _peerNode;
        private IPeerNodeMonitor _peerNodeMonitor;
        private bool _disposed;

        public PeerManager(
            string uniqueNodeId,
            IServiceLocator serviceLocator,
            IPeerManagerServiceFactory serviceFactory,
            INetworkAddress networkAddress,
            IEnumerable<IAutoDiscovery> listAutoDiscovery)
        {
            Logger.Debug("Starting");
            _backgroundFactory = serviceLocator.Resolve<IBackgroundFactory>();
            _networkInterface = serviceLocator.Resolve<INetworkInterface>();
            
            Serializer.Instance.Add<PeerPing>();
            Serializer.Instance.Add<PeerRenameMachine>();

            // The bus must exist before CreatePeerNode runs, because the default implementation
            // passes _serviceBus to the node.
            _serviceBus = CreatePeerNodeServiceBus(uniqueNodeId);
            _serviceBus.Subscribe<MessageSettingsChanged>(HandleMessageSettingsChanged);

            _peerNode = CreatePeerNode(uniqueNodeId);
            _peerNodeMonitor = serviceFactory.CreatePeerNodeMonitor(
                CreateServiceBus("PeerNodeMonitor"),
                _backgroundFactory.CreateBackgroundTimer());

            // Every strategy is stored before any is initialized, and all are initialized before
            // the reconnect action starts.
            listAutoDiscovery.ForEach(item => _listAutoDiscovery.Add(item));
            listAutoDiscovery.ForEach(item => item.Initialize(serviceLocator, serviceFactory, _peerNode, networkAddress));

            SetupBackgroundProcess();
        }

        ~PeerManager()
        {
            // The finalizer goes through the same guarded Dispose, so it does nothing if Dispose
            // was already called.
            Dispose();
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            Logger.Debug("Disposing");
            // Reconnection is stopped before the strategies are disposed, so Reconnect is not
            // called on a disposed strategy.
            TypeExtensions.SafeDispose(ref _backgroundReconnect);
            _listAutoDiscovery.ForEach(item => item.Dispose());
            TypeExtensions.SafeDispose(ref _peerNode);
            TypeExtensions.SafeDispose(ref _peerNodeMonitor);
            TypeExtensions.SafeDispose(ref _serviceBus);
        }

        protected virtual IServiceBus CreatePeerNodeServiceBus(string uniqueNodeId)
        {
            return new PeerNodeServiceBus(uniqueNodeId);
        }

        protected virtual IPeerNode CreatePeerNode(string uniqueNodeId)
        {
            return new PeerNodeAddin(uniqueNodeId, _serviceBus);
        }

        protected virtual IServiceBus CreateServiceBus(string endpointName)
        {
            return new global::Elronex.ServiceBus.ServiceBus(endpointName, true);
        }

        private void SetupBackgroundProcess()
        {
            _backgroundReconnect = _backgroundFactory.CreateBackgroundAction(
                () =>
                {
                    try
                    {
                        // An exception from one strategy ends this pass, and later strategies are
                        // skipped until the next run. The exception itself is swallowed.
                        _listAutoDiscovery.ForEach(item => item.Reconnect());
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // The one-second pause runs in the finally block, so the next run is
                        // throttled even after a failure.
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                    }
                }, true);

            _backgroundReconnect.Start("peer reconnect");
        }

        private void HandleMessageSettingsChanged(IMessageArgs args, MessageSettingsChanged message)
        {
            // Every strategy is told that its settings are stale. The new settings are not passed
            // along.
            _listAutoDiscovery.ForEach(item => item.Invalidate());
        }
    }
}
