/*
 * Disposable tile sub view model whose type parameter must be an ICM data provider.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringItemSubViewModelBase<T> : IDisposable where T : ITelemetryMonitoringIcmDataProvider
    {
        void Invalidate();
    }
}
