/*
 * Sends framed commands to an I2C adapter port and turns the bytes it receives into decoded reply
 * objects. Received bytes go one at a time to the network protocol, which calls Notify with each
 * complete message. Notify queues translation on the thread pool, and Translate stores the result
 * and signals the wait handle that Read blocks on. A caller sends with Write and then collects the
 * reply with Read; returnedObject and the wait handle are shared between the pool thread and that
 * caller.
 */
namespace Bootloader
{
    using System;
    using Exceptions;
    using I2CBus;
    using Elronex.Extensions;
    using Elronex.Logging;
    using Elronex.MessageHandling;
    using Elronex.NetworkProtocols;
    using NetworkFrames;
    using Timer = System.Timers.Timer;
    using Translator;
    using System.Threading;

    public class I2CBusCommunicationStream : ICommunicationStream, IMessageObserver
    {
        private readonly AaI2CPort aaI2CPort;
        private readonly INetworkProtocol networkProtocol;
        private readonly ITranslator translator;
        private readonly IIspFramer framer;
        /// <summary>
        /// Milliseconds that Read waits for a translated reply before giving up.
        /// </summary>
        private readonly int timeout;
        private readonly ILogger logger;
        /// <summary>
        /// Lets only one DataReceived handler run at a time, so bytes from separate events reach
        /// the parser whole and in order.
        /// </summary>
        private readonly object syncLock = new object();

        public I2CBusCommunicationStream(AaI2CPort aaI2CPort, INetworkProtocol networkProtocol, ITranslator translator, IIspFramer framer, int timeout, ILogger logger)
        {
            // Starts unsignalled, so the first Read blocks until a reply has been translated.
            this.waitHandle = new System.Threading.ManualResetEvent(false);
            this.aaI2CPort = aaI2CPort;
            this.networkProtocol = networkProtocol;
            this.translator = translator;
            this.framer = framer;
            this.timeout = timeout;
            this.logger = logger;
            this.aaI2CPort.DataReceived += this.DataReceived;
            // Registering as observer closes the receive loop: the protocol calls Notify on this
            // instance when its parser completes a message.
            networkProtocol.SetObserver(this);
        }

        /// <summary>
        /// Any exception from opening is swallowed and reported as false; a port that is already
        /// open counts as success.
        /// </summary>
        public bool Open()
        {
            try
            {
                if (!this.aaI2CPort.IsOpen)
                {
                    this.aaI2CPort.Open();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        private void DataReceived(object sender, BinaryDataReceivedEventArgs e)
        {
            lock (this.syncLock)
            {
                try
                {
                    this.logger.Write(LoggingLevel.Low, "*");
                    this.logger.WriteLine(LoggingLevel.Verbose, "Received {0}", e.Data.ToHex());
                    foreach (byte b in e.Data)
                    {
                        // An exception thrown while parsing ends this loop, so the remaining bytes
                        // of this buffer are not parsed and the error is only logged.
                        this.networkProtocol.Parse(b);
                    }
                }
                catch (Exception ex)
                {
                    this.logger.WriteLine(LoggingLevel.Low, string.Empty);
                    this.logger.WriteLine(LoggingLevel.Verbose, ex.Message);
                }
            }
        }

        /// <summary>
        /// The frame is written to the I2C port, which reads the reply in the same transfer.
        /// </summary>
        public new void Write(Command command)
        {
            try
            {
                byte[] message = this.framer.Frame(command.CommandData, command.CommandId, command.Acknowledgement);
                this.logger.WriteLine(LoggingLevel.Low, ".");
                this.logger.WriteLine(LoggingLevel.Verbose, "Writing {0}", message.ToHex());
                // The write length is the frame length cast to ushort, and the read side requests
                // AaI2CPort.BufferSize bytes.
                this.aaI2CPort.WriteRead((ushort)message.Length, message, AaI2CPort.BufferSize);
            }
            catch (Exception ex)
            {
                this.logger.WriteLine(LoggingLevel.Low, string.Empty);
                throw new ApplicationException("Cannot write to I2C Bus.", ex);
            }
        }

        private readonly ManualResetEvent waitHandle;
        private object returnedObject;

        /// <summary>
        /// Blocks for at most the timeout in milliseconds and returns a TimeoutObject if no reply
        /// is decoded in time.
        /// </summary>
        public new object Read()
        {
            object retVal = new TimeoutObject();
            if (this.waitHandle.WaitOne(this.timeout))
            {
                retVal = this.returnedObject;
                // The slot is replaced by a plain object so the consumed reply is not kept here.
                this.returnedObject = new object();
            }
            // Resetting on both paths means the next Read waits for a fresh Set from Translate.
            this.waitHandle.Reset();
            return retVal;
        }

        public void Notify(byte[] message)
        {
            // Notify runs inside DataReceived while syncLock is held, so translation is queued to
            // the thread pool rather than done on the receive path.
            System.Threading.ThreadPool.QueueUserWorkItem(Translate, message);

        }

        private void Translate(object state)
        {
            try
            {
                // If translation throws, for example on an unknown command byte, Set is skipped
                // and the pending Read returns a TimeoutObject once its timeout runs out.
                this.returnedObject = this.translator.Translate(state as byte[]);
                this.waitHandle.Set();
            }
            catch (Exception ex)
            {
                this.logger.WriteLine(LoggingLevel.Low, string.Empty);
                this.logger.WriteLine(LoggingLevel.Verbose, ex.Message);
            }
        }

        private bool disposed = false;

        /// <summary>
        /// Only the wait handle is released; the disposed flag makes later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.waitHandle.Close();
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
