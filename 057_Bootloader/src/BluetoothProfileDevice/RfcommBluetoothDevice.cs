/*
 * Wraps one RFCOMM connection to a single Bluetooth address behind IBluetoothDevice. Connect opens
 * the link with a pairing callback active and then keeps one asynchronous read pending. Each
 * completed read is copied out and raised as OnDataReceived, while a failed or empty read raises
 * OnDisconnected and ends the loop. Send writes synchronously on the same stream. Disconnect and
 * Dispose both release the client, and Connect builds a fresh one after Dispose.
 */
using System;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Bluetooth.AttributeIds;
using Elronex.NetworkProtocols;
using Elronex.Logging;
using InTheHand.Net.Sockets;
using InTheHand.Net;

namespace BluetoothProfileDevice
{
    public class RfcommBluetoothDevice : IBluetoothDevice
    {
        private readonly byte[] btAddress;
        private readonly ILogger logger;
        /// <summary>
        /// Each read completes with at most 64 bytes, so a longer message arrives across several
        /// OnDataReceived events.
        /// </summary>
        private readonly byte[] readBuffer = new byte[64];
        private BluetoothClient client;
        private BluetoothAddress address;
        private string pinCode;
        private bool disposed;

        public RfcommBluetoothDevice(byte[] btAddress, ILogger logger)
        {
            this.btAddress = btAddress;
            this.logger = logger;
            client = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
            address = new BluetoothAddress(btAddress);
        }

        public int Send(byte[] data)
        {
            client.GetStream().Write(data, 0, data.Length);
            return data.Length;
        }

        public event EventHandler<BinaryDataReceivedEventArgs> OnDataReceived;

        private void InvokeOnDataReceived(BinaryDataReceivedEventArgs e)
        {
            var handler = OnDataReceived;
            if (handler != null) handler(this, e);
        }

        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Answers pairing requests raised while Connect runs. Legacy pairing gets the code from
        /// SetPinCode, so that must be called first. A numeric passkey is echoed back unchanged,
        /// and every request is confirmed.
        /// </summary>
        private void AuthCallback(object sender, BluetoothWin32AuthenticationEventArgs args)
        {
            if (args.AuthenticationMethod == BluetoothAuthenticationMethod.Legacy)
            {
                args.Pin = pinCode;
            }
            if (args.NumberOrPasskey.HasValue)
                args.ResponseNumberOrPasskey = args.NumberOrPasskey;

            args.Confirm = true;
        }

        public void Connect()
        {
            if (disposed)
            {
                // Initialize for reopening
                address = new BluetoothAddress(btAddress);
                client = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
                disposed = false;
            }

            if (!client.Connected)
            {
                logger.WriteLine(LoggingLevel.Debug, "Starting connection");
                // The authentication handler is registered only for the duration of the connect
                // call and is removed when the using block ends.
                using (new BluetoothWin32Authentication(AuthCallback))
                {
                    client.Connect(new BluetoothEndPoint(address, InTheHand.Net.Bluetooth.BluetoothService.Empty, 1));
                }

                if (client.Connected)
                {
                    // Passes the client as the async state; ReadCallback checks it and issues the
                    // next read itself, which forms the read loop.
                    client.GetStream().BeginRead(readBuffer, 0, readBuffer.Length, ReadCallback, client);
                }
                else
                {
                    throw new ApplicationException("Could not connect to bluetooth device.");
                }
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            // Every stop path in this callback raises OnDisconnected with null event args.
            if (!(ar.AsyncState is BluetoothClient))
            {
                logger.WriteLine(LoggingLevel.Debug, "Invalid handle state {0}", ar.AsyncState.GetType());
                InvokeOnDisconnected(null);
                return;
            }

            BluetoothClient read = (BluetoothClient) ar.AsyncState;
            int bytesRead;
            try
            {
                // Any failure ending the read is logged and reported as a disconnect, and no
                // further read is started.
                bytesRead = read.GetStream().EndRead(ar);
            }
            catch (Exception e)
            {
                logger.WriteLine(LoggingLevel.Debug, "Read callback" + e.Message);
                InvokeOnDisconnected(null);
                return;
            }

            var readBytes = new byte[bytesRead];
            Buffer.BlockCopy(readBuffer, 0, readBytes, 0, bytesRead);

            // A zero-length read means the stream has ended, so the loop stops without issuing
            // another read.
            if (readBytes.Length == 0)
            {
                logger.WriteLine(LoggingLevel.Debug, "Zero byte callback....");
                InvokeOnDisconnected(null);
                return;
            }
            // The next read starts before the handler runs so that no incoming bytes are missed.
            // From here on readBuffer may be overwritten, which is why readBytes was copied out first.
            client.GetStream().BeginRead(readBuffer, 0, readBuffer.Length, ReadCallback, read);

            // We have to copy the bytes to the buffer before the device attempts to clear it on the
            // next asynchronous read
            var data = new byte[readBytes.Length];
            Buffer.BlockCopy(readBytes, 0, data, 0, readBytes.Length);

            InvokeOnDataReceived(new BinaryDataReceivedEventArgs(data));
        }

        public void Disconnect()
        {
            // Replacing the closed client keeps IsConnected and a later Connect working, since
            // Connect rebuilds the client only after Dispose.
            if (client.Connected)
            {
                client.Close();
                client = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
            }
        }

        public bool IsConnected
        {
            get
            {
                return client.Connected;
            }
        }

        public event EventHandler OnDisconnected;

        /// <summary>
        /// The code is used only by AuthCallback for legacy pairing, so it must be set before
        /// Connect.
        /// </summary>
        public void SetPinCode(string code)
        {
            pinCode = code;
        }

        private void InvokeOnDisconnected(EventArgs e)
        {
            var handler = OnDisconnected;
            if (handler != null) handler(this, e);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Closes an open connection before disposing the client. Repeat calls skip the
            // cleanup, and disposed is set either way.
            if (!disposed)
            {
                if (disposing)
                {
                    if (client.Connected)
                        client.Close();

                    client.Dispose();
                }
            }
            // After Dispose, Connect makes a new client.
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
