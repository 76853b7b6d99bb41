/*
 * Team main sub view model that can attach to and detach from the par timer.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringTeamMainSubViewModel : ITelemetryMonitoringSubViewModelMain
    {
        void AttachToParTimer();
        void DetachFromParTimer();
    }
}
