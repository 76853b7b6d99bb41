/*
 * Activates the filter edit view for a given FilterType.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface IFilterEditView
    {
        void ActivateViewFor(FilterType filterType);
    }
}
