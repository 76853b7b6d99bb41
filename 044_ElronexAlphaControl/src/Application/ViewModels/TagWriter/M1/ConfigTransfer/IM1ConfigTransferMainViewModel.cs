using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    /// <summary>
    /// The wizard of the M1 configuration transfer.
    /// </summary>
    public interface IM1ConfigTransferMainViewModel : IM1WizardMainViewModel
    {
    }
}
