/*
 * Mirrors the G1 updater contract with M1 event argument types. Its factory has two builders: one
 * programs firmware on several Bluetooth devices and can limit the update to the application, and
 * the other updates a single device to a new region code.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;
    using System.Collections.Generic;

    using Elronex.AlphaControl.Domain.Models;
    using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;

    public interface IM1FirmwareUpdateService : IDisposable
    {
        event EventHandler<M1UploadProgressMadeEventArgs> UploadProgressMade;
        event EventHandler<M1ProgrammingProgressMadeEventArgs> ProgrammingProgressMade;
        event EventHandler<M1ProgrammingCompleteEventArgs> ProgrammingCompleted;

        IEnumerable<Infrastructure.AlphaService.IBlockableDevice> DevicesBeingProgrammed { get; }
        int NumberOfFirmwaresBeingProgrammed { get; }

        int ResetTimeout { get; set; }

        void ProgramDevices();
        void Cancel();
    }

    public interface IM1FirmwareServiceFactory
    {
        /// <summary>
        /// The devices arrive as a dictionary, so each Bluetooth device model appears at most once,
        /// paired with its ExtendedDeviceInfo.
        /// </summary>
        IM1FirmwareUpdateService CreateBluetoothFirmwareUpdater(
            IDictionary<IBluetoothDeviceModel, ELRONEX.Scba.M1.ExtendedDeviceInfo> devices,
            IFirmwarePackage package,
            bool updateOnlyApplication);

        /// <summary>
        /// Takes a single device and the RegionCodeEnum value to apply, together with the package
        /// to program.
        /// </summary>
        IM1FirmwareUpdateService CreateBluetoothLrrUpdater(
            IBluetoothDeviceModel device,
            ELRONEX.Scba.M1.ExtendedDeviceInfo.RegionCodeEnum newRegionCode,
            IFirmwarePackage package);
    }
}
