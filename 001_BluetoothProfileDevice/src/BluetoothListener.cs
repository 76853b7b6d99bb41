/*
 * Starts an asynchronous Bluetooth device discovery on the primary radio and, when it finishes,
 * raises OnConnected once for each device found. Scan begins the search and EndDiscover runs as
 * its callback.
 */
using System;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace BluetoothProfileDevice
{
    public class BluetoothListener : IListener
    {
        private readonly BluetoothClient bluetoothClient;
        
        public BluetoothListener()
        {
            this.bluetoothClient = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
        }

        public event EventHandler<DeviceFoundEventArgs> OnConnected;

        private void InvokeOnConnected(DeviceFoundEventArgs e)
        {
            EventHandler<DeviceFoundEventArgs> handler = OnConnected;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void Scan()
        {
            this.bluetoothClient.BeginDiscoverDevices(16, false, false, false, true, EndDiscover, null);
        }

        private void EndDiscover(IAsyncResult ar)
        {
            BluetoothDeviceInfo[] devices = this.bluetoothClient.EndDiscoverDevices(ar);
            int totalDevices = devices.Length;
            foreach (BluetoothDeviceInfo device in devices)
            {
                // The index counts down, so three devices carry 2, 1 and 0, in that order.
                totalDevices--;
                this.InvokeOnConnected(new DeviceFoundEventArgs(totalDevices, device));
            }
        }
    }
}
