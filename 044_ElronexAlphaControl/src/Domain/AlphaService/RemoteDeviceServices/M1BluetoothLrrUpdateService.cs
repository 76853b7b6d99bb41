/*
 * Programs a single Bluetooth device with LRR firmware for a region code chosen by the caller
 * rather than read from the device. ProgramDevices and RunStep3 differ only in the request type
 * they build, an update request or a step-3 request. Both hand that request to the private
 * ProgramDevices, which adds every queued file transfer and the one device entry from
 * AddDeviceItem, then sends it through Connect to the device's network node. The base is built
 * with updateOnlyApplication set to true.
 */
using System.Collections.Generic;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.Interfaces;
using Elronex.AlphaControl.Infrastructure.Interfaces.M1;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using ELRONEX.Scba.M1;
using SystemInterface.IO;
using SystemWrapper.IO;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public class M1BluetoothLrrUpdateService : M1FirmwareUpdateService
    {
        private readonly IBluetoothDeviceModel _device;
        /// <summary>
        /// Public read-only target region; it, not the device's current region, drives file
        /// selection in AddDeviceItem.
        /// </summary>
        public readonly ExtendedDeviceInfo.RegionCodeEnum _newRegionCode;

        public M1BluetoothLrrUpdateService(IServiceBusFactory serviceBusFactory, IBluetoothDeviceModel device, ExtendedDeviceInfo.RegionCodeEnum newRegionCode, IFirmwarePackage package)
            : this(serviceBusFactory, new FileInfoFactory(), device, newRegionCode, package)
        {
        }

        internal M1BluetoothLrrUpdateService(IServiceBusFactory serviceBusFactory, IFileInfoFactory fileInfoFactory, IBluetoothDeviceModel device, ExtendedDeviceInfo.RegionCodeEnum newRegionCode, IFirmwarePackage package)
            : base(serviceBusFactory, fileInfoFactory, package, true)
        {
            _device = device;
            _newRegionCode = newRegionCode;
        }
        
        public override IEnumerable<IBlockableDevice> DevicesBeingProgrammed
        {
            get
            {
                // A new one-element list on every read, holding only the device given to the
                // constructor.
                return new List<IBlockableDevice> { _device };
            }
        }

        /// <summary>
        /// Same guard and request settings as ProgramDevices, but with the step-3 request type;
        /// nothing here records or checks whether ProgramDevices ran first.
        /// </summary>
        public void RunStep3()
        {
            if (IsProgramming)
            {
                return;
            }

            Logger.Info("M1BluetoothLrrUpdateService RunStep3");
            var startProgramming = new M1BluetoothLrrStep3Request
            {
                requestId = TransferGuid.ToByteArray(),
                partSize = MAX_TRANSMITTION_SIZE,
                resetTimeout = resetTimeout
            };
            ProgramDevices(startProgramming);
        }

        public override void ProgramDevices()
        {
            if (IsProgramming)
            {
                return;
            }

            Logger.Info("M1BluetoothFirmwareUpdateService::ProgramDevices::M1BluetoothFirmwareProgramRequest set resetTimeout=" + resetTimeout.ToString());
            var startProgramming = new M1BluetoothLrrUpdateRequest
            {
                requestId = TransferGuid.ToByteArray(),
                partSize = MAX_TRANSMITTION_SIZE,
                resetTimeout = resetTimeout
            };
            ProgramDevices(startProgramming);
        }

        /// <summary>
        /// Shared by both public entry points; its parameter type accepts both the update request
        /// and the step-3 request.
        /// </summary>
        private void ProgramDevices(M1BluetoothFirmwareProgramRequest startProgramming)
        {
            foreach (var fileTransferItem in _transfers)
            {
                AddFileTransferItem(startProgramming, fileTransferItem);
            }

            var networkNode = string.Empty;
            //add device
            AddDeviceItem(startProgramming);
            networkNode = _device.NetworkNode;

            Logger.Fatal("networkNode='" + networkNode + "'");
            // An empty network node on the device is reported as Device_Not_Found.
            if (string.IsNullOrEmpty(networkNode))
            {
                ProgrammingFail(M1BluetoothFirmwareFailureReason.Device_Not_Found);
            }

            Connect<M1BluetoothFirmwareProgramResponse>(startProgramming, networkNode,
                    (response, e) =>
                    {
                        // The reply, its status and any exception are logged before being judged;
                        // response?.status keeps the status log line from throwing when the
                        // response is null.
                        Logger.Info($"Connect: response='{response}'");
                        Logger.Debug($"Connect: status='{response?.status}'");
                        Logger.Debug($"Connect: e='{e}'");
                        // A null response, an exception or a status other than Passed is reported
                        // as Device_Failed, and false is returned to Connect.
                        if (response == null || e != null ||
                            response.status != OperationStatus.Passed.AsM1OperationStatus())
                        {
                            ProgrammingFail(M1BluetoothFirmwareFailureReason.Device_Failed);
                            return false;
                        }

                        return true;
                    });
        }

        private void AddDeviceItem(M1BluetoothFirmwareProgramRequest startProgramming)
        {
            var programTransmission = new M1BluetoothFirmwareUpdateDevice
            {
                device = new M1BluetoothDevice { address = _device.Address, addressAsLong = (ulong)_device.AddressAsLong, name = _device.Name }
            };
            // The region comes from the constructor with no fallback, unlike the multi-device
            // service, which falls back to REGION_OTHER when the code is missing.
            ExtendedDeviceInfo.RegionCodeEnum regionCode = _newRegionCode;
            Logger.Warn(string.Format("AddDeviceItem {0} regionCode={1}", _device.Name, regionCode));
            foreach (var fileTransferItem in _transfers)
            {
                switch (fileTransferItem.Item4)
                {
                    case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application:
                        // Here the plain LRR application matches only REGION_OTHER; a REGION_UK
                        // target matches neither LRR case, so AddMatchingFileNumbersItem sees
                        // false for both.
                        AddMatchingFileNumbersItem(regionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER , regionCode, fileTransferItem, programTransmission);
                        break;
                    case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_UK:
                        // The UK-named variant matches REGION_AUS.
                        AddMatchingFileNumbersItem(regionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_AUS, regionCode, fileTransferItem, programTransmission);
                        break;
                    case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_CSMA:
                        // do not add this file for update on LRR
                        break;
                    // Firmware types outside the three LRR variants are added by file number
                    // regardless of region.
                    default:
                        programTransmission.AddFileNumbersItem(fileTransferItem.Item1);
                        Logger.Info(string.Format("{0}  => add {1}", fileTransferItem.Item4, fileTransferItem.Item1));
                        break;
                }
            }

            startProgramming.AddDevicesItem(programTransmission);
        }
    }
}
