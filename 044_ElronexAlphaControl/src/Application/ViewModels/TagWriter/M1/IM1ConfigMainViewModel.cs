using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// The conductor of the M1 configuration steps that the Bluetooth configuration screen hosts.
    /// </summary>
    public interface IM1ConfigMainViewModel : IM1ConfigSubViewModel, IActivate
    {
    }

    /// <summary>
    /// The welcome page of the M1 tag writer.
    /// </summary>
    public interface IM1TagWelcomeViewModel : IM1TagSubViewModel
    {
    }
}
