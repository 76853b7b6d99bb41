/*
 * Implements request and response over an IBluetoothDevice, leaving parsing and framing to
 * subclasses. Write frames and sends one command and clears the reply signal. Incoming bytes go to
 * OnDataRecieved under syncLock, and the subclass's parser hands each complete message to Notify.
 * Read waits for that signal up to a timeout and translates the message, or else returns a
 * TimeoutObject, so it reports only a reply that arrived after the last Write.
 */
using System;
using System.Globalization;
using System.Threading;
using BluetoothProfileDevice;
using Bootloader.Translator;
using ApplicationLayer;
using Elronex.Extensions;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;

namespace Bootloader
{
    public abstract class BluetoothCommunicationStreamBase : CommunicationStreamBase, ICommunicationStream
    {
        /// <summary>
        /// Set by Notify and reset by Write and Read, this handle carries the reply-available state
        /// between the receive thread and the reading thread.
        /// </summary>
        private readonly ManualResetEvent waitHandle = new ManualResetEvent(false);
        private readonly IBluetoothDevice bluetoothDevice;
        private readonly int retries;
        private readonly int timeout;
        private readonly int wakeTimeout;
        private readonly ILogger logger;
        private object returnedObject;
        private bool useWakeTimeout;
        /// <summary>
        /// Only the most recent message is held; if two arrive before Read takes the signal, the
        /// earlier one is lost.
        /// </summary>
        private byte[] returnedMessage;
        /// <summary>
        /// The constructor always overwrites this initial value with its pinCode argument.
        /// </summary>
        private readonly string pinCode = "1234";
        private readonly object syncLock = new object();
        private bool disposed;

        protected BluetoothCommunicationStreamBase(IBluetoothDevice bluetoothDevice, ITranslator translator, int retries, int wakeTimeout, int timeout, string pinCode, ILogger logger) : base(translator)
        {
            this.bluetoothDevice = bluetoothDevice;
            this.retries = retries;
            this.timeout = timeout;
            this.logger = logger;
            this.pinCode = pinCode;
            this.wakeTimeout = wakeTimeout;

            bluetoothDevice.OnDataReceived += DataReceived;
        }

        public bool Open()
        {
            // A null device, or a connect that never succeeds within retries attempts, gives
            // false. A device that is already connected returns true without the pin being set
            // again.
            if(bluetoothDevice == null)
                return false;
            
            if (bluetoothDevice.IsConnected)
                return true;

            try
            {
                bluetoothDevice.SetPinCode(pinCode);
                // With retries of 0 or less no connection attempt is made, and Open returns the
                // current state.
                for (int i = 0; i < retries; i++)
                {
                    try
                    {
                        bluetoothDevice.Connect();
                        break;
                    }
                    catch (Exception e)
                    {
                        logger.WriteLine(LoggingLevel.Timing, 
                            "Could not connect to bluetooth device.  Try {0}\r\nError: {1}", i, e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                // Reached only if SetPinCode throws, since connect failures are caught inside the
                // loop.
                logger.WriteLine(LoggingLevel.Timing, 
                    "Could not set the pin code. Error: {0}\r\nTrace: {1}", e.Message, e.StackTrace);
            }
            
            return bluetoothDevice.IsConnected;
        }

        private void DataReceived(object sender, BinaryDataReceivedEventArgs e)
        {
            // Read takes the same lock, so a Notify raised by the parser during OnDataRecieved
            // cannot interleave with Read's check-and-reset.
            Monitor.Enter(syncLock);
            try
            {
                logger.Write(LoggingLevel.Info, "*");
                string timeStamp = DateTime.UtcNow.ToString("yyyy-dd-MM HH:mm:ss.fff",
                                  CultureInfo.InvariantCulture);

                logger.WriteLine(LoggingLevel.Debug,
                                  "{0} Received {1}",
                                  timeStamp,
                                  e.Data.ToHex());
                OnDataRecieved(e.Data);
            }
            catch (Exception exception)
            {
                // Parse errors are logged and swallowed rather than passed back to the device's
                // callback; a pending Read then times out unless a message was already notified.
                logger.WriteLine(LoggingLevel.Info, string.Empty);
                logger.WriteLine(LoggingLevel.Debug, exception.Message);
            }
            finally
            {
                Monitor.Exit(syncLock);
            }
        }

        protected abstract void OnDataRecieved(byte[] data);

        public void Write(Command command)
        {
            try
            {
                // Command id 17 switches the next Read to wakeTimeout, and any other id switches
                // it back to timeout.
                if (command.CommandId == 17)
                {
                    useWakeTimeout = true;
                    logger.WriteLine(LoggingLevel.Info,"Setting Wake Timeout");
                }
                else
                {
                    useWakeTimeout = false;
                }

                byte[] outputBuffer = FrameCommand(command);
                
                logger.Write(LoggingLevel.Info, ".");
                string timeStamp = DateTime.UtcNow.ToString("yyyy-dd-MM HH:mm:ss.fff",
                                  CultureInfo.InvariantCulture);

                logger.WriteLine(LoggingLevel.Debug,
                                  "{0} Writing {1}",
                                  timeStamp,
                                   outputBuffer.ToHex());
                // A late reply to an earlier command must not answer this one.
                waitHandle.Reset();
                bluetoothDevice.Send(outputBuffer);
            }
            catch (Exception e)
            {
                logger.WriteLine(LoggingLevel.Info, string.Empty);
                logger.WriteLine(LoggingLevel.Info, e.Message);
                // Any framing or send failure is rethrown as ApplicationException, with the
                // original as the inner exception.
                throw new ApplicationException("Cannot write to serial port.", e);
            }
        }

        protected abstract byte[] FrameCommand(Command command);

        /// <summary>
        /// If no Notify arrives within the timeout, this returns a TimeoutObject.
        /// </summary>
        public object Read()
        {
            int timeOutValue = timeout;
            if (useWakeTimeout)
            {
                timeOutValue = wakeTimeout;
            }

            object resultObject = new TimeoutObject();
            // The result of this first wait is ignored, and the signal is read again under the
            // lock below.
            waitHandle.WaitOne(timeOutValue);
            bool signalled;
            byte[] message;
            // Notify runs under syncLock (from DataReceived), so the signal and the message are
            // taken together and a reply that came just after the wait is not reset away.
            lock (syncLock)
            {
                signalled = waitHandle.WaitOne(0);
                message = returnedMessage;
                waitHandle.Reset();
            }
            if (signalled)
            {
                // Translation happens outside the lock, so the receive thread is not held while
                // the message is decoded.
                returnedObject = Translate(message);
                resultObject = returnedObject;
                returnedObject = new object();
            }
            return resultObject;
        }

        public void Notify(byte[] message)
        {
            // The message is stored before the signal is set, so a Read that sees the signal also
            // sees this message.
            returnedMessage = message;
            waitHandle.Set();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Disposing the stream also closes the device.
                    waitHandle.Dispose();
                    bluetoothDevice.Close();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
