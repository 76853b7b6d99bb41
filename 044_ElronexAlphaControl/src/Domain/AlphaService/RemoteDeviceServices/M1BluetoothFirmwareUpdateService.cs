/*
 * Builds one Bluetooth firmware-programming request that covers a set of devices, each paired with
 * the extended info read from it, and sends it. ProgramDevices adds every queued file transfer
 * from the base class, then one device entry per dictionary pair; AddDeviceItem picks each
 * device's file numbers from its region code. The request goes through the inherited Connect to
 * one network node, and a failed or non-passing reply is reported through ProgrammingFail.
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
    public class M1BluetoothFirmwareUpdateService : M1FirmwareUpdateService
    {
        /// <summary>
        /// Devices to program, keyed by model; each value supplies the region code that selects
        /// that device's LRR application files. The keys are also what DevicesBeingProgrammed
        /// reports.
        /// </summary>
        private readonly IDictionary<IBluetoothDeviceModel, ExtendedDeviceInfo> _bluetoothDevicesToProgram;
        
        public M1BluetoothFirmwareUpdateService(IServiceBusFactory serviceBusFactory, IFirmwarePackage package, IDictionary<IBluetoothDeviceModel, ExtendedDeviceInfo> bluetoothDevicesToProgram, bool updateOnlyApplication)
            : this(serviceBusFactory, new FileInfoFactory(), package, bluetoothDevicesToProgram,  updateOnlyApplication)
        {
        }

        internal M1BluetoothFirmwareUpdateService(IServiceBusFactory serviceBusFactory, IFileInfoFactory fileInfoFactory, IFirmwarePackage package,
                                                  IDictionary<IBluetoothDeviceModel, ExtendedDeviceInfo> bluetoothDevicesToProgram, bool updateOnlyApplication)
            : base(serviceBusFactory, fileInfoFactory, package, updateOnlyApplication)
        {
            _bluetoothDevicesToProgram = bluetoothDevicesToProgram;
        }
        
        public override IEnumerable<IBlockableDevice> DevicesBeingProgrammed
        {
            get { return _bluetoothDevicesToProgram.Keys; }
        }

        public override void ProgramDevices()
        {
            // A call made while a run is in progress is ignored, so the same transfer is not
            // started twice.
            if(IsProgramming)
            {
                return;
            }

            Logger.Info("M1BluetoothFirmwareUpdateService::ProgramDevices::M1BluetoothFirmwareProgramRequest set resetTimeout=" + resetTimeout.ToString());
            // The request id is the bytes of the base class's TransferGuid; part size and reset
            // timeout also come from the base class.
            var startProgramming = new M1BluetoothFirmwareProgramRequest
                {
                    requestId = TransferGuid.ToByteArray(),
                    partSize = MAX_TRANSMITTION_SIZE,
                    resetTimeout = resetTimeout
                };

            foreach (var fileTransferItem in _transfers)
            {
                AddFileTransferItem(startProgramming, fileTransferItem);
            }

            // After the loop this holds the network node of the last pair enumerated, and that one
            // node is the target for the whole multi-device request.
            var networkNode = string.Empty;
            //add devices
            foreach (var device in _bluetoothDevicesToProgram)
            {
                AddDeviceItem(startProgramming, device);
                networkNode = device.Key.NetworkNode;
            }

            Logger.Fatal("networkNode='" + networkNode + "'");
            // An empty dictionary, or a last device with no node, leaves this empty and is
            // reported as Device_Not_Found.
            if (string.IsNullOrEmpty(networkNode))
            {
                ProgrammingFail(M1BluetoothFirmwareFailureReason.Device_Not_Found);
            }

            Connect<M1BluetoothFirmwareProgramResponse>(startProgramming, networkNode,
                    (response, e) =>
                        {
                            // A null response, an exception or any status other than Passed counts
                            // as failure: it is reported as Device_Failed and signalled to Connect
                            // by returning false.
                            if (response == null || e != null ||
                                response.status != OperationStatus.Passed.AsM1OperationStatus())
                            {
                                ProgrammingFail(M1BluetoothFirmwareFailureReason.Device_Failed);
                                return false;
                            }

                            return true;
                        });
        }

        private void AddDeviceItem(M1BluetoothFirmwareProgramRequest startProgramming, KeyValuePair<IBluetoothDeviceModel, ExtendedDeviceInfo> device)
        {
            var programTransmission = new M1BluetoothFirmwareUpdateDevice
                {
                    device = new M1BluetoothDevice {address = device.Key.Address, addressAsLong = (ulong) device.Key.AddressAsLong, name = device.Key.Name}
                };
            // A device whose info carries no region code is treated as REGION_OTHER, so for
            // example it matches the plain LRR application file below.
            ExtendedDeviceInfo.RegionCodeEnum regionCode = device.Value.HasRegionCode ? device.Value.regionCode : ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER;
            Logger.Warn(string.Format("AddDeviceItem {0} regionCode={1}", device.Key.Name, regionCode));
            foreach (var fileTransferItem in _transfers)
            {
                // Item4 is the transfer's firmware type and Item1 its file number; only the three
                // LRR application variants depend on region.
                switch(fileTransferItem.Item4)
                {
                    case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application:
                        // The plain LRR application matches REGION_OTHER and REGION_UK;
                        // AddMatchingFileNumbersItem gets the match flag and decides what is
                        // added.
                        AddMatchingFileNumbersItem(regionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER || regionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_UK, regionCode, fileTransferItem, programTransmission);
                        break;
                    case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_CSMA:
                        AddMatchingFileNumbersItem(regionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_EU_CSMA, regionCode, fileTransferItem, programTransmission);
                        break;
                    case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_UK:
                        // The variant named UK matches REGION_AUS; REGION_UK is covered by the
                        // plain application case.
                        AddMatchingFileNumbersItem(regionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_AUS, regionCode, fileTransferItem, programTransmission);
                        break;
                    // Any other firmware type is added to every device by file number, whatever
                    // its region.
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
