/*
 * Wraps an RFCOMM link to one device given by raw address bytes. Connect reads the device's SDP
 * records for the channel of the named service and connects while an authentication handler
 * answers pairing requests for that address. It then starts an asynchronous read loop in which
 * each completed read raises OnDataReceived with a fresh array and re-arms itself. A zero-length
 * read or any error instead raises OnDisconnected and ends the loop. Close and Dispose tear down
 * the client and remove the pairing, and a later Connect rebuilds the client.
 */
using System;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace IO.Bluetooth
{
    public class BinaryDataReceivedEventArgs : EventArgs
    {
        public byte[] Data { get; private set; }
        public BinaryDataReceivedEventArgs(byte[] data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// The idea here is to wrap a Bluetooth rfComm device to expose two simple methods - Write(Byte[] data) and Close()
    /// </summary>
    public class RfcommBluetoothDevice : IBluetoothDevice
    {
        /// <summary>
        /// Kept so Connect can rebuild the address and client after Dispose.
        /// </summary>
        private readonly byte[] _btAddress;
        private readonly string _serviceName;
        
        private BluetoothClient _client;
        private BluetoothAddress _address;

        /// <summary>
        /// Shared by every BeginRead, so one event carries at most 1024 bytes; ReadCallback copies
        /// the bytes out before it re-arms the read.
        /// </summary>
        private readonly byte[] _readBuffer = new byte[1024];

        /// <summary>
        /// Makes read callbacks run one at a time.
        /// </summary>
        private readonly object _syncLock = new object();

        /// <summary>
        /// Used only when the pairing request uses the legacy PIN method.
        /// </summary>
        private readonly string _pinCode;
        public RfcommBluetoothDevice(byte[] btAddress, string serviceName, string pincode)
        {
            _btAddress = btAddress;
            _serviceName = serviceName;
            _pinCode = pincode;
            _client = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
            _address = new BluetoothAddress(btAddress);
        }

        public int Write(byte[] data)
        {
            // Blocking write of the whole array; the returned count is simply the array length.
            _client.GetStream().Write(data, 0, data.Length);
            return data.Length;
        }

        public event EventHandler<BinaryDataReceivedEventArgs> OnDataReceived;
        private void InvokeOnDataReceived(BinaryDataReceivedEventArgs e)
        {
            EventHandler<BinaryDataReceivedEventArgs> handler = OnDataReceived;
            if (handler != null)
                handler(this, e);
        }

        public void Close()
        {
            Dispose();
        }
        private void AuthCallback(object sender, BluetoothWin32AuthenticationEventArgs args)
        {
            // Requests for any other device are left untouched.
            if (args.Device == null || !_address.Equals(args.Device.DeviceAddress))
            {
                return;
            }

            if (args.AuthenticationMethod == BluetoothAuthenticationMethod.Legacy)
            {
                args.Pin = _pinCode;
            }
            // A numeric comparison or passkey request is answered by echoing back the number it
            // offers.
            if (args.NumberOrPasskey != null)
            {
                args.ResponseNumberOrPasskey = args.NumberOrPasskey;
            }

            // Accepts every request that reaches this line for the target address.
            args.Confirm = true;
        }

        /// <summary>
        /// Recreates the client after Dispose; a connected client makes this a no-op.
        /// </summary>
        public void Connect()
        {
            if (_disposed)
            {
                _address = new BluetoothAddress(_btAddress);
                _client = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
                _disposed = false;
            }
            // A client that is already connected makes the rest a no-op.
            if (_client.Connected == false)
            {
                var device = new InTheHand.Net.Sockets.BluetoothDeviceInfo(new BluetoothAddress(_btAddress));
                var records = device.GetServiceRecords(BluetoothService.RFCommProtocol);
                var rfcommNum = 0;
                // The first record whose name equals _serviceName supplies the channel; if none
                // matches, rfcommNum stays 0 and is passed as the port.
                foreach (var record in records)
                {
                    var name = record.GetPrimaryMultiLanguageStringAttributeById(0);
                    var port = ServiceRecordHelper.GetRfcommChannelNumber(record);
                    if (name.Equals(_serviceName))
                    {
                        rfcommNum = port;
                        break;
                    }
                }

                // The using block disposes the handler afterwards, so AuthCallback answers pairing
                // requests only while this connect runs.
                using (new BluetoothWin32Authentication(AuthCallback))
                {
                    _client.Connect(new BluetoothEndPoint(_address, BluetoothService.Empty, rfcommNum));
                }

                if (_client.Connected)
                {
                    // The client is passed as async state so that ReadCallback ends the read on
                    // the same client that began it.
                    _client.GetStream().BeginRead(_readBuffer, 0, _readBuffer.Length, ReadCallback, _client);
                }
                else
                {
                    throw new System.ApplicationException("Could not connect to bluetooth device.");
                }
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            System.Threading.Monitor.Enter(_syncLock); // lock
            try
            {
                var client = (BluetoothClient) ar.AsyncState;
                var read = client.GetStream().EndRead(ar);
                // With 10 bytes read, readBytes and then data each hold 10 bytes, so handlers get
                // their own array, independent of _readBuffer.
                var readBytes = new byte[read];
                System.Buffer.BlockCopy(_readBuffer, 0, readBytes, 0, read);
                // A zero-length read goes to the catch below, so it is reported like an error.
                if (readBytes.Length == 0)
                    throw new System.IO.IOException("Stream is closing.");

                var data = new byte[readBytes.Length];
                System.Buffer.BlockCopy(readBytes, 0, data, 0, readBytes.Length);
                InvokeOnDataReceived(new BinaryDataReceivedEventArgs(data));

                // The loop continues only after the handlers return; a handler that throws ends
                // the loop in the catch below.
                _client.GetStream().BeginRead(_readBuffer, 0, _readBuffer.Length, ReadCallback, client);
            }
            catch
            {
                // Raised with null event arguments, and no further read is started.
                InvokeOnDisconnected(null);
            }
            finally
            {
                System.Threading.Monitor.Exit(_syncLock);
            }
        }

        /// <summary>
        /// Closes the current client and replaces it with a fresh one so a later Connect starts
        /// unconnected; unlike Dispose, this keeps the pairing and leaves _disposed false.
        /// </summary>
        public void Disconnect()
        {
            if (_client.Connected)
            {
                _client.Close();
                _client = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
            }
        }

        public bool IsConnected
        {
            get
            {
                // Reflects whichever client is current, which is a fresh, unconnected one after
                // Disconnect.
                return _client.Connected;
            }
        }

        public event EventHandler OnDisconnected;
        private void InvokeOnDisconnected(EventArgs e)
        {
            EventHandler handler = OnDisconnected;
            if (handler != null) handler(this, e);
        }

        #region Disposable
        private bool _disposed;
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Closes a live connection before disposing, then removes the device from the
                    // system's paired devices.
                    if (_client.Connected)
                    {
                        _client.Close();
                    }
                    _client.Dispose();
                    BluetoothSecurity.RemoveDevice(new BluetoothAddress(_btAddress));
                }
            }
            // Set even when disposing is false; Connect checks this flag to decide whether to
            // rebuild the client.
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
