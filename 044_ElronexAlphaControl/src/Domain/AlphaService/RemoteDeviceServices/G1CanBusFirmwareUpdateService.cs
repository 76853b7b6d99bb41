/*
 * Runs a firmware update of one G1 device on the CAN bus over the service bus, using the transfer
 * state and outcome handling of G1FirmwareUpdateService. ProgramDevices sends one program request,
 * tagged with TransferGuid and listing every prepared file transfer, to the device's network node.
 * Progress messages carrying the same TransferGuid then arrive through the handler added in
 * Subscribe. Each one passes, fails or keeps waiting on the transfer, and its status is forwarded
 * on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lib.FirmwareDownloads;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaService.Contracts;
using Elronex.Device.G1.Bt.Messages;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public class G1CanBusFirmwareUpdateService : G1FirmwareUpdateService
    {
        #region Fields
        private readonly ICanBusDeviceModel _canDeviceToProgram;

        #endregion // end Fields


        #region Constructors - Public
        public G1CanBusFirmwareUpdateService(IServiceBusFactory serviceBusFactory, ICanBusDeviceModel canBusDevice, IFirmwarePackage package)
            : base(serviceBusFactory, package)
        {
            _canDeviceToProgram = canBusDevice;

        } // end constructor

        #endregion // end Constructors - Public


        #region IAlphaService Members - Public Properties

        /// <summary>
        /// Only the one CAN device given to the constructor is reported as being programmed.
        /// </summary>
        public override IEnumerable<IBlockableDevice> DevicesBeingProgrammed
        {
            get 
            { 
                return new IBlockableDevice[] { _canDeviceToProgram }; 
            }
        }

        #endregion // end IAlphaService Members - Public Properties


        #region Methods - Public
        public override void ProgramDevices()
        {
            // A call made while a transfer is running does nothing, so no second request is sent.
            if (IsProgramming) return;

            var request = new G1CanFirmwareProgramRequest
            {
                requestId = TransferGuid.ToByteArray(),
                partSize = MAX_TRANSMITTION_SIZE
            };

            // Each prepared transfer tuple becomes one file entry holding file number, firmware
            // size, part count and type, in that order.
            request.fileTransfers.AddRange(_transfers.Select(tuple =>
                new G1FirmwareTransferRequest
                {
                    fileNumber = tuple.Item1,
                    firmwareSize = tuple.Item2,
                    numberOfParts = tuple.Item3,
                    type = tuple.Item4
                }
                ));
            


            Connect(
                request,
                _canDeviceToProgram.NetworkNode,
                (G1CanFirmwareProgramResponse response, Exception exception) => {
                     // A transport error, a missing response or any status other than Passed means
                     // the device could not begin programming.
                     if ((exception != null) || (response == null) || (response.status.AsOperationStatus() != OperationStatus.Passed))
                     {
                         ProgrammingFail(G1BluetoothFirmwareFailureReason.DeviceCouldNotBeginProgramming);
                         return false;
                     }

                     return true;
                    }
            );
        } // end ProgramDevices method


        #endregion // end Methods - Public

        /// <summary>
        /// Keeps the base class subscriptions and adds the CAN progress handler.
        /// </summary>
        protected override void Subscribe(IServiceBus serviceBus)
        {
            base.Subscribe(serviceBus);
            serviceBus.Subscribe<G1CanFirmwareProgressResponse>(
                    CanProgressReported
            );

        }

        #region Methods - Private

        private void CanProgressReported(IMessageArgs args, G1CanFirmwareProgressResponse progress)
        {
            // Progress messages for other transfers reach the same handler, so only those carrying
            // this TransferGuid are handled.
            if (new Guid(progress.requestId) != TransferGuid) return;

            // Any progress message for this transfer ends the pending timeout wait before its
            // status is judged.
            CancelWaitForTimeout();

            Caliburn.Micro.Execute.OnUIThread(
                () =>
                {
                    // The CAN status is passed on wrapped in a one-element
                    // G1BluetoothFirmwareProgress array.
                    OnProgrammingProgressMade(new[] { new G1BluetoothFirmwareProgress { status = progress.status } });
                }
            );


            if (progress.status.AsOperationStatus() == OperationStatus.Passed)
            {
                ProgrammingPassed();
            }
            else if (progress.status.AsOperationStatus() == OperationStatus.InProgress)
            {
                // An in-progress status starts a wait instead of failing at once; a later progress
                // message cancels it.
                AsyncWaitForTimeout(
                    () =>
                    {
                        ProgrammingFail(new TimeoutException());
                    }
                );

            }
            else
            {
                // Any other status fails the transfer, with the status text as the exception
                // message.
                ProgrammingFail(new Exception(progress.status.ToString()));
            }
        } // end CanProgressReported method.

        #endregion // end Methods - Private

    } // end G1CanBusFirmwareUpdateService class
} // end RemoteDeviceServices namespace
