/*
 * Carries bootloader commands over a CAN bus. Write splits a command's data into frames of up to 8
 * bytes, each with an identifier holding the destination, a countdown of remaining frames, the
 * acknowledgement flag, the command id and the priority. Received frames addressed to the
 * configured destination go to the network protocol, which hands each complete message to Notify.
 * Read waits on that signal up to a timeout and translates the message, or else returns a
 * TimeoutObject. Write resets the signal first, so Read reports only replies that arrived after
 * it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using ApplicationLayer;
using Bootloader.Translator;
using Elronex.Bus.Can;
using Elronex.Bus.Can.CANDrivers;
using Elronex.Extensions;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;

namespace Bootloader
{
    public class CanBusCommunicationStream : CommunicationStreamBase, ICommunicationStream, IMessageObserver
    {
        private readonly ManualResetEvent waitHandle = new ManualResetEvent(false);
        private readonly CanPort canPort;
        private readonly INetworkProtocol networkProtocol;
        private readonly int timeout;
        private readonly int wakeTimeout;
        private readonly Priority priority;
        private readonly ILogger logger;
        private readonly byte destination;
        private object returnedObject;
        private bool useWakeTimeout;
        private byte[] returnedMessage;
        private readonly object syncLock1 = new object();
        /// <summary>
        /// This one 8-byte buffer is reused by Segment for every frame.
        /// </summary>
        private readonly byte[] outputBuffer = new byte[8];
        private bool disposed;

        public CanBusCommunicationStream(CanPort canPort, INetworkProtocol networkProtocol, ITranslator translator, int timeout, int wakeTimeout, byte destination, Priority priority, ILogger logger )
            : base(translator)
        {
            this.canPort = canPort;
            this.networkProtocol = networkProtocol;
            this.timeout = timeout;
            this.useWakeTimeout = false;
            this.wakeTimeout = wakeTimeout;
            this.destination = destination;
            this.priority = priority;
            this.logger = logger;
            this.canPort.DataReceived += DataReceived;
            networkProtocol.SetObserver(this);
        }

        /// <summary>
        /// Runs on the port's receive thread under syncLock1, the lock Read uses to take the signal
        /// and the message together.
        /// </summary>
        private void DataReceived(object sender, CanDataReceivedEventArgs e)
        {
            Monitor.Enter(syncLock1);
            try
            {
                CanMessageId canId = new CanMessageId(e.Data.ID);
                // Frames whose destination field differs from the configured destination are
                // logged and dropped.
                if (canId.Destination == destination)
                {
                    logger.WriteLine(LoggingLevel.Debug, "Read {0} bytes {1}", e.Data.LEN + 6, e.Data.DATA.ToHex());
                    ((CanP2AStateMachine)networkProtocol).Parse(e.Data);
                }
                else
                {
                    logger.WriteLine(LoggingLevel.Debug, "Response from unknown address {0}", canId.Destination.ToString("X2"));
                }
            }
            catch (Exception exception)
            {
                // The protocol must be a CanP2AStateMachine; a wrong type, like any parse error,
                // is logged here and the frame is dropped.
                logger.WriteLine(LoggingLevel.Timing, exception.Message);
            }
            finally
            {
                Monitor.Exit(syncLock1);
            }    
        }

        public void Write(Command command)
        {
            try
            {
                if (command.CommandId == 17)
                {
                    useWakeTimeout = true;
                    logger.WriteLine(LoggingLevel.Info, "Setting Wake Timeout");
                }
                else
                {
                    useWakeTimeout = false;
                }

                // A late reply to an earlier command must not answer this one.
                waitHandle.Reset();
                var commandSets =  Segment(command.CommandData);
                int size = commandSets.Count();
                // The countdown starts at the number of frames minus one and reaches 0 on the last
                // frame. For 20 data bytes the frames carry 8, 8 and 4 bytes with counts 2, 1 and
                // 0, and a single frame gets 0. The cast to byte wraps above 256 frames.
                int count = size == 1? 0 : size - 1;
                // Count() above has already run the Segment iterator once, and this loop runs it
                // again from the start.
                foreach (var commandSet in commandSets)
                {
                    CANMessage message = new CANMessage();
                    CanMessageId canIdentifier = new CanMessageId(destination,
                                                                  (byte)count--,
                                                                  command.Acknowledgement,
                                                                  command.CommandId,
                                                                  priority);
                    message.ID = canIdentifier.ToUInt32();
                    message.DATA = commandSet.Item1;
                    message.LEN = commandSet.Item2;
                    message.MSGTYPE = 2;

                    logger.Write(LoggingLevel.Info, ".");
                    logger.WriteLine(LoggingLevel.Debug, "WROTE:    {0}", message);

                    canPort.Write(message);
                }
            }
            catch (Exception e)
            {
                logger.WriteLine(LoggingLevel.Info, string.Empty);
                throw new ApplicationException("Cannot write to serial port.", e);
            }
        }

        /// <summary>
        /// Lazily yields pairs of buffer and length, and every pair holds the same outputBuffer.
        /// Each frame must therefore be sent before the iterator moves on; collecting the sequence
        /// first would leave every pair holding the last frame's bytes.
        /// </summary>
        private IEnumerable<Tuple<byte[], byte>> Segment(byte[] inputBuffer)
        {
            var bytesToCopy = inputBuffer.Length;
            var bytesCopied = 0;

            do
            {
                // For 20 bytes the lengths are 8, 8 and 4, while bytesToCopy goes 12, 4, -4. Bytes
                // past the length in the last frame are left over from the previous frame. An
                // empty array still yields one frame of length 0.
                var dataSize = bytesToCopy > 8 ? 8 : bytesToCopy;

                Buffer.BlockCopy(inputBuffer, bytesCopied, outputBuffer, 0, dataSize);
                
                bytesToCopy -= 8;
                bytesCopied += 8;
                
                yield return new Tuple<byte[], byte>(outputBuffer, (byte)dataSize);
            } while (bytesToCopy > 0);
        }

        public object Read()
        {
            int timeOutValue = timeout;
            if (useWakeTimeout)
            {
                timeOutValue = wakeTimeout;
                logger.WriteLine(LoggingLevel.Info, "Using Wake Timeout");
            }

            object resultObject = new TimeoutObject();
            // The result of this wait is ignored; the signal is checked again under syncLock1, so
            // a reply that lands just after the timeout is still taken rather than reset away.
            waitHandle.WaitOne(timeOutValue);
            bool signalled;
            byte[] message;
            lock (syncLock1)
            {
                signalled = waitHandle.WaitOne(0);
                message = returnedMessage;
                waitHandle.Reset();
            }
            if (signalled)
            {
                returnedObject = Translate(message);
                resultObject = returnedObject;
                returnedObject = new object();
            }
            return resultObject;
        }

        public bool Open()
        {
            // A null port gives false and an open port gives true; otherwise the result is
            // whatever IsOpen reports after Open.
            if(canPort == null)
                return false;
            
            if (canPort.IsOpen)
                return true;

            canPort.Open();
            
            return canPort.IsOpen;
        }

        public void Notify(byte[] message)
        {
            // Only the latest message is kept, so if two messages arrive before a Read only the
            // second survives.
            returnedMessage = message;
            waitHandle.Set();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Disposing the stream also disposes the CAN port that was passed in.
                    waitHandle.Close();
                    canPort.Dispose();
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
