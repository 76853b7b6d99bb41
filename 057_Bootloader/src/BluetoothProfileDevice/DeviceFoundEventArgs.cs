/*
 * Event data that pairs a discovered Bluetooth device's info with the index under which it was
 * found.
 */
using System;
using InTheHand.Net.Sockets;

namespace BluetoothProfileDevice
{
    public class DeviceFoundEventArgs : EventArgs
    {
        public int BluetoothDeviceIndex { get; set; }
        public BluetoothDeviceInfo BluetoothDeviceInfo { get; set; }

        public DeviceFoundEventArgs(int bluetoothDeviceIndex, BluetoothDeviceInfo bluetoothDeviceInfo)
        {
            BluetoothDeviceIndex = bluetoothDeviceIndex;
            BluetoothDeviceInfo = bluetoothDeviceInfo;
        }
    }
}
