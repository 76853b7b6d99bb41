/*
 * Contract for a step container in the transfer flow that reports its list position and supports
 * going back.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    using Caliburn.Micro;

    public interface IM1ConfigTransferSubViewModel : IHaveDisplayName, System.ComponentModel.INotifyPropertyChanged
    {
        int ListIndex { get; }

        bool CanGoBack { get; }

        bool Back();
    }
}
