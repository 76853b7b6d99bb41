/*
 * Contract for a discovery component that can be refreshed on demand and disposed.
 */
using System;

namespace Elronex.AlphaService.Contracts
{
    public interface IDiscovery : IDisposable
    {
        void Refresh();
    }
}
