namespace Elronex.Device.M1.Bt.Messages
{
    /// <summary>
    /// Reset status. Pertains to IDevice programming implementations.
    /// </summary>
    public enum M1BluetoothResetStatus
    {
        /// <summary>
        /// 0 is the default value, so a fresh status starts as Reset_Waiting.
        /// </summary>
        Reset_Waiting = 0,
        Reset_Pending = 1,
        Reset_Failed = 2,
        Reset_Success = 3,
        // Names the M1 module manager (061) sets and reads.
        kNotPerformed = Reset_Waiting, rstNotStarted = Reset_Waiting, kRebooting = Reset_Pending, rstInProgress = Reset_Pending,
        kFailed = Reset_Failed, kPassed = Reset_Success
    }
}
