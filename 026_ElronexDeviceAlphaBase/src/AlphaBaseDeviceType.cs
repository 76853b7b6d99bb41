namespace Elronex.Device.AlphaBase
{
    /// <summary>
    /// Declares the different device types that exist in the Equipment Management Infrastructure.
    /// </summary>
    public enum AlphaBaseDeviceType
    {
        /// <summary>
        /// The Alpha-Base device itself.
        /// </summary>
        BaseStation = 0x42,

        /// <summary>
        /// The EMI Service.
        /// </summary>
        ExternalPc = 0x45,

        /// <summary>
        /// Any connected Alpha-ICM device.
        /// </summary>
        RadioModule = 0x52,
    }
}
