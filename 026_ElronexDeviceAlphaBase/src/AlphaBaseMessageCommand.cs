namespace Elronex.Device.AlphaBase
{
    /// <summary>
    /// These are the basic Alpha-Base messages, which are understood by the main module
    /// of the Alpha-Base (without configuration messages).
    /// </summary>
    internal enum AlphaBaseMessageCommand
    {
        /// <summary>
        /// Codes are single bytes. BaseStation and BatteryPower both use 0x42, and RadioModule and
        /// RelayedData both use 0x52, so the position of a byte decides its meaning.
        /// </summary>
        RequestBaseboardSettings = 0x3f,
        Alive = 0x41,
        BatteryPower = 0x42,
        FindFirefighter = 0x46,

        /// <summary>
        /// Indicates signal strength.
        /// </summary>
        GoodSignal = 0x47,
        BaseInformation = 0x49,
        LostSignal = 0x4c,
        NewFirefighter = 0x4e,
        SystemOverload = 0x4f,
        PayloadData = 0x50,
        RelayedData = 0x52,
        Shutdown = 0x53,
        TypeOfDevice = 0x54,
        PowerLoss = 0x56,
    }
}
