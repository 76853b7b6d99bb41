/*
 * Wizard page host that exposes the owner, switches pages and steps forward or back.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard
{
    public interface IM1WizardViewModelParent
    {
        IM1WizardOwner M1WizardOwner { get; }
        void SwitchTo(IM1WizardViewModel viewModel);
        bool Next();
        bool Back();
    }
}
