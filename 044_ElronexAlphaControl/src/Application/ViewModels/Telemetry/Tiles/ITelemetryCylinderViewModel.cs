/*
 * Disposable cylinder tile with current and maximum pressure, settable display units, and
 * Invalidate.
 */
using System;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryCylinderViewModel : IDisposable
    {
        IPressure CurrentPressure { get; }
        IPressure MaxPressure { get; }
        /// <summary>
        /// The only settable member here.
        /// </summary>
        PressureScale PressureUnits { get; set; }
        
        void Invalidate();
    }
}
