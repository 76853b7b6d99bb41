/*
 * Starts an asynchronous Bluetooth device discovery and, when it completes, raises OnConnected
 * once for each device found, in the order the discovery result lists them.
 */
using System;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace BluetoothProfileDevice
{
    public class BluetoothListener : IListener
    {
        public event EventHandler<DeviceFoundEventArgs> OnConnected;

        /// <summary>
        /// The client comes from the primary radio's stack factory, so construction needs a radio
        /// to be present.
        /// </summary>
        public BluetoothListener()
        {
            bluetoothClient = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
        }
        public void Scan()
        {
             bluetoothClient.BeginDiscoverDevices(16, false, false, false,true, EndDiscover, null);
        }

        void EndDiscover(IAsyncResult ar)
        {
            int i;
            var foundDevices = bluetoothClient.EndDiscoverDevices(ar);
            // The index counts down, so three devices give events carrying 2, 1 and 0, and a
            // handler can tell the last device by index 0.
            i = foundDevices.Length;
            foreach (var foundDevice in foundDevices)
            {
                i--;
                InvokeOnConnected(new DeviceFoundEventArgs(i, foundDevice));
            }  
        }

        private void InvokeOnConnected(DeviceFoundEventArgs e)
        {
            var h = OnConnected;
            if (h != null)
            {
                h(this, e);
            }  
        }
        private readonly BluetoothClient bluetoothClient;
    }

}
