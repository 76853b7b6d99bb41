using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// Implemented by the viewmodel representing a single erase tag.
    /// </summary>
    public interface IEraseTagViewModel : IG1TagDetailsViewModel
    {
        /// <summary>
        /// Updates the view model when the tag writer state changes.
        /// </summary>
        void DeviceStateChanged(G1TagWriterStateChanged.DeviceState state);
    }
}
