/*
 * Public contract of the personal network service. It covers the Start/Stop/Dispose lifecycle, a
 * read-only connection state with its change event, the identity and settings of the local node,
 * and, through IServiceBusFactory, creation of buses on the service's queue.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Networking.AutoDiscovery;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;

namespace Elronex.A2.Core.AlphaPersonalNetwork
{
    public interface IAlphaPersonalNetworkService : IServiceBusFactory, IDisposable
    {
        event EventHandler<EventArgs> ConnectionStateChanged;
        void Start(IServiceLocator serviceLocator, IPeerManagerServiceFactory serviceFactory, INetworkAddress networkAddress, IEnumerable<IAutoDiscovery> listAutoDiscovery);
        void Stop();
        bool IsLocalNode(string nodeName);
        IEnumerable<IPeerItem> GetConnectedEndpoints();
        IPeerNode LocalPeerNode { get; }
        string LocalMachineName { get; }
        string LocalHumanReadableMachineName { get; }
        DeviceType LocalDeviceType { get; }
        string IdSuffix { get; }
        bool IsActive { get; }
        string Id { get; }
        /// <summary>
        /// Read-only here; only the implementation can change it, and it raises
        /// ConnectionStateChanged when it does.
        /// </summary>
        bool IsConnected { get; }
        string ServiceBusMessageQueueName { get; }
        IPeerNodeMonitor PeerNodeMonitor { get; }
    }
}
