using System;
using System.IO.Ports;
using System.Threading;
using Elronex.Extensions;
using Elronex.IrDA;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using Elronex.MessageHandling;
using global::Bootloader.Translator;
using NetworkFrames;
using System.Linq;

namespace Bootloader
{
    /// <summary>
    /// Implementation of an ICommunicationStream.
    /// The IrDACommunicationStream wraps up all the functionality
    ///   for a ICommunicationStream of type IrDA.
    /// </summary>
    public class IrDACommunicationStream : ICommunicationStream, IDisposable, IMessageObserver
    {
        readonly IrAdapter serialPort;
        readonly INetworkProtocol networkProtocol;
        readonly ITranslator translator;
        readonly IIspFramer framer;
        readonly int timeout;
        readonly ILogger logger;
        private object returnedObject;
        bool disposed;

        readonly ManualResetEvent waitHandle = new ManualResetEvent(false);
        readonly object syncLock = new object();

        /// <summary>
        /// Constructor for the IrDACommunicationStream
        /// </summary>
        /// <param name="serialPort">Device to use to communicate</param>
        /// <param name="networkProtocol">Network Protocol for serializing deserializing data</param>
        /// <param name="translator">Translator to translate the data</param>
        /// <param name="timeout">Timeout to setup waiting for a reply from the target</param>
        /// <param name="logger">Logger for writing debug information and non-exception exceptions</param>
        public IrDACommunicationStream(IrAdapter serialPort, INetworkProtocol networkProtocol, ITranslator translator, IIspFramer framer, int timeout, ILogger logger)
        {
            this.serialPort = serialPort;
            this.networkProtocol = networkProtocol;
            this.translator = translator;
            this.framer = framer;
            this.timeout = timeout;
            this.logger = logger;
            this.serialPort.OnSerialDataReceived += new SerialDataReceivedEventHandler(DataReceived);
            networkProtocol.SetObserver(this);
        }

        /// <summary>
        /// This event is called automatically when a receive event is generated.
        /// <remarks>
        ///   Data that's received is sent to the network protocol to parse. Any logical messages found will
        ///   be sent to Notify (IMessageObserver).
        /// </remarks>
        /// </summary>
        /// <param name="sender">USART object that received data</param>
        /// <param name="e">Event args with what kind of event that took place.</param>
        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            Monitor.Enter(syncLock);
            try
            {
                // The count is read once; bytes that arrive after this are left for the next
                // receive event.
                int bytesToRead = serialPort.BytesToRead;

                logger.WriteLine(LoggingLevel.Trace, "Read {0} bytes", bytesToRead);
                // Receive events can fire with nothing buffered, so zero bytes is skipped.
                if(bytesToRead > 0)
                {
                    byte[] dataRead = new byte[bytesToRead];
                    serialPort.Read(dataRead, 0, bytesToRead);
                    logger.WriteLine(LoggingLevel.Trace, dataRead.ToHex());
                    foreach(byte b in dataRead)
                    {
                        networkProtocol.Parse(b);
                    }
                }
            }
            catch(Exception exc)
            {
                logger.WriteLine(LoggingLevel.Regular, exc.Message);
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

                logger.WriteLine(LoggingLevel.Debug, ".");
                logger.WriteLine(LoggingLevel.Trace, "Writing {0}", data.ToHex());

                serialPort.Write(data, 0, data.Length);
            }
            catch(Exception e)
            {
                logger.WriteLine(LoggingLevel.Debug, "");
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
        /// This routine does 'wait' for the data to be read. This routine will wait
        /// in the WaitHandle.
        /// </remarks>
        public object Read()
        {
            object retVal;

            //Wait for WaitHandle to be signalled (data received)
            if(waitHandle.WaitOne(timeout))
            {
                retVal = returnedObject;
                returnedObject = new object();
            }
            else
            {
                // A timeout comes back as a TimeoutObject, which the checks count as a retry.
                retVal = new TimeoutObject();
            }

            //Reset WaitHandle to non-signalled state
            waitHandle.Reset();

            return retVal;
        }

        /// <summary>
        /// Returns false only when there is no port; an already open port is not opened again.
        /// </summary>
        public bool Open()
        {
            if (serialPort == null) return false;
            else if (serialPort.IsOpen) return true;
            else
            {
                serialPort.Open();
                return serialPort.IsOpen;
            }
        }
        #endregion
       
        #region INetworkProtocolObserver members

        /// <summary>
        /// This routine is called when a complete logical message is available.
        /// </summary>
        /// <param name="message">The received logical message</param>
        public void Notify(byte[] message)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(Translate), message);
        }

        /// <summary>
        /// Helper routine for the .NET thread pool
        /// </summary>
        /// <param name="state">An object (which will be a byte[] containing the complete logical message</param>
        private void Translate(object state)
        {
            // A translation error leaves the handle unset, so Read ends in a timeout instead of a
            // reply.
            try
            {
                returnedObject = translator.Translate(state as byte[]);
                waitHandle.Set();
            }
            catch(Exception exc)
            {
                logger.WriteLine(LoggingLevel.Regular, exc.Message);
            }
        }
        #endregion

        #region IDisposable members
        /// <summary>
        /// This implements standard Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(!disposed)
            {
                if (disposing)
                {
                    // Only the wait handle is released; the serial port belongs to the caller and
                    // stays open.
                    waitHandle.Dispose();
                }
            }
            disposed = true;
        }

        /// <summary>
        /// Call to clean up the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
