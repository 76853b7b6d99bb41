using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Elronex.Extensions;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using Elronex.Bus.Can;
using Elronex.Bus.Can.CANDrivers;
using Elronex.MessageHandling;
using NetworkFrames;
using global::Bootloader.WireTypes;
using global::Bootloader.Translator;

namespace Bootloader
{
    /// <summary>
    /// Implementation of ICommunicationStream.
    /// The CanBusCommunicationStream wraps up all the functionality
    ///   for a ICommunicationStream of type Elronex.Bus.CAN.
    /// </summary>
    public class CanBusCommunicationStream : ICommunicationStream, IDisposable, IMessageObserver
    {
        /// <summary>
        /// Reset command id 17; after it the target restarts, so its first reply may take much
        /// longer.
        /// </summary>
        private const byte SoftwareResetCommandId = 17;
        private const byte DataMessageType = 2;

        readonly CanPort canPort = null;
        readonly INetworkProtocol networkProtocol;
        readonly ITranslator translator;
        object returnedObject;
        readonly int timeout;
        readonly int wakeTimeout;
        readonly Priority priority;
        readonly ILogger logger;
        bool useWakeTimeout;
        bool disposed;
        readonly byte destination;

        readonly ManualResetEvent waitHandle = new ManualResetEvent(false);
        /// <summary>
        /// syncLock1 guards receive parsing and syncLock guards translation, so parsing is not
        /// blocked while a reply is deserialized.
        /// </summary>
        readonly object syncLock1 = new object();
        readonly object syncLock = new object();

        /// <summary>
        /// One shared 8-byte buffer is reused for every segment, so each segment must be sent
        /// before the next one is produced.
        /// </summary>
        readonly byte[] outputBuffer = new byte[8];

        /// <summary>
        /// Constructor. Sets up the class ready for communications.
        /// </summary>
        /// <param name="canPort">CanPort object being used</param>
        /// <param name="networkProtocol">Network protocol to use</param>
        /// <param name="translator">How to tranlate the returned raw stream data</param>
        /// <param name="timeout">The timeout that Read will use (in ms).</param>
        ///  <param name="wakeTimeout">The timeout for the wake up</param>
        /// <param name="destination">Destination address that this code will be talking to</param>
        /// <param name="priority">Priority of this bus</param>
        /// <param name="logger">Logger for single debug printing and exceptions</param>
        public CanBusCommunicationStream(CanPort canPort, INetworkProtocol networkProtocol, ITranslator translator, int timeout, int wakeTimeout,
             byte destination, Priority priority, ILogger logger)
        {
            this.canPort = canPort;
            this.networkProtocol = networkProtocol;
            this.translator = translator;
            this.timeout = timeout;
            this.useWakeTimeout = false;
            this.wakeTimeout = wakeTimeout;
            this.destination = destination;
            this.priority = priority;
            this.logger = logger;

            this.canPort.DataReceived += new EventHandler<CanDataReceivedEventArgs>(DataReceived);
            networkProtocol.SetObserver(this);
        }

        /// <summary>
        /// This event is called automatically when a receive event is generated.
        /// <remarks>
        /// Data that's received is sent to the network protocol to parse. Any logical messages found will
        /// be sent to Notify (IMessageObserver).
        /// </remarks>
        /// </summary>
        /// <param name="sender">CanPort object that received data</param>
        /// <param name="e">Event args with what kind of event that took place.</param>
        private void DataReceived(object sender, CanDataReceivedEventArgs e)
        {
            Monitor.Enter(syncLock1);
            try
            {
                CanMessageId canMessageId = new CanMessageId(e.Data.ID);

                // Only frames for the configured destination are parsed; all others are logged and
                // dropped.
                if(canMessageId.Destination == destination)
                {
                    logger.WriteLine(LoggingLevel.Trace, "Read {0} bytes {1}", e.Data.LEN + 6, e.Data.DATA.ToHex());
                    ((Elronex.Bus.Can.CanP2AStateMachine)networkProtocol).Parse(e.Data);
                }
                else
                {
                    logger.WriteLine(LoggingLevel.Trace, "Response from unknown address {0}", canMessageId.Destination.ToString("X2"));
                }
            }
            catch(Exception exc)
            {
                logger.WriteLine(LoggingLevel.Debug, exc.Message);
            }
            finally
            {
                Monitor.Exit(syncLock1);
            }
        }

