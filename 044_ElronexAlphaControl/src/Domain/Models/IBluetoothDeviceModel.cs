/*
 * Declares two Bluetooth model contracts over IBlockableDevice. The module model has a settable
 * Guid, and the device model adds a name, an address string and the address as a long.
 */
namespace Elronex.AlphaControl.Domain.Models
{
    using System;

    using Elronex.AlphaControl.Infrastructure.AlphaService;
    using Elronex.ServiceBus;

    public interface IBluetoothDeviceModel : IBluetoothModuleModel, IBlockableDevice
    {
        string Name { get; }

        string Address { get; }

        long AddressAsLong { get; }
    }

    public interface IBluetoothModuleModel : IBlockableDevice
    {
        Guid Id { get; set; }
    }
}
