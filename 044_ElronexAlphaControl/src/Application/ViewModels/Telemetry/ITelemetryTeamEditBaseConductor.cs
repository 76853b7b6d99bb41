/*
 * Disposable team edit conductor that navigates children and has an ApplyData step.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTeamEditBaseConductor : IEditChildViewModelBase, IEditChild, IDisposable, INavigationConductor
    {
        void ApplyData();
    }
}