        #region ICommunicationStream Members
        /// <summary>
        /// This routine writes the specified Command to the communication stream.
        /// </summary>
        /// <param name="command">Command to write</param>
        /// <remarks>
        /// Commands that are less than 8 bytes just use a single CAN frame.
        /// Commands that are larger than a CAN frame are broken up into 8 byte blocks (CAN frame size).
        /// Commands that request a software reset are immediately followed by MCU reset.  CAN traffic goes away
        /// as the new USB bootloader frames takeover the USB bus.  The first reply we want to listen to will enable
        /// the wake timeout indicator.  This wake timeout indicator is used only once to increase the wait time for
        /// the next reply.  Once a reply is received at this new wake up level, the timeout is reset back to normal.
        ///</remarks>
        public void Write(Command command)
        {
            try
            {
                // The long wake timeout is armed only for a reset and cleared by any other
                // command, so it covers just the next read.
                if(command.CommandId == SoftwareResetCommandId)
                {
                    useWakeTimeout = true;
                    logger.WriteLine(LoggingLevel.Debug, "Setting Wake Timeout");
                }
                else
                {
                    useWakeTimeout = false;
                }

                // Clear any reply left from an earlier command before sending this one.
                lock (syncLock)
                {
                    waitHandle.Reset();
                }

                IEnumerable<Tuple<byte[], byte>> commandStream = this.Segment(command.CommandData);
                // The remaining count starts at segments minus one and counts down to 0, so the
                // last frame carries 0. For example, 20 bytes gives 3 frames with counts 2, 1, 0.
                int remaining = (byte)commandStream.Count() == 1 ? 0 : commandStream.Count() - 1;

                // Segment is lazy; each yield overwrites outputBuffer, so this loop must send each
                // frame before moving on.
                foreach(Tuple<byte[], byte> item in commandStream)
                {
                    CANMessage txMessage = new CANMessage();
                    CanMessageId id = new CanMessageId(destination, (byte)remaining--, command.Acknowledgement, command.CommandId, priority);

                    txMessage.ID = id.ToUInt32();
                    txMessage.DATA = item.Item1;
                    txMessage.LEN = item.Item2;
                    txMessage.MSGTYPE = DataMessageType;

                    logger.Write(LoggingLevel.Debug, ".");
                    logger.WriteLine(LoggingLevel.Trace, "WROTE:    {0}", txMessage);

                    canPort.Write(txMessage);
                }
            }
            catch(Exception e)
            {
                logger.WriteLine(LoggingLevel.Debug, "");
                throw new ApplicationException("Cannot write to serial port.", e);
            }
        }
        #endregion

        /// <summary>
        /// Breaks up a logical message into 8 byte chunks.
        /// </summary>
        /// <param name="inputBuffer">The logical message to break up</param>
        /// <returns>An array of data 8 bytes long with a count of the number of items in the array</returns>
        private IEnumerable<Tuple<byte[], byte>> Segment(byte[] inputBuffer)
        {
            const int maximumBufferSize = 8;

            int sizeLeftToWrite = inputBuffer.Length;
            int currentPosition = 0;
            int sizeToWrite;

            do
            {
                // For example, 20 bytes gives segments of 8, 8 and 4. An empty input still yields
                // one 0-length frame.
                sizeToWrite = (sizeLeftToWrite > maximumBufferSize) ? maximumBufferSize : sizeLeftToWrite;

                Buffer.BlockCopy(inputBuffer, currentPosition, this.outputBuffer, 0, sizeToWrite);

                yield return new Tuple<byte[], byte>(this.outputBuffer, (byte)sizeToWrite);

                // Steps by the full 8 bytes even on the last short segment; the loop still ends
                // because the remainder drops to zero or below.
                sizeLeftToWrite -= maximumBufferSize;
                currentPosition += maximumBufferSize;
            }
            while(sizeLeftToWrite > 0);
        }

        #region ICommunicationStream Members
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
            object retVal;
            int readTimeout = timeout;

            // Uses wakeTimeout while the last write was a reset, to allow for the target
            // restarting.
            if(useWakeTimeout)
            {
                readTimeout = wakeTimeout;
                logger.WriteLine(LoggingLevel.Debug, "Using Wake Timeout");
            }

            //Wait for WaitHandle to be signalled (data received)
            bool signalled = waitHandle.WaitOne(readTimeout);
            lock (syncLock)
            {
                if(signalled)
                {
                    retVal = returnedObject;
                    returnedObject = new object();
                }
                else
                {
                    retVal = new TimeoutObject();
                }

                //Reset WaitHandle to non-signalled state
                waitHandle.Reset();
            }

            return retVal;
        }

        public bool Open()
        {
            if (canPort == null) return false;
            else if (canPort.IsOpen) return true;
            else
            {
                canPort.Open();
                return canPort.IsOpen;
            }
        }
        #endregion

        #region IMessageObserver members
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
            // Serializes translations so two replies queued close together cannot interleave their
            // writes to the result and the handle.
            lock (syncLock)
            {
                try
                {
                    returnedObject = translator.Translate(state as byte[]);
                }
                catch
                {
                    // A reply that cannot be translated is reported as a timeout, so the check
                    // retries.
                    returnedObject = new TimeoutObject();
                }
                finally
                {
                    // Set in finally so Read is woken even when translation fails.
                    waitHandle.Set();
                }
            }
        }
        #endregion

        #region IDisposable members
        /// <summary>
        /// This implements standard Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    waitHandle.Close();
                    // This stream owns the CAN port and disposes it.
                    canPort.Dispose();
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
