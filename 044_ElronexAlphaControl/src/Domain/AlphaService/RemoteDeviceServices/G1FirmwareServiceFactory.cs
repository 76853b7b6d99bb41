/*
 * Builds Bluetooth firmware update services for a set of devices and a firmware package, as one
 * shared instance composed by the container. The service bus factory injected at construction is
 * kept and handed to every G1BluetoothFirmwareUpdateService it creates.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Lib.FirmwareDownloads;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Contracts;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    [Export(typeof(IG1FirmwareServiceFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class G1FirmwareServiceFactory: IG1FirmwareServiceFactory
    {
        private readonly IServiceBusFactory _serviceBusFactory;

        [ImportingConstructor]
        public G1FirmwareServiceFactory(
            IServiceBusFactory serviceBusFactory)
        {
            _serviceBusFactory = serviceBusFactory;
        }

        public IG1FirmwareUpdateService CreateBluetoothFirmwareUpdater(
            IEnumerable<IBluetoothDeviceModel> devices,
            IFirmwarePackage package)
        {
            return new G1BluetoothFirmwareUpdateService(_serviceBusFactory, package, devices);
        }
    }
}
