/*
 * Declares a disposable G1 firmware updater and a factory for it. The updater programs a set of
 * blockable devices, reports upload progress, programming progress and completion through three
 * events, and can be cancelled. The factory builds an updater for Bluetooth device models and one
 * firmware package.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;
    using System.Collections.Generic;

    using Lib.FirmwareDownloads;

    using Elronex.AlphaControl.Domain.Models;

    using Tag.MultiIsoInterface;

    public interface IG1FirmwareUpdateService : IDisposable
    {
        event EventHandler<UploadProgressMadeEventArgs> UploadProgressMade;
        event EventHandler<ProgrammingProgressMadeEventArgs> ProgrammingProgressMade;
        event EventHandler<ProgrammingCompleteEventArgs> ProgrammingCompleted;

        IEnumerable<Infrastructure.AlphaService.IBlockableDevice> DevicesBeingProgrammed { get; }
        int NumberOfFirmwaresBeingProgrammed { get; }

        int ResetTimeout { get; set; }

        void ProgramDevices();
        void Cancel();
    }

    public interface IG1FirmwareServiceFactory
    {
        /// <summary>
        /// The updater gets both the devices and the package when it is built, so ProgramDevices
        /// takes no arguments.
        /// </summary>
        IG1FirmwareUpdateService CreateBluetoothFirmwareUpdater(
            IEnumerable<IBluetoothDeviceModel> devices,
            IFirmwarePackage package);
    }
}
