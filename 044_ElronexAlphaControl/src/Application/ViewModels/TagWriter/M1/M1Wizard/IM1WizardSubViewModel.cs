/*
 * Shared contract for M1 wizard pages: a list position, a back guard, and a step back by one or to
 * an index.
 */
using System.ComponentModel;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard
{
    public interface IM1WizardSubViewModel : IHaveDisplayName, INotifyPropertyChanged
    {
        int ListIndex { get; }
        bool CanGoBack { get; }
        /// <summary>
        /// Returns a bool, while BackTo returns nothing.
        /// </summary>
        bool Back();
        void BackTo(int index);
    }
}
