/*
 * Registers the networking service implementations with the shared service locator, then on Start
 * builds a single PeerManager that uses that locator and three auto-discovery strategies, and on
 * Dispose tears it down. Initialize has to run before Start, because the PeerManager constructor
 * resolves INetworkInterface from the locator, and Initialize is what registers it.
 */
using Elronex.AlphaService.Addin.Networking.Peer;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Networking.AutoDiscovery;
using Elronex.AlphaService.Networking.Udp;
using Elronex.Library;

namespace Elronex.AlphaService.Addin.Networking
{
    [AddinExport]
    public class Addin : IAddin
    {
        private PeerManager _peerManager;

        public void Initialize()
        {
            ServiceLocator.Instance.Add<INetworkListener, NetworkListener>();
            ServiceLocator.Instance.Add<IUdpFactory, UdpFactory>();
            ServiceLocator.Instance.Add<INetworkInterface, NetworkInterfaceWrapper>();
            ServiceLocator.Instance.Add<IAutoDiscoveryFactory, AutoDiscoveryFactory>();
        }

        public void Start()
        {
            // Start does nothing while a manager already exists, so calling it again does not
            // create a second peer stack.
            if (_peerManager == null)
            {
                var uniqueSystemId = ServiceLocator.Instance.Resolve<ICommonSettings>().UniqueSystemId;
                
                _peerManager = new PeerManager(
                    uniqueSystemId,
                    ServiceLocator.Instance,
                    new PeerManagerServiceFactory(),
                    new NetworkAddress(),
                    new IAutoDiscovery[] { new ManualConnections(), new Beacon(), new Listener() });
            }
        }

        public void Dispose()
        {
            if (_peerManager != null)
            {
                _peerManager.Dispose();
                // Clearing the field lets a later Start build a fresh manager and makes a second
                // Dispose call do nothing.
                _peerManager = null;
            }
        }
    }
}
