// Stand-in for 32feet.NET (InTheHand.Net.Sockets): RFCOMM client and device records. This machine has no Bluetooth
// radio: inquiry returns no device, and connecting fails as it does when the device is out of range.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using InTheHand.Net.Bluetooth;

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address)
        {
            DeviceAddress = address;
            DeviceName = address.ToString();
        }

        public BluetoothAddress DeviceAddress { get; private set; }
        public string DeviceName { get; set; }

        /// <summary>SDP lookup: with no radio the device cannot be reached.</summary>
        public ServiceRecord[] GetServiceRecords(Guid service)
        {
            throw new SocketException((int)SocketError.HostUnreachable);
        }
    }

    public class BluetoothClient : IDisposable
    {
        private bool _disposed;

        public bool Connected { get; private set; }

        /// <summary>
        /// The PIN is dropped in this stub, whereas the library keeps it for authenticating the
        /// next connection.
        /// </summary>
        public void SetPin(string pin)
        {
        }

        public void Connect(BluetoothEndPoint remoteEP)
        {
            Connect(remoteEP.Address, remoteEP.Service);
        }

        public void Connect(BluetoothAddress address, Guid service)
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().Name);
            throw new SocketException((int)SocketError.HostUnreachable);
        }

        public Stream GetStream()
        {
            // Connected is never set true in this stub, so this always throws; the library returns
            // the open connection's network stream.
            if (!Connected)
                throw new InvalidOperationException("The client is not connected.");
            return Stream.Null;
        }

        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            return DiscoverDevices(255, true, true, true);
        }

        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown)
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().Name);
            return new BluetoothDeviceInfo[0];
        }

        /// <summary>
        /// In this stub, discoverableOnly is ignored and the call behaves like the four-argument
        /// overload; the library uses it to limit the inquiry to discoverable devices.
        /// </summary>
        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown, bool discoverableOnly)
        {
            return DiscoverDevices(maxDevices, authenticated, remembered, unknown);
        }

        public BluetoothDeviceInfo[] DiscoverDevicesInRange()
        {
            return DiscoverDevices(255, false, false, true);
        }

        public IAsyncResult BeginDiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown,
            bool discoverableOnly, AsyncCallback callback, object state)
        {
            Func<BluetoothDeviceInfo[]> inquiry = () => DiscoverDevices(maxDevices, authenticated, remembered, unknown);
            return inquiry.BeginInvoke(callback, state);
        }

        public BluetoothDeviceInfo[] EndDiscoverDevices(IAsyncResult asyncResult)
        {
            var call = (System.Runtime.Remoting.Messaging.AsyncResult)asyncResult;
            return ((Func<BluetoothDeviceInfo[]>)call.AsyncDelegate).EndInvoke(asyncResult);
        }

        public void Close()
        {
            Connected = false;
        }

        public void Dispose()
        {
            Close();
            _disposed = true;
        }
    }
}
