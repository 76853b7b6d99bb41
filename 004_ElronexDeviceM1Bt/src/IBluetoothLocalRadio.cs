/*
 * Abstracts the local Bluetooth adapter: whether one exists, and scanning for nearby devices.
 */
using System.Collections.Generic;
using IO.Bluetooth;

namespace Elronex.Device.M1.Bt
{
    public interface IBluetoothLocalRadio
    {
        bool Exists();
        IEnumerable<IBluetoothDeviceInfo> ScanForDevices();
    }
}
