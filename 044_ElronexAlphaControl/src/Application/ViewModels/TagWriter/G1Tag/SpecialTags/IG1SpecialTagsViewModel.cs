using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.SpecialTags
{
    /// <summary>
    /// The view model representing the special tags.
    /// </summary>
    public interface IG1SpecialTagsViewModel : IG1TagDetailsViewModel
    {
        /// <summary>
        /// Updates the view model when the tag writer state changes.
        /// </summary>
        void OnStateChanged(G1TagWriterStateChanged.DeviceState state);

        /// <summary>
        /// Re-reads the localized strings shown for the special tags.
        /// </summary>
        void RefreshStrings();
    }
}
