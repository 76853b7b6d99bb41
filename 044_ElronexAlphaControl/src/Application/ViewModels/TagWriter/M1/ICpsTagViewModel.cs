/*
 * M1 CPS tag details: displays a given TagCpsMode and can reset to defaults when
 * CanResetToDefaults allows it.
 */
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface ICpsTagViewModel : IM1TagDetailsViewModel
    {
        void DisplayTag(TagCpsMode cpsMode);


        bool CanResetToDefaults { get; }

        void ResetToDefaults();
    }
}
