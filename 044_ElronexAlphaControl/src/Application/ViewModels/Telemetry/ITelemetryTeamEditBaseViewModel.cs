/*
 * Disposable team edit step with back and next navigation. Next is guarded by CanNavigateNext.
 */
using System;
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTeamEditBaseViewModel : ITeamEditViewModel, IDisposable
    {
        bool CanNavigateNext { get; }
        
        void NavigateBack();
        void NavigateNext();
    }
}
