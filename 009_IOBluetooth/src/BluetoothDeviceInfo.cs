/*
 * Copies a library device record's name and address, as text and as a 64-bit number, into a
 * read-only IBluetoothDeviceInfo.
 */
namespace IO.Bluetooth
{
    internal class BluetoothDeviceInfo : IBluetoothDeviceInfo
    {
        public string Name { get; }
        public string Address { get; }
        public long AddressAsLong { get; }

        public BluetoothDeviceInfo(InTheHand.Net.Sockets.BluetoothDeviceInfo info)
        {
            Name = info.DeviceName;
            Address = info.DeviceAddress.ToString();
            AddressAsLong = info.DeviceAddress.ToInt64();
        }
    }
}
