/*
 * Disposable source of the ICMs behind a monitoring tile, with Invalidate.
 */
using System.Collections.Generic;
using System;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringIcmDataProvider : IDisposable
    {
        IEnumerable<IIcm> Items { get; }
        
        void Invalidate();
    }
}
