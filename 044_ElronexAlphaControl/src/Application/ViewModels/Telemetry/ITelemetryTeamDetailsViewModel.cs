/*
 * Sets the context view model from an item passed as object.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTeamDetailsViewModel
    {
        void SetContextViewModelFor(object itemForContext);
    }
}
