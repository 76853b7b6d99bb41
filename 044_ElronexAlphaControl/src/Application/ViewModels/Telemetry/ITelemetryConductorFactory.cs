/*
 * Supplies the child view models of the telemetry conductor.
 */
using System.Collections.Generic;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryConductorFactory
    {
        IEnumerable<IViewModelBase> GetChildViews();
    }
}
