/*
 * Lists the reasons a Bluetooth firmware update can fail, with distinct codes 0 to 17 and alias
 * names that reuse those codes instead of adding new ones.
 */
namespace Elronex.Device.M1.Bt.Messages
{
    /// <summary>
    /// Firmware failure details. Pertains to IDevice programming implementations.
    /// </summary>
    public enum M1BluetoothFirmwareFailureReason
    {
        No_Reason_Given                 = 0,
        Could_Not_Read_Manifest         = 1,
        Manifest_Not_Preset             = 2,
        Not_Bluetooth_Update            = 3,
        Firmware_Cancelling             = 4,
        Firmware_Cancelled              = 5,
        Disconnected                    = 6,
        Could_Not_Connect_To_Service    = 7,
        Could_Not_Connect_To_Device     = 8,
        Programming_Failed              = 9,
        Invalid_App_Version             = 10,
        Invalid_Bootloader_Version      = 11,
        // Reasons alphaCONTROL (044) reports or reads that no member above means.
        Timed_Out = 12, Exception_While_Transferring = 13, Already_Up_To_Date = 14, Device_Not_Found = 15, Device_Failed = 16,
        /// <summary>
        /// This is the last distinct code, and every name after it is an alias, so any raw value
        /// from 0 to 17 casts to a named member.
        /// </summary>
        Lrr_Not_Installed = 17,
        // Names the M1 module manager (061) sets.
        kNoError = No_Reason_Given, kCancelled = Firmware_Cancelled, kInstallFail = Programming_Failed,
        kDeviceTransferFail = Disconnected, kRestartFail = Could_Not_Connect_To_Device,
        kModuleRestartFailed = Could_Not_Connect_To_Service, BinFile_Missing_Manifest = Manifest_Not_Preset,
        BinFile_Bad_Format = Could_Not_Read_Manifest, BinFile_Not_Bluetooth_Bin = Not_Bluetooth_Update,
    };
}
