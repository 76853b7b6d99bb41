using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// This view model is the parent viewmodel for the tag copy tasks.
    /// </summary>
    public interface ICopyTagViewModel : IG1TagDetailsViewModel
    {
        /// <summary>
        /// Heading shown for the current copy step.
        /// </summary>
        string Header { get; }

        /// <summary>
        /// Used to create the view model for the next copy step.
        /// </summary>
        IG1TagsViewModelFactory ViewModelFactory { get; set; }
        
        /// <summary>
        /// Lets the step react to tag writer state changes.
        /// </summary>
        void DeviceStateChanged(G1TagWriterStateChanged.DeviceState state);
    }
}
