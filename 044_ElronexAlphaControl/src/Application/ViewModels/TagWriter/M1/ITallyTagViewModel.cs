/*
 * Tag details contract that shows an M1TagTally and offers a guarded reset to defaults.
 */
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface ITallyTagViewModel : IM1TagDetailsViewModel
    {
        void DisplayTag(M1TagTally tally);
        
        bool CanResetToDefaults { get; }
        void ResetToDefaults();
    }
}
