/*
 * Owner of the M1 wizard. It is a Bluetooth owner that also supplies a service locator, plus home,
 * back and indexed back navigation.
 */
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard
{
    public interface IM1WizardOwner : IBluetoothOwner
    {
        IServiceLocator ServiceLocator { get; }
        void NavigateHome();
        void NavigateBack();
        void NavigateBackTo(int index);
    }
}
