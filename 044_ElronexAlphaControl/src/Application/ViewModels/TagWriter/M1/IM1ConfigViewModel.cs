/*
 * Extends IM1ConfigDetailsViewModel with the parent this view model reports to.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IM1ConfigViewModel : IM1ConfigDetailsViewModel
    {
        IM1ConfigViewModelParent ConfigParentViewModel { get; }
    }
}
