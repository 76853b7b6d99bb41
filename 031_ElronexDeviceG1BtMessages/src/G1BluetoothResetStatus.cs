namespace Elronex.Device.G1.Bt.Messages
{
    /// <summary>Status for G1BluetoothResetCommand in CQS </summary>
    public enum G1BluetoothResetStatus
    {
    /// <summary>Still waiting</summary>
        Reset_Waiting = 0,
    /// <summary>Waiting for pairing to complete</summary>
        Reset_Pending = 1,
    /// <summary>Reset Failed</summary>
        Reset_Failed = 2,
    /// <summary>Reset success</summary>
        Reset_Success = 3,
        // Names the G1 firmware updater (042) sets and reads.
        G1BluetoothResetStatus_Init = Reset_Waiting, G1BluetoothResetStatus_Inprogress = Reset_Pending,
        G1BluetoothResetStatus_Failed = Reset_Failed, G1BluetoothResetStatus_Passed = Reset_Success
    }
}
