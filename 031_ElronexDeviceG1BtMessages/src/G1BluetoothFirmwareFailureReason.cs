/*
 * Numbers the reasons a Bluetooth firmware update can fail, 0 through 15, and adds alias names
 * that reuse those numbers. An alias equals its target value, so a comparison cannot tell the two
 * apart, and Enum.ToString on a shared value may return either name.
 */
namespace Elronex.Device.G1.Bt.Messages
{
    public enum G1BluetoothFirmwareFailureReason
    {
        No_Reason_Given = 0,
        Could_Not_Read_Manifest = 1,
        Manifest_Not_Preset = 2,
        Not_Bluetooth_Update = 3,
        Firmware_Cancelling = 4,
        Firmware_Cancelled = 5,
        Disconnected = 6,
        Could_Not_Connect_To_Service = 7,
        Could_Not_Connect_To_Device = 8,
        Programming_Failed = 9,
        Invalid_App_Version = 10,
        Invalid_Bootloader_Version = 11,
        // Reasons alphaCONTROL (044) reads and sets that no number above means.
        NoProgrammingRequired = 12,
        DeviceTimeout = 13,
        BlBlLockedOutOfDate = 14,
        DeviceCouldNotBeginProgramming = 15,
        // Names the G1 firmware updater (042) sets.
        G1BluetoothFirmwareFailureReason_None = No_Reason_Given, G1BluetoothFirmwareFailureReason_BadData = Manifest_Not_Preset,
        G1BluetoothFirmwareFailureReason_InternalError = Could_Not_Read_Manifest, G1BluetoothFirmwareFailureReason_Incompatible = Not_Bluetooth_Update,
        /// <summary>
        /// Timeout equals Disconnected (6), not DeviceTimeout (13), and TimeoutConnect on the next
        /// line equals Could_Not_Connect_To_Device (8).
        /// </summary>
        G1BluetoothFirmwareFailureReason_Cancelled = Firmware_Cancelled, G1BluetoothFirmwareFailureReason_Timeout = Disconnected,
        G1BluetoothFirmwareFailureReason_TimeoutConnect = Could_Not_Connect_To_Device, G1BluetoothFirmwareFailureReason_VersionReject = Invalid_App_Version,
        G1BluetoothFirmwareFailureReason_GroupReject = Invalid_Bootloader_Version
    }
}
