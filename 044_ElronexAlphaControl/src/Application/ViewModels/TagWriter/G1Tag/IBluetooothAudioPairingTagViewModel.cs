using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// Implemented by the viewmodel representing a single bluetooth audio pairing tag.
    /// </summary>
    public interface IBluetooothAudioPairingTagViewModel : IG1TagDetailsViewModel
    {
        /// <summary>
        /// Updates the view model when the tag writer state changes.
        /// </summary>
        void DeviceStateChanged(G1TagWriterStateChanged.DeviceState state);
       
        /// <summary>
        /// Fills the view model from pairing data read from a tag.
        /// </summary>
        void FoundData(ELRONEX.BluetoothPairingTag.PairingTag pairing);
    }
}
