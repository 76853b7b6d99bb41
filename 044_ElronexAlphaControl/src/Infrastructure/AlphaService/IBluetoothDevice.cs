/*
 * Declares Bluetooth device contracts. One is a blockable device with a Guid that copies from a
 * BluetoothDiscoveredDevice, one is a name and address record with a ulong address, and one is an
 * SCBA device.
 */
using Elronex.AlphaService.Database;
namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    using System;

    using Elronex.AlphaService.Database;
    using Elronex.AlphaService.Messages;

    public interface IBluetoothDevice : IBlockableDevice
    {
        Guid Id { get; set; }

        void Copy(BluetoothDiscoveredDevice sourceDevice);
    }

    public interface IBluetoothDeviceInfo
    {
        string Name { get; set; }

        string Address { get; set; }

        ulong AddressAsLong { get; set; }
    }
    
    public interface IScbaBluetoothDevice : IBluetoothDevice, IBlockableDevice
    {
        string Name { get; set; }

        string Address { get; set; }

        /// <summary>
        /// This address is a signed long, while IBluetoothDeviceInfo holds it as a ulong.
        /// </summary>
        long AddressAsLong { get; set; }
    }
}
