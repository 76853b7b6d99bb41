/*
 * Carries bootloader commands over a standard serial port and returns each translated reply, or a
 * TimeoutObject when none arrives in time. The port's DataReceived event, raised on a thread other
 * than the caller's, pushes every buffered byte through the network protocol parser. The parser
 * reports finished messages to Notify, which signals the event Read blocks on. A caller pairs each
 * Write with a Read to complete one exchange.
 */
using System;
using System.IO.Ports;
using System.Threading;
using Elronex.Extensions;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;

namespace Bootloader
{
    public class SerialPortCommunicationStream: CommunicationStreamBase, ICommunicationStream, IDisposable, IMessageObserver
    {
        private readonly SerialPort _serialPort;
        private readonly INetworkProtocol _networkProtocol;
        private readonly NetworkFrames.IIspFramer _framer;
        private readonly int _timeout;
        private readonly ILogger _logger;
        private readonly bool _validatePackets;
        /// <summary>
        /// Signalled by Notify and cleared by Write and Read, so each Read waits for a message that
        /// arrived after its own command was sent.
        /// </summary>
        private readonly ManualResetEvent _waitHandle = new ManualResetEvent(false);
        /// <summary>
        /// Keeps concurrent DataReceived handlers from feeding the parser at the same time.
        /// </summary>
        private readonly object _syncLock = new object();
        private byte[] _returnedMessage;
        private object _returnedObject;
        private bool _disposed;

        public SerialPortCommunicationStream(SerialPort serialPort, INetworkProtocol networkProtocol, Translator.ITranslator translator, 
            NetworkFrames.IIspFramer framer, int timeout, ILogger logger, bool validatePackets)
            : base(translator)
        {
            _serialPort = serialPort;
            _networkProtocol = networkProtocol;
            _framer = framer;
            _timeout = timeout;
            _logger = logger;
            _validatePackets = validatePackets;

            // Raises DataReceived as soon as one byte is buffered, so replies reach the parser
            // without waiting for a larger batch.
            serialPort.ReceivedBytesThreshold = 1;
            serialPort.DataReceived += DataReceived;
            // Registers this stream with the parser so that complete messages come back through
            // Notify.
            networkProtocol.SetObserver(this);

        }

        private void DataReceived(object sender, SerialDataReceivedEventArgs e) 
        {
            // Errors inside the handler are logged at Debug level and not rethrown, and the lock
            // is always released in finally.
            Monitor.Enter(_syncLock);
            try
            {
                int toReadCount = _serialPort.BytesToRead;

                _logger.WriteLine(LoggingLevel.Verbose, "Read {0} bytes", toReadCount);

                if (toReadCount > 0 )
                {
                    byte[] returnBytes = new byte[toReadCount];
                    _serialPort.Read(returnBytes, 0, toReadCount);
                    _logger.WriteLine(LoggingLevel.Verbose, returnBytes.ToHex());

                    foreach (byte b in returnBytes)
                    {
                        // Bytes are parsed in the order they were read from the port buffer.
                        _networkProtocol.Parse(b);
                    }
                }
            }
            catch(Exception exception)
            {
                _logger.WriteLine(LoggingLevel.Debug, exception.Message);
            }
            finally
            {
                Monitor.Exit(_syncLock);
            }
        }

        public void Write(Command command)
        {
            try
            {
                byte[] frameToWrite = _framer.Frame(command.CommandData, command.CommandId, command.Acknowledgement);

                _logger.WriteLine(LoggingLevel.Multiline, ".");
                _logger.WriteLine(LoggingLevel.Verbose, "Writing {0}", frameToWrite.ToHex());
                // A late reply to an earlier command must not answer this one.
                _waitHandle.Reset();
                _serialPort.Write(frameToWrite, 0, frameToWrite.Length);
            }
            catch(Exception e)
            {
                _logger.WriteLine(LoggingLevel.Multiline, "");
                // Any failure while framing or writing surfaces as an ApplicationException
                // carrying the original error.
                throw new ApplicationException("Cannot write to serial port.", e);
            }
        }

        public object Read()
        {
            // Blocks up to _timeout milliseconds. On a signal, the stored message is validated and
            // translated before the handle is cleared for the next exchange.
            if(_waitHandle.WaitOne(_timeout))
            {
                ValidatePacket(_returnedMessage, _validatePackets);
                _returnedObject = Translate(_returnedMessage);
                object returnValue = _returnedObject;
                _returnedObject = new object();
                _waitHandle.Reset();
                return returnValue;
            }
            _waitHandle.Reset();
            // A timeout is reported as a value rather than an exception, leaving retry decisions
            // to the caller.
            return new TimeoutObject();
        }

		/// <summary>
		/// Returns false for a null port and true for one already open. Otherwise it opens the port
		/// and reports the resulting state.
		/// </summary>
		public bool Open()
		{
			if(_serialPort == null)
			{
				return false;
			}
			
			if(_serialPort.IsOpen)
			{
				return true;
			}
			
			_serialPort.Open();
			return _serialPort.IsOpen;
		}

        public void Notify(byte[] message)
        {
            _returnedMessage = message;
            _waitHandle.Set();
        }

        /// <summary>
        /// Releases the wait handle and the port once; repeated calls have no effect.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(!_disposed)
            {
                if(disposing)
                {
                    _waitHandle.Dispose();
                    _serialPort.Dispose();
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
