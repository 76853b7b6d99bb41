using System;
using System.Threading;
using Elronex.Usb.Hid.Datapipe;
using Elronex.Extensions;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using Elronex.MessageHandling;
using NetworkFrames;
using global::Bootloader.Translator;

namespace Bootloader
{ 
    /// <summary>
    /// This class is used to Communicate over the Hid Device channel.
    /// </summary>
    /// <seealso cref="ICommunicationStream"/>
    public class HidCommunicationStream : ICommunicationStream, IDisposable, IMessageObserver
    {
        private readonly DatapipeHidDevice hidDeviceInterface;
        private readonly INetworkProtocol networkProtocol;
        private readonly ITranslator translator;
        private readonly IIspFramer framer;
        private readonly int timeout;
        private readonly ILogger logger;
        private readonly object syncLock = new object();
        private readonly ManualResetEvent waitHandle;

        private object returnedObject;
        private bool disposed = false;

        /// <summary>
        /// Class constructor. Sets up the interfaces.
        /// </summary>
        /// <param name="hidDeviceInterface">Interface that Bootloading should use</param>
        /// <param name="networkProtocol">Network protocol to use</param>
        /// <param name="translator">Translator to use for any returned data</param>
        /// <param name="framer">IspFramer to use</param>
        /// <param name="timeout">The timeout between a read and a write</param>
        /// <param name="logger">The logger for writing messages to</param>
        public HidCommunicationStream(DatapipeHidDevice hidDeviceInterface, INetworkProtocol networkProtocol, ITranslator translator,
            IIspFramer framer, int timeout, ILogger logger)
        {
            // Starts unsignalled, so the first Read waits for a real reply and does not return at
            // once.
            waitHandle = new ManualResetEvent(false);
            this.hidDeviceInterface = hidDeviceInterface;
            this.networkProtocol = networkProtocol;
            this.translator = translator;
            this.framer = framer;
            this.timeout = timeout;
            this.logger = logger;

            // Attach to HID device to get receive data when available
            hidDeviceInterface.OnDataReceived += new EventHandler<BinaryDataReceivedEventArgs>(DataReceived);
            // Parsed messages come back through Notify, so the observer must be set before any
            // data arrives.
            networkProtocol.SetObserver(this);
        }

        /// <summary>
        /// Open the device. N/A for Hid Interface since it's already open.
        /// </summary>
        public bool Open()
        {
            return true;
        }

        #region ICommunicationStream Members

        /// <summary>
        /// Writes a command to the target.
        /// </summary>
        /// <param name="command">The command to write</param>
        public void Write(Command command)
        {
            try
            {
                byte[] data = framer.Frame(command.CommandData, command.CommandId, command.Acknowledgement);

                logger.WriteLine(LoggingLevel.Debug, ".");
                logger.WriteLine(LoggingLevel.Trace, "Writing {0}", data.ToHex());

                hidDeviceInterface.Write(data);
            }
            catch(Exception e)
            {
                logger.WriteLine(LoggingLevel.Debug, "");
                throw new ApplicationException("Cannot write to HID Device.", e);
            }
        }

        /// <returns>The deserialized data as an object</returns>
        public object Read()
        {
            // A timeout returns a TimeoutObject, which the checks count as a retry.
            object retVal = new TimeoutObject();

            //Wait for WaitHandle to be signalled (data received)
            if (waitHandle.WaitOne(timeout))
            {
                retVal = returnedObject;
                // Replaces the taken reply so a later read cannot return the same object twice.
                returnedObject = new object();
            }

            //Reset WaitHandle to non-signalled state
            waitHandle.Reset();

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
           // Translation runs on the thread pool so the receive handler is not held up while
           // deserializing.
           ThreadPool.QueueUserWorkItem(new WaitCallback(Translate), message);
        }

        /// <summary>
        /// Helper to queue.
        /// </summary>
        /// <param name="state">Object containing data to translate</param>
        private void Translate(object state)
        {
            // If translation throws, the error is logged, the handle is never set and Read waits out
            // the full timeout.
            try
            {
                returnedObject = translator.Translate(state as byte[]);
                waitHandle.Set();
            }
            catch(Exception exc)
            {
                logger.WriteLine(LoggingLevel.Debug, "");
                logger.WriteLine(LoggingLevel.Trace, exc.Message);
            }
        }
        #endregion

        /// <summary>
        /// Data handler.
        /// </summary>
        private void DataReceived(object sender, BinaryDataReceivedEventArgs e)
        {
            // Serializes byte parsing, since receive events can overlap and the protocol parser
            // keeps state between bytes.
            Monitor.Enter(syncLock);
            try
            {
                logger.Write(LoggingLevel.Debug, "*");
                logger.WriteLine(LoggingLevel.Trace, "Received {0}", e.Data.ToHex());

                foreach(byte b in e.Data)
                {
                    networkProtocol.Parse(b);
                }
            }
            catch(Exception exc)
            {
                logger.WriteLine(LoggingLevel.Debug, "");
                logger.WriteLine(LoggingLevel.Trace, exc.Message);
            }
            finally
            {
                Monitor.Exit(syncLock);
            }
        }

        #region IDisposable support
        /// <summary>
        /// Closes the wait handle
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if(!this.disposed)
            {
                if(disposing)
                {
                    waitHandle.Close();
                }
            }
            // Set even when not disposing, so later calls do nothing.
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
