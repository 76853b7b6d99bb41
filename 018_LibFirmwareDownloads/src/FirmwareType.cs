namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Different types of firmware
    /// </summary>
    /// <remarks>
    /// Used by the firmware creator to determine the pruposes of the firmware, possibly not used
    /// </remarks>
    public enum FirmwareType
    {
        /// <summary>
        /// Zero value, so a package whose description names no valid type reads as Unknown.
        /// </summary>
        Unknown,
        Bluetooth,
        CanBus
    }
}
