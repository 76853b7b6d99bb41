using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    /// <summary>
    /// The wizard of the M1 firmware switch.
    /// </summary>
    public interface IM1FirmwareSwitchMainViewModel : IM1WizardMainViewModel
    {
    }
}
