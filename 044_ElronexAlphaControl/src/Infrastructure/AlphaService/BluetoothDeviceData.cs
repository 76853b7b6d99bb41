/*
 * Converts a Bluetooth device's name, address and numeric address between the shared
 * IBluetoothDeviceInfo form, the G1 and M1 message types, and the domain model, always by building
 * a fresh object with the three values copied across.
 */
using Elronex.Device.G1.Bt.Messages;
using Elronex.Device.M1.Bt.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
public class BluetoothDeviceData : IBluetoothDeviceInfo
{
    public string Name { get; set; }
    public string Address { get; set; }
    public ulong AddressAsLong { get; set; }
}

public static class BluetoothDeviceInfoExtensions
{
    /// <summary>
    /// These are extension methods, so calling one on a null reference enters the method and then
    /// throws NullReferenceException when the first property is read.
    /// </summary>
    public static G1BluetoothDevice AsG1BtDevice(this IBluetoothDeviceInfo btDeviceData)
    {
        return new G1BluetoothDevice
        {
            name = btDeviceData.Name,
            address = btDeviceData.Address,
            addressAsLong = btDeviceData.AddressAsLong
        };
    }

    public static M1BluetoothDevice AsM1BtDevice(this IBluetoothDeviceInfo btDeviceData)
    {
        return new M1BluetoothDevice()
        {
            name = btDeviceData.Name,
            address = btDeviceData.Address,
            addressAsLong = btDeviceData.AddressAsLong
        };
    }

    public static IBluetoothDeviceInfo AsBtDeviceData(this G1BluetoothDevice g1BtDevice)
    {
        return new BluetoothDeviceData
        {
            Name = g1BtDevice.name,
            Address = g1BtDevice.address,
            AddressAsLong = g1BtDevice.addressAsLong
        };
    }

    public static IBluetoothDeviceInfo AsBtDeviceData(this M1BluetoothDevice m1BtDevice)
    {
        return new BluetoothDeviceData()
        {
            Name = m1BtDevice.name,
            Address = m1BtDevice.address,
            AddressAsLong = m1BtDevice.addressAsLong
        };
    }

    /// <summary>
    /// The model's AddressAsLong needs an explicit cast to fit the ulong property used here.
    /// </summary>
    public static IBluetoothDeviceInfo AsBtDeviceData(this Domain.Models.IBluetoothDeviceModel btDeviceModel)
    {
        return new BluetoothDeviceData()
        {
            Name = btDeviceModel.Name,
            Address = btDeviceModel.Address,
            AddressAsLong = (ulong)btDeviceModel.AddressAsLong
        };
    }
}
}
