/*
 * Programs firmware onto one or more Bluetooth G1 devices over the service bus, building on the
 * base update service. ProgramDevices packs the base class's file list and the device list into
 * one program request and passes it to Connect, which sends it to the network node of the last
 * device listed. Once the device accepts, the base class streams the files. After that, this class
 * follows the device's own progress reports: each report re-arms the timeout, and a Passed or
 * failed status ends the run through ProgrammingPassed or ProgrammingFail.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Lib.FirmwareDownloads;
using Elronex.AlphaService.Contracts;
using Elronex.Device.G1.Bt.Messages;
using Elronex.ServiceBus;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public class G1BluetoothFirmwareUpdateService : G1FirmwareUpdateService
    {
        private readonly IEnumerable<IBluetoothDeviceModel> _bluetoothDevicesToProgram;

        /// <summary>
        /// Sent as resetTimeout in the program request; stays 0 until the setter is given a
        /// non-negative value.
        /// </summary>
        private int resetTimeout;
        public override int ResetTimeout 
        { 
            get
            {
                return this.resetTimeout;
            }

            set
            {
                if (value >= 0)
                {
                    //only update if value is 0 or greater... or will be ignore and existing value used.
                    this.resetTimeout = value;
                }
            }
        }

        public G1BluetoothFirmwareUpdateService(IServiceBusFactory serviceBusFactory,
                                                IFirmwarePackage package,
                                                IEnumerable<IBluetoothDeviceModel> bluetoothDevicesToProgram)
            : base(serviceBusFactory, package)
        {
            _bluetoothDevicesToProgram = bluetoothDevicesToProgram;
        }

        public override IEnumerable<IBlockableDevice> DevicesBeingProgrammed
        {
            get { return _bluetoothDevicesToProgram; }
        }

        public override void ProgramDevices()
        {
            // IsProgramming only turns true once the device has accepted and the file stream
            // starts, so a repeat call before that sends another request.
            if (IsProgramming)
            {
                return ;
            }

            Logger.Info("G1BluetoothFirmwareUpdateService::ProgramDevices::G1BluetoothFirmwareProgramRequest set resetTimeout="+resetTimeout.ToString());
            // TransferGuid tags the request so later progress reports can be matched to this
            // instance, and partSize tells the device the chunk size the files will arrive in.
            var message = new G1BluetoothFirmwareProgramRequest
                              {
                                  requestId = TransferGuid.ToByteArray(),
                                  partSize = MAX_TRANSMITTION_SIZE,
                                  resetTimeout = this.resetTimeout
                              };
            // Only number, size, part count and type go to the device; the local path in Item5 is
            // used by the base class when reading the files.
            foreach (var transfer in _transfers)
            {
                Logger.Debug(string.Format("ProgramDevices: {0} {1} {2} {3}", transfer.Item1, transfer.Item2, transfer.Item3, transfer.Item4));
                message.AddFileTransfersItem(new G1FirmwareTransferRequest
                                                 {
                                                     fileNumber = transfer.Item1,
                                                     firmwareSize = transfer.Item2,
                                                     numberOfParts = transfer.Item3,
                                                     type = transfer.Item4
                                                 });
            }
            // Overwritten on every pass, so the request goes to the last device's node: devices A
            // on "n1" and B on "n2" send to "n2", while both appear in the message.
            var networkNode = string.Empty;
            foreach (var g1Device in _bluetoothDevicesToProgram)
            {
                message.AddDeviceItem(new G1BluetoothDevice
                {
                    address = g1Device.Address,
                    addressAsLong = (ulong)g1Device.AddressAsLong,
                    name = g1Device.Name
                });
                networkNode = g1Device.NetworkNode;
            }

            // An empty device list or a blank node leaves this empty, which fails with
            // DeviceTimeout before anything is sent.
            if (string.IsNullOrEmpty(networkNode))
            {
                ProgrammingFail(G1BluetoothFirmwareFailureReason.DeviceTimeout);
                return;
            }

            Connect<G1BluetoothFirmwareProgramResponse>(message, networkNode, (response, e) =>
            {
                // The base Connect timeout calls back with (null, null), so a silent device also
                // lands here; returning true lets the base class record the replying node and
                // start the transfer.
                if (response == null ||
                    e != null ||
                    response.status != OperationStatus.Passed.AsG1OperationStatus())
                {
                    ProgrammingFail(G1BluetoothFirmwareFailureReason.DeviceCouldNotBeginProgramming);
                    return false;
                }
                return true;
            });
        }

        protected override void Subscribe(IServiceBus serviceBus)
        {
            // The base subscriptions for node loss and disconnect are added first, then this
            // class's progress reports.
            base.Subscribe(serviceBus);
            serviceBus
                .Subscribe<G1BluetoothFirmwareProgressResponse>(ProgressReported);
        }

        private void ProgressReported(IMessageArgs args, G1BluetoothFirmwareProgressResponse progress)
        {
            // Reports from other transfers on the bus are dropped by comparing the request GUID.
            if (new Guid(progress.requestId) != TransferGuid)
            {
                //not for this remote device
                return;
            }
            // Stops the pending timeout so a report that arrived in time is not followed by a
            // timeout failure.
            CancelWaitForTimeout();

            Execute.OnUIThread(() => OnProgrammingProgressMade(progress.progress));

            if (progress.status.AsOperationStatus() == OperationStatus.Passed)
            {
                ProgrammingPassed();
                return;
            }

            // Any status other than Passed or InProgress ends the run, carrying the status text
            // and the device's reason.
            if (progress.status.AsOperationStatus() != OperationStatus.InProgress)
            {
                ProgrammingFail(new Exception(progress.status.ToString()), progress.reason);
                return;
            }
            // An InProgress report re-arms the timer, so the device must keep reporting within
            // each interval.
            AsyncWaitForTimeout(()=>ProgrammingFail(new TimeoutException()));
        }
    }
}
