/*
 * Declares three ways to create an IBootloader. Each takes the module factory, device info,
 * firmware tuples, logger and reset timeout that the Bootloader constructor takes, without its
 * updater mode.
 */
using System;
using System.Collections.Generic;
using IO.Bluetooth;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Logging;
using static Elronex.Device.M1.Bt.Messages.M1FirmwareTransferRequest;

namespace Elronex.AlphaService.M1.Bt
{
    public interface IBootloaderFactory
    {
        /// <summary>
        /// The tuple layout matches Bootloader: manifest record, dictionary key and firmware type;
        /// each key must be unique, since Bootloader adds it to a dictionary.
        /// </summary>
        IBootloader Create(
            IBluetoothModuleFactory bluetoothModuleFactory,
            IO.Bluetooth.IBluetoothDeviceInfo info,
            List<Tuple<ISP.ManifestRecord, string, FirmwareType>> firmwares,
            ILogger logger, int resetTimeout);

        IBootloader CreateWithStep3(
            IBluetoothModuleFactory bluetoothModuleFactory,
            IO.Bluetooth.IBluetoothDeviceInfo info,
            List<Tuple<ISP.ManifestRecord, string, FirmwareType>> firmwares,
            ILogger logger, int resetTimeout);

        IBootloader CreateForStep3(
            IBluetoothModuleFactory bluetoothModuleFactory,
            IO.Bluetooth.IBluetoothDeviceInfo info,
            List<Tuple<ISP.ManifestRecord, string, FirmwareType>> firmwares,
            ILogger logger, int resetTimeout);
    }
}
