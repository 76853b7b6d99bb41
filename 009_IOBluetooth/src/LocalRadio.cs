/*
 * Static helpers that check for a supported radio and run a blocking inquiry, wrapping each result
 * as IBluetoothDeviceInfo.
 */
using System.Collections.Generic;
using System.Linq;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace IO.Bluetooth
{
    public class LocalRadio
    {
        public static bool Exists()
        {
            return BluetoothRadio.IsSupported;
        }

        public static IEnumerable<IBluetoothDeviceInfo> ScanForDevices()
        {
            using (var client = new BluetoothClient())
                return client.DiscoverDevices().Select(d => new BluetoothDeviceInfo(d));
        }
    }
}
