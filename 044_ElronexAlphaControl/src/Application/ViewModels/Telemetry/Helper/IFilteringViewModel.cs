/*
 * Single-method contract for a view model whose filter can be refreshed.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Helper
{
    public interface IFilteringViewModel
    {
        void RefreshFilter();
    }
}
