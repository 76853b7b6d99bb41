/*
 * Shared inputs for building monitoring items: a settable filtering view model, the service
 * locator, the telemetry service and the timer display type.
 */
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Helper;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Database;
using Elronex.Library;
using System;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringItemInitValues : IDisposable
    {
        /// <summary>
        /// The only settable member here, so it can be assigned after construction.
        /// </summary>
        IFilteringViewModel FilteringViewModel { get; set; }
        IServiceLocator ServiceLocator { get; }
        ITelemetryService TelemetryService { get; }

        DisplayTimerType DisplayTimerType { get; }
    }
}
