/*
 * Contract shared by the discovery components: Initialize once with services, Invalidate to flag
 * settings for reload, and Reconnect to apply whatever work is due.
 */
using JetBrains.Annotations;
using Elronex.Library;
using Elronex.AlphaService.Networking.Peer;
using System;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public interface IAutoDiscovery: IDisposable
    {
        void Initialize([NotNull] IServiceLocator serviceLocator, IPeerManagerServiceFactory serviceFactory, IPeerNode peerNode, INetworkAddress networkAddress);
        void Invalidate();
        void Reconnect();
    }
}
