/*
 * Read-only name and address, as text and as a number.
 */
namespace IO.Bluetooth
{
    public interface IBluetoothDeviceInfo
    {
        string Name { get; }
        string Address { get; }
        long AddressAsLong { get; }
    }
}
