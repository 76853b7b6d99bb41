/*
 * Connects to one Bluetooth device over the serial-port service and exchanges raw bytes with it.
 * Connect opens the link and starts an asynchronous read into a shared 64-byte buffer.
 * ReadCallback copies each chunk out, starts the next read and then raises OnDataReceived; a read
 * error or a zero-byte read raises OnDisconnected instead. Disconnect swaps in a fresh client and
 * reapplies any stored PIN, so the object can connect again, while Close disposes the client.
 */
using System;
using Elronex.NetworkProtocols;
using InTheHand.Net.Sockets;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
namespace BluetoothProfileDevice
{
    public class RfcommBluetoothDevice : IBluetoothDevice
    {
        private readonly byte[] btAddress;
        /// <summary>
        /// Every read reuses this buffer, so ReadCallback copies the bytes out before it starts the
        /// next read.
        /// </summary>
        private readonly byte[] readBuffer=new byte[64];
        private BluetoothClient client;
        /// <summary>
        /// Kept so Disconnect can apply the PIN to the replacement client.
        /// </summary>
        private string pinCode;
        private readonly BluetoothAddress address;

        public RfcommBluetoothDevice(byte[] btAddress)
        {
            this.btAddress = btAddress;
            this.client = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
            this.address = new BluetoothAddress(btAddress);
        }

        public int Send(byte[] data)
        {
            this.client.GetStream().Write(data, 0, data.Length);
            return data.Length;
        }

        public event EventHandler<BinaryDataReceivedEventArgs> OnDataReceived;

        private void InvokeOnDataReceived(BinaryDataReceivedEventArgs e)
        {
            EventHandler<BinaryDataReceivedEventArgs> handler = OnDataReceived;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void Close()
        {
            this.Dispose();
        }

        public void Connect()
        {
            try
            {
                if (!this.client.Connected)
                {
                    this.client.Connect(this.address, BluetoothService.SerialPort);
                    if (this.client.Connected)
                    {
                        // The client goes in as the state, so ReadCallback ends the read on the
                        // client that began it.
                        this.client.GetStream().BeginRead(this.readBuffer, 0, this.readBuffer.Length, ReadCallback, this.client);
                    }
                    else
                    {
                        throw new ApplicationException("Could not connect to bluetooth device.");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            // Any state other than a BluetoothClient is treated as a lost link.
            if (!(ar.AsyncState is BluetoothClient))
            {
                this.InvokeOnDisconnected(null);
                return;
            }
            BluetoothClient client = (BluetoothClient)ar.AsyncState;
            int numberOfReadBytes;
            try
            {
                numberOfReadBytes = client.GetStream().EndRead(ar);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                this.InvokeOnDisconnected(null);
                return;
            }

            // For example, a 10-byte read copies bytes 0 to 9 of readBuffer into a new 10-element
            // array, while a 0-byte read gives an empty array, which means the remote end closed
            // the stream.
            byte[] data = new byte[numberOfReadBytes];
            System.Buffer.BlockCopy(this.readBuffer, 0, data, 0, numberOfReadBytes);
            
            if (data.Length == 0)
            {
                this.InvokeOnDisconnected(null);
              
                return;
            }
            
            //Read the next stream
            this.client.GetStream().BeginRead(this.readBuffer, 0, this.readBuffer.Length, ReadCallback, client);
            // The next read may already be writing into readBuffer, but data was copied out before
            // it started, and handlers get their own array.
            byte[] copy = new byte[data.Length];
            System.Buffer.BlockCopy(data, 0, copy, 0, data.Length);
            this.InvokeOnDataReceived(new BinaryDataReceivedEventArgs(copy));
        }

        public void Disconnect()
        {
            // Closing ends this client, so a new one is made for the next Connect and given the
            // stored PIN, if there is one.
            if (this.client.Connected)
            {
                this.client.Close();
                this.client = BluetoothRadio.PrimaryRadio.StackFactory.CreateBluetoothClient();
                if (this.pinCode != null)
                {
                    this.client.SetPin(this.pinCode);
                }
            }
        }

        public bool IsConnected
        {
            get { return client.Connected; }
        }

        public event EventHandler OnDisconnected;

        public void SetPinCode(string pinCode)
        {
            this.pinCode = pinCode;
            // Applied to the current client now; Disconnect applies it again to each new client.
            this.client.SetPin(pinCode);
        }

        private void InvokeOnDisconnected(EventArgs e)
        {
            EventHandler handler = OnDisconnected;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        private bool disposed = false;

        /// <summary>
        /// Dispose() passes true, which closes the client if it is connected and then disposes it;
        /// after that the disposed flag makes later calls skip the client.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.client.Connected)
                    {
                        this.client.Close();
                    }
                    this.client.Dispose();
                }
            }
            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
