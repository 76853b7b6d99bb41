/*
 * Lets a config view model make its host show another view model, or step back.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IM1ConfigViewModelParent
    {
        void SwitchTo(IM1ConfigViewModel viewModel);
        bool Back();
    }
}
