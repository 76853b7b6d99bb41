/*
 * Exposes one event, raised for each Bluetooth device found.
 */
using System;

namespace BluetoothProfileDevice
{
    public interface IListener
    {
        event EventHandler<DeviceFoundEventArgs> OnConnected;
    }
}
