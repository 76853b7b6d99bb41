/*
 * Defines the event argument types that firmware update services use to report upload percentage,
 * per-device programming progress and completion. It also holds the factory that builds the two
 * Bluetooth update services. The factory keeps one service bus factory and passes it to every
 * service it creates, always through the service's public constructor.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.Messages.M1;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Messages;
using Elronex.Messages.M1;
using ELRONEX.Scba.M1;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public class M1UploadProgressMadeEventArgs : EventArgs
    {
        public double PercentDone { get; private set; }

        /// <summary>
        /// The value is stored exactly as given, with no clamping to a 0 to 100 range.
        /// </summary>
        public M1UploadProgressMadeEventArgs(double percentDown)
        {
            PercentDone = percentDown;
        }
    }

    public class M1ProgrammingProgressMadeEventArgs : EventArgs
    {
        public IEnumerable<M1BluetoothFirmwareProgress> Progresses { get; private set; }

        public M1ProgrammingProgressMadeEventArgs(IEnumerable<M1BluetoothFirmwareProgress> progress)
        {
            Progresses = progress;
        }
    }

    public class M1ProgrammingCompleteEventArgs : EventArgs
    {
        public bool Passed { get; private set; }
        public Exception Error { get; private set; }

        public M1BluetoothFirmwareFailureReason Reason { get; private set; }

        /// <summary>
        /// Without an explicit reason, the completion reports No_Reason_Given.
        /// </summary>
        public M1ProgrammingCompleteEventArgs(bool passed, Exception error)
        {
            Passed = passed;
            Error = error;
            Reason = M1BluetoothFirmwareFailureReason.No_Reason_Given;
        }

        /// <summary>
        /// Passed, Error and Reason are set independently, so nothing ties a false Passed to a
        /// non-null Error.
        /// </summary>
        public M1ProgrammingCompleteEventArgs(bool passed, Exception error, M1BluetoothFirmwareFailureReason reason)
        {
            Passed = passed;
            Error = error;
            Reason = reason;
        }
    }

    public class M1FirmwareServiceFactory : IM1FirmwareServiceFactory
    {
        private readonly IServiceBusFactory _serviceBusFactory;

        public M1FirmwareServiceFactory(IServiceBusFactory serviceBusFactory)
        {
            _serviceBusFactory = serviceBusFactory;
        }

        /// <summary>
        /// Each call returns a new service that keeps the given dictionary by reference rather than
        /// copying it.
        /// </summary>
        public IM1FirmwareUpdateService CreateBluetoothFirmwareUpdater(IDictionary<IBluetoothDeviceModel, ExtendedDeviceInfo> devices, Infrastructure.M1.FirmwareUpdates.IFirmwarePackage package, bool updateOnlyApplication)
        {
            return new M1BluetoothFirmwareUpdateService(_serviceBusFactory, package, devices, updateOnlyApplication);
        }

        /// <summary>
        /// Creates the single-device LRR service, which is always built to update only the
        /// application.
        /// </summary>
        public IM1FirmwareUpdateService CreateBluetoothLrrUpdater(IBluetoothDeviceModel device, ExtendedDeviceInfo.RegionCodeEnum newRegionCode, Infrastructure.M1.FirmwareUpdates.IFirmwarePackage package)
        {
            return new M1BluetoothLrrUpdateService(_serviceBusFactory, device, newRegionCode, package);
        }
    }
}
