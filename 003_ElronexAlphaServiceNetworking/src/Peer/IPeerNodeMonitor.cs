/*
 * Exposes the currently monitored nodes by key and can clear them.
 */
using System;
using System.Collections.Generic;

namespace Elronex.AlphaService.Networking.Peer
{
    public interface IPeerNodeMonitor: IDisposable
    {
        IDictionary<string, IMonitoredNode> ActiveNodes { get; }
        void Clear();
    }
}
