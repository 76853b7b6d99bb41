/*
 * Sends framed commands over a serial port and decodes replies along the same path as the I2C
 * stream: received bytes feed the network protocol, Notify queues translation on the thread pool,
 * and Translate stores the result and signals the handle that Read waits on. Write resets the
 * handle before sending, so a signal left by an earlier reply cannot satisfy the Read for this
 * command.
 */
namespace Bootloader
{
    using System;
    using System.IO.Ports;
    using System.Threading;
    using Elronex.Extensions;
    using Elronex.Logging;
    using Elronex.MessageHandling;
    using Elronex.NetworkProtocols;
    using NetworkFrames;
    using Timer = System.Timers.Timer;
    using Translator;

    public class SerialPortCommunicationStream : ICommunicationStream, IMessageObserver
    {
        private readonly SerialPort serialPort;
        private readonly INetworkProtocol networkProtocol;
        private readonly ITranslator translator;
        private readonly IIspFramer framer;
        private readonly int timeout;
        private readonly ILogger logger;
        private object returnedObject;
        /// <summary>
        /// Signalled by Translate when a reply is decoded, and reset by both Write and Read.
        /// </summary>
        private readonly ManualResetEvent waitHandle = new ManualResetEvent(false);
        private readonly object syncLock = new object();

        public SerialPortCommunicationStream(SerialPort serialPort, INetworkProtocol networkProtocol, ITranslator translator, IIspFramer framer, int timeout, ILogger logger)
        {
            this.serialPort = serialPort;
            this.networkProtocol = networkProtocol;
            this.translator = translator;
            this.framer = framer;
            this.timeout = timeout;
            this.logger = logger;
            // A threshold of 1 raises DataReceived as soon as any byte is buffered, so parsing
            // starts without waiting for more input.
            this.serialPort.ReceivedBytesThreshold = 1;
            this.serialPort.DataReceived += this.DataReceived;
            networkProtocol.SetObserver(this);
        }

        /// <summary>
        /// SerialPort raises DataReceived on a secondary thread, so the lock keeps one
        /// read-and-parse pass at a time and bytes reach the parser in arrival order.
        /// </summary>
        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (this.syncLock)
            {
                try
                {
                    // BytesToRead may be 0 if an earlier pass already drained the bytes this event
                    // announced; then nothing is read.
                    int bytesRead = this.serialPort.BytesToRead;
                    this.logger.WriteLine(LoggingLevel.Verbose, "Read {0} bytes", bytesRead);
                    if (bytesRead > 0)
                    {
                        byte[] buffer = new byte[bytesRead];
                        this.serialPort.Read(buffer, 0, bytesRead);

                        this.logger.WriteLine(LoggingLevel.Verbose, buffer.ToHex());

                        foreach (byte b in buffer)
                        {
                            this.networkProtocol.Parse(b);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged at Quiet level and swallowed, so one failed read does not
                    // stop handling of later events.
                    this.logger.WriteLine(LoggingLevel.Quiet, ex.Message);
                }
            }
        }

        public new void Write(Command command)
        {
            try
            {
                byte[] message = this.framer.Frame(command.CommandData, command.CommandId, command.Acknowledgement);
                this.logger.WriteLine(LoggingLevel.Low, ".");
                this.logger.WriteLine(LoggingLevel.Verbose, "Writing {0}", message.ToHex());
                this.waitHandle.Reset();
                this.serialPort.Write(message, 0, message.Length);            
            }
            catch (Exception ex)
            {
                this.logger.WriteLine(LoggingLevel.Low, string.Empty);
                // Any send failure is rethrown as one exception type, with the original kept as
                // its inner exception.
                throw new ApplicationException("Cannot write to serial port.", ex);
            }
        }

        /// <summary>
        /// A timeout yields a TimeoutObject rather than null, so callers can tell a missing reply
        /// from a decoded one.
        /// </summary>
        public new object Read()
        {
            object retVal;
            // WaitOne takes the timeout in milliseconds; with 500, Read returns a TimeoutObject
            // after about half a second without a Set.
            if (this.waitHandle.WaitOne(this.timeout))
            {
                retVal = this.returnedObject;
                this.returnedObject = new object();
            }
            else
            {
                retVal = new TimeoutObject();
            }
            this.waitHandle.Reset();
            return retVal;
        }

        /// <summary>
        /// Returns false for a missing port and true if it is already open; exceptions from Open
        /// are not caught here, unlike the I2C stream.
        /// </summary>
        public bool Open()
        {
            if (this.serialPort == null)
                return false;
            if (this.serialPort.IsOpen)
                return true;
            this.serialPort.Open();
            return this.serialPort.IsOpen;
        }

        public void Notify(byte[] message)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(Translate, message);
        }

        private void Translate(object state)
        {
            // state is the byte array passed on by Notify; the translator picks the reply type
            // from its command byte.
            this.returnedObject = this.translator.Translate(state as byte[]);
            this.waitHandle.Set();
            return;
        }

        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Only the wait handle is released here; the serial port and its event
                    // subscription are left untouched.
                    this.waitHandle.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }

    /// <summary>
    /// Empty marker that Read returns on timeout; callers recognise it by its type.
    /// </summary>
    internal class TimeoutObject
    {
    }
}
