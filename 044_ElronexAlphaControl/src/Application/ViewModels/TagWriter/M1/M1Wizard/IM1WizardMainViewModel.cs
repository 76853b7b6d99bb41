/*
 * Top-level M1 wizard screen, activatable through Caliburn.Micro. It is given its owner through
 * Initialize and is told when searching is completed.
 */
using System.ComponentModel;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard
{
    /// <summary>
    /// Inherits list position and back navigation from IM1WizardSubViewModel.
    /// </summary>
    public interface IM1WizardMainViewModel : IM1WizardSubViewModel, IHaveDisplayName, INotifyPropertyChanged, IActivate
    {
        void Initialize(IM1WizardOwner transferOwner);
        void SearchCompleted();
    }
}
