using System;
using System.Threading;
using BluetoothProfileDevice;
using Elronex.Extensions;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;
using NetworkFrames;
using global::Bootloader.Translator;

namespace Bootloader
{
    public class BluetoothCommunicationStream : ICommunicationStream, IDisposable, IMessageObserver
    {
        private readonly IBluetoothDevice bluetoothDevice;
        private readonly INetworkProtocol networkProtocol;
        private readonly ITranslator translator;
        private readonly IIspFramer framer;
        private readonly int timeout;
        private readonly ILogger logger;
        private readonly object syncLock = new object();
        /// <summary>
        /// This default is always overwritten by the constructor argument.
        /// </summary>
        private readonly string pinCode = "1234";
        private readonly ManualResetEvent waitHandle;

        private object returnedObject;
        private bool disposed = false;

        public BluetoothCommunicationStream(IBluetoothDevice bluetoothDevice, INetworkProtocol networkProtocol, ITranslator translator,
            IIspFramer framer, int timeout, string pinCode, ILogger logger)
        {
            waitHandle = new ManualResetEvent(false);
            this.bluetoothDevice = bluetoothDevice;
            this.networkProtocol = networkProtocol;
            this.translator = translator;
            this.framer = framer;
            this.timeout = timeout;
            this.logger = logger;
            this.pinCode = pinCode;

            // Attach to Bluetooth device to get receive data when available
            bluetoothDevice.OnDataReceived += new EventHandler<BinaryDataReceivedEventArgs>(DataReceived);
            networkProtocol.SetObserver(this);
        }

        /// <summary>
        /// Sets the PIN before connecting; a device that is already connected is used as it is.
        /// </summary>
        public bool Open()
        {
            if (bluetoothDevice == null) return false;
            else if (bluetoothDevice.IsConnected) return true;
            else
            {
                // The PIN must be set before Connect for pairing to use it.
                bluetoothDevice.SetPinCode(pinCode);
                bluetoothDevice.Connect();
                return bluetoothDevice.IsConnected;
            }
        }

        private void DataReceived(object sender, BinaryDataReceivedEventArgs e)
        {
            Monitor.Enter(syncLock);
            try
            {
                logger.Write(LoggingLevel.Debug, "*");
                logger.WriteLine(LoggingLevel.Trace, "Received {0}", e.Data.ToHex());

                foreach (byte b in e.Data)
                {
                    networkProtocol.Parse(b);
                }
            }
            catch (Exception exc)
            {
                logger.WriteLine(LoggingLevel.Debug, "");
                logger.WriteLine(LoggingLevel.Trace, exc.Message);
            }
            finally
            {
                Monitor.Exit(syncLock);
            }
        }

        #region ICommunicationStream Members
        /// <summary>
        /// This routine writes the specified Command to the communication stream.
        /// </summary>
        /// <param name="command">Command to write</param>
        public void Write(Command command)
        {
            try
            {
                byte[] data = framer.Frame(command.CommandData, command.CommandId, command.Acknowledgement);

                logger.Write(LoggingLevel.Debug, ".");
                logger.WriteLine(LoggingLevel.Trace, "Writing {0}", data.ToHex());

                bluetoothDevice.Send(data);
            }
            catch (Exception e)
            {
                logger.WriteLine(LoggingLevel.Debug, "");
                logger.WriteLine(LoggingLevel.Debug, e.Message);
                // The message names a serial port even on Bluetooth; callers should match on the
                // inner exception, not the text.
                throw new ApplicationException("Cannot write to serial port.", e);
            }
        }

        /// <summary>
        /// Reads from the communication stream. 
        /// The communication stream does all deserialization and does not provide
        /// access to the raw byte array.
        /// </summary>
        /// <returns>The deserialized data, as an object</returns>
        /// <remarks>
        /// This routine does 'wait' for the data to be read.
        /// </remarks>
        public object Read()
        {
            // Starts as a TimeoutObject so a failed wait reports a timeout and never null.
            object retVal = new TimeoutObject();

            //Wait for WaitHandle to be signalled (data received)
            if (waitHandle.WaitOne(timeout))
            {
                lock (waitHandle)
                {
                    retVal = returnedObject;
                    returnedObject = new object();

                    //Reset WaitHandle to non-signalled state
                    waitHandle.Reset();
                }
            }

            return retVal;
        }
        #endregion

        #region INetworkProtocolObserver Members
        /// <summary>
        /// Notified with the complete logical message is ready.
        /// </summary>
        /// <param name="message">The reply message</param>
        public void Notify(byte[] message)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(Translate), message);
        }

        /// <summary>
        /// Helper to queue.
        /// </summary>
        /// <param name="state">Object containing data to translate</param>
        private void Translate(object state)
        {
            object result;
            try
            {
                // A translation failure is turned into a TimeoutObject, so a garbled reply is
                // counted as a retry.
                result = translator.Translate(state as byte[]);
            }
            catch
            {
                result = new TimeoutObject();
            }
            // Always set, so Read returns either a reply or a timeout marker without waiting out
            // the full time.
            lock (waitHandle)
            {
                returnedObject = result;
                waitHandle.Set();
            }
        }
        #endregion

        #region IDisposable support
        /// <summary>
        /// Closes the Bluetooth device
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    waitHandle.Dispose();
                    // This stream owns the Bluetooth device and closes it on dispose.
                    bluetoothDevice.Close();
                }
            }
            this.disposed = true;
        }

        /// <summary>
        /// Calls Dipose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
