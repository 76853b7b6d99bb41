/*
 * Wizard page with a caption, a description, its parent and a search-completed notification.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard
{
    public interface IM1WizardViewModel
    {
        IM1WizardViewModelParent WizardParentViewModel { get; }
        string Caption { get; }
        string Description { get; }
        void SearchCompleted();
    }
}
