namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// Implemented by the viewmodel representing the bluetooth audio pairing tag as a whole.
    /// </summary>
    public interface IBluetooothAudioPairingParentTagViewModel
    {
        /// <summary>
        /// Tells the parent that the child's CanWrite may have changed.
        /// </summary>
        void NotifyCanWrite();
    }
}
