/*
 * Tag details contract that shows an M1TagConfiguration and offers a reset to defaults.
 */
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IPreferredBaseStationTagViewModel : IM1TagDetailsViewModel
    {
        void DisplayTag(M1TagConfiguration configuration);
        
        /// <summary>
        /// Guard for ResetToDefaults under Caliburn.Micro's Can-prefix convention.
        /// </summary>
        bool CanResetToDefaults { get; }
        void ResetToDefaults();
    }
}
