/*
 * Builds peer nodes on loopback, with settings written to a temporary XML file and services
 * registered in the shared ServiceLocator. It then drives the Listener and ManualConnections
 * through Initialize and Reconnect. One test waits until both nodes show each other as Connected
 * and a message sent on B's queue arrives on A's queue. The other holds the port with another
 * listener first and checks that repeated Reconnect calls begin listening once the port is freed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Networking.AutoDiscovery;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.Library.Settings;
using Elronex.Library.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaService.Tests
{
    [TestClass]
    public class PeerNetworkTests
    {
        /// <summary>
        /// Node B connects to node A's listener on loopback (as a manual connection from the
        /// settings), both authenticate, and a broadcast of B's queue arrives in A's queue.
        /// </summary>
        [TestMethod]
        public void ManualConnectionToListener_NodesAuthenticateAndCarryMessages()
        {
            // Binding to port 0 lets the system pick a free port; stopping the probe frees it for
            // the listener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var settingsFile = Path.GetTempFileName();
            // The one settings file gives node A its listen port and node B its manual connection,
            // so B dials A.
            File.WriteAllText(settingsFile,
                "<config><alphaService><Networking><Port>" + port + "</Port><Address>Loopback</Address>" +
                "<Connections><Value>127.0.0.1:" + port + "</Value></Connections></Networking></alphaService></config>");
            Register<ISettings>(new Settings(settingsFile, "alphaService"));
            Register<IBackgroundFactory>(new BackgroundFactory());
            Register<IAutoDiscoveryFactory>(new AutoDiscoveryFactory());
            // Remove then Add replaces any earlier listener registration with the real
            // NetworkListener.
            ServiceLocator.Instance.Remove<INetworkListener>();
            ServiceLocator.Instance.Add<INetworkListener, NetworkListener>();

            AvailableBaseStationsRequest received = null;
            using (var arrived = new ManualResetEventSlim())
            using (var nodeA = new PeerNode("NodeA", new PeerNodeServiceBus("NodeA", "peerTestA")))
            using (var nodeB = new PeerNode("NodeB", new PeerNodeServiceBus("NodeB", "peerTestB")))
            using (var listener = new Listener())
            using (var manualConnections = new ManualConnections())
            using (var receiverA = new ServiceBus.ServiceBus("receiver", "peerTestA", true))
            using (var senderB = new ServiceBus.ServiceBus("sender", "peerTestB", true))
            {
                receiverA.Subscribe<AvailableBaseStationsRequest>((args, message) => { received = message; arrived.Set(); });

                // Node A only listens and node B only dials out, each with its own
                // PeerManagerServiceFactory.
                listener.Initialize(ServiceLocator.Instance, new PeerManagerServiceFactory(), nodeA, new NetworkAddress());
                manualConnections.Initialize(ServiceLocator.Instance, new PeerManagerServiceFactory(), nodeB, new NetworkAddress());
                listener.Reconnect();
                manualConnections.Reconnect();

                // Checked from both sides, since each node tracks the other under the remote
                // node's id.
                Assert.IsTrue(WaitUntil(() => IsConnected(nodeA, "NodeB") && IsConnected(nodeB, "NodeA")), "peers not authenticated");

                // senderB and receiverA sit on the queues of B's and A's peer buses, so the
                // message has to cross the peer connection.
                senderB.Send(new AvailableBaseStationsRequest());
                Assert.IsTrue(arrived.Wait(TimeSpan.FromSeconds(10)), "message not carried");
                Assert.IsNotNull(received);
            }

            File.Delete(settingsFile);
        }

        /// <summary>
        /// The listener's port is held by another program when the service starts; once it is
        /// free, a later Reconnect listens on it.
        /// </summary>
        [TestMethod]
        public void ListenerPortTakenAtStart_IsListenedOnOnceFree()
        {
            var otherProgram = new TcpListener(IPAddress.Loopback, 0);
            otherProgram.Start();
            var port = ((IPEndPoint)otherProgram.LocalEndpoint).Port;

            var settingsFile = Path.GetTempFileName();
            File.WriteAllText(settingsFile,
                "<config><alphaService><Networking><Port>" + port + "</Port><Address>Loopback</Address></Networking></alphaService></config>");
            Register<ISettings>(new Settings(settingsFile, "alphaService"));
            Register<IBackgroundFactory>(new BackgroundFactory());
            Register<IAutoDiscoveryFactory>(new AutoDiscoveryFactory());
            ServiceLocator.Instance.Remove<INetworkListener>();
            ServiceLocator.Instance.Add<INetworkListener, NetworkListener>();

            using (var node = new PeerNode("NodeC", new PeerNodeServiceBus("NodeC", "peerTestC")))
            using (var listener = new Listener())
            {
                listener.Initialize(ServiceLocator.Instance, new PeerManagerServiceFactory(), node, new NetworkAddress());
                // This first Reconnect runs while the port is still taken.
                listener.Reconnect();

                otherProgram.Stop();
                Assert.IsTrue(WaitUntil(() =>
                {
                    // Reconnect is retried on every poll until a connection to the port succeeds.
                    listener.Reconnect();
                    return IsListening(port);
                }), "port not listened on");
            }

            File.Delete(settingsFile);
        }

        /// <summary>
        /// Opens and closes a TCP connection; a SocketException such as a refused connection means
        /// nothing listens on the port.
        /// </summary>
        private static bool IsListening(int port)
        {
            try
            {
                using (var client = new TcpClient())
                    client.Connect(IPAddress.Loopback, port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static bool IsConnected(IPeerNode node, string remoteId)
        {
            // A node with no item for the remote id yet counts as not connected.
            return node.Items.TryGetValue(remoteId, out var item) && item.State == PeerItemState.Connected;
        }

        private static bool WaitUntil(Func<bool> condition)
        {
            // Polls every 50 ms for up to ten seconds, then checks once more at the end.
            var end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(50);
            return condition();
        }

        /// <summary>
        /// Replaces any earlier registration of T in the shared locator, which outlives single
        /// tests.
        /// </summary>
        private static void Register<T>(T service)
        {
            ServiceLocator.Instance.Remove<T>();
            ServiceLocator.Instance.Add(service);
        }
    }
}
