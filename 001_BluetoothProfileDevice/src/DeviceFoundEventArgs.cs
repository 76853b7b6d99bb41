/*
 * Carries one discovered device and its index to OnConnected handlers; both values have public
 * setters.
 */
using System;
using InTheHand.Net.Sockets;

namespace BluetoothProfileDevice
{
    public class DeviceFoundEventArgs:EventArgs
    {
        /// <summary>
        /// As filled by BluetoothListener, this counts the devices still to follow, so 0 marks the
        /// last.
        /// </summary>
        private int bluetoothDeviceIndex;
        private BluetoothDeviceInfo bluetoothDeviceInfo;

        public int BluetoothDeviceIndex
        {
            get { return this.bluetoothDeviceIndex; }
            set { this.bluetoothDeviceIndex = value; }
        }

        public BluetoothDeviceInfo BluetoothDeviceInfo
        {
            get { return this.bluetoothDeviceInfo; }
            set { this.bluetoothDeviceInfo = value; }
        }

        public DeviceFoundEventArgs(int bluetoothDeviceIndex, BluetoothDeviceInfo bluetoothDeviceInfo)
        {
            this.BluetoothDeviceIndex = bluetoothDeviceIndex;
            this.BluetoothDeviceInfo = bluetoothDeviceInfo;
        }
    }
}
