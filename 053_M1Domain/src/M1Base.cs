/*
 * Turns the asynchronous Bluetooth byte stream into blocking request/reply queries. Incoming
 * chunks arrive through the transport's OnDataReceived event and are fed to the stream parser,
 * which calls Notify with each complete frame; Notify stores the frame and sets a
 * ManualResetEvent. QueryDevice, serialized by a lock, writes a frame, waits on that event through
 * Read, and retries up to a limit before throwing. The parser is reset after each timed-out
 * attempt and at the end of every query, so partial bytes are not carried into the next exchange.
 */
namespace M1.Domain
{
    using System;
    using System.Globalization;
    using System.Threading;
    using IO.Bluetooth;
    using Elronex.Extensions;
    using Elronex.NetworkProtocols;

    public class M1Base : IMessageObserver, IDisposable
    {
        private readonly IStreamParser _parser;
        private readonly IBluetoothDevice _bluetoothDevice;
        protected readonly int Retries;
        protected readonly int Timeout;
        private readonly object _syncLock = new object();
        private readonly object _syncLockReceive = new object();
        /// <summary>
        /// Set by Notify when a frame is complete; Read waits on it.
        /// </summary>
        private readonly ManualResetEvent _waitHandle;
        private M1LinkData _returnedObject;
        private bool _disposed;
        /// <summary>
        /// Per-attempt wait in milliseconds, copied from the query's timeout for Read to use.
        /// </summary>
        private int _queryTimeout;
        
        protected log4net.ILog Logger { get; }
        /// <summary>
        /// Last frame handed over by Notify from the receive thread; Read wraps it in M1LinkData.
        /// </summary>
        private byte[] _returnedMessage;

        public M1Base(IBluetoothDevice bluetoothDevice, IStreamParser parser, log4net.ILog logger, int retries = 3, int timeout = 2000)
        {
            _waitHandle = new ManualResetEvent(false);
            _bluetoothDevice = bluetoothDevice;
            _parser = parser;
            Retries = retries;
            Timeout = timeout;
            Logger = logger;
            // Registers this instance as the parser's frame observer, so the parser can be built
            // without one.
            parser.SetObserver(this);
            // Receive path: each incoming chunk is handed to DataReceived.
            bluetoothDevice.OnDataReceived += DataReceived;
        }

        protected bool Connected
        {
            get { return _bluetoothDevice.IsConnected; }
        }

        public bool TryConnect()
        {
            bool result = true;
            try
            {
                _bluetoothDevice.Connect();
            }
            catch (Exception e)
            {
                result = false;
                string errorMessage = "Exception trying to connect to bluetooth devcie. " + e.Message;
                Logger.ErrorFormat(errorMessage);
            }
            return result;
        }

        public QueryResult QueryDevice(byte[] packet)
        {
            return QueryDevice(packet, Retries, Timeout);
        }

        /// <summary>
        /// Holds _syncLock for the whole exchange, so one request is on the link at a time. Each
        /// attempt resets the event, writes and waits up to timeout ms; with 3 retries and 2000 ms,
        /// a silent device costs about 6 s before the TimeoutException. With retries 0 nothing is
        /// written and it throws at once. Every exception, the timeout included, is logged and
        /// rethrown wrapped in a plain Exception.
        /// </summary>
        public QueryResult QueryDevice(byte[] packet, int retries, int timeout)
        {
            lock (_syncLock)
            {
                M1LinkData result = null;
                var message = "Sent ";
                try
                {
                    int currentRetry = 0;
                    for (; currentRetry < retries; currentRetry++)
                    {
                        var time = DateTime.UtcNow.ToString("yyyy-dd-MM HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        Logger.DebugFormat("{0} {1}    {2}", time, message, packet.ToHex());
                        _queryTimeout = timeout;
                        _waitHandle.Reset();
                        _bluetoothDevice.Write(packet);
                        result = Read();
                        if (result != null)
                            break;
                        message = "Retry";
                        // Drops any half-received frame from the failed attempt before resending.
                        _parser.Reset();
                    }

                    // The loop ends without a break only when every attempt timed out.
                    if (currentRetry >= retries)
                        throw new TimeoutException(string.Format("Retry limit exceeded. attempts: {0}", currentRetry));
                }
                catch (Exception e)
                {
                    var errorMessage = "Device query failed. " + e.Message;
                    Logger.ErrorFormat(errorMessage);
                    throw new Exception(errorMessage, e);
                }
                finally
                {
                    // Runs on success and failure alike, returning the parser to its first
                    // preamble state.
                    _parser.Reset();
                }

                return new QueryResult(result, TimeSpan.Zero, 0);
            }
        }

        private void DataReceived(object sender, IO.Bluetooth.BinaryDataReceivedEventArgs e)
        {
            // Serializes event callbacks so that two overlapping events cannot feed the parser at
            // once.
            Monitor.Enter(_syncLockReceive);
            try
            {
                var time = DateTime.UtcNow.ToString("yyyy-dd-MM HH:mm:ss.fff", CultureInfo.InvariantCulture);
                Logger.DebugFormat("{0} Received {1}", time, e.Data.ToHex());
                foreach (var singleByte in e.Data)
                    _parser.Parse(singleByte);
            }
            catch (Exception ex)
            {
                // A parser exception is logged and swallowed; the remaining bytes of this chunk
                // are not parsed.
                var errorMessage = "Error receiving data. " + ex.Message;
                Logger.ErrorFormat(errorMessage);
            }
            finally
            {
                Monitor.Exit(_syncLockReceive);
            }
        }

        /// <summary>
        /// Raw write outside the query loop: no lock and no wait for a reply; failures are rethrown
        /// as ApplicationException.
        /// </summary>
        public void Write(byte[] data)
        {
            try
            {
                Logger.DebugFormat(".");
                var time = DateTime.UtcNow.ToString("yyyy-dd-MM HH:mm:ss.fff", CultureInfo.InvariantCulture);
                Logger.DebugFormat("{0} Writing {1}", time, data.ToHex());
                _bluetoothDevice.Write(data);
            }
            catch (Exception e)
            {
                Logger.ErrorFormat(e.Message);
                throw new ApplicationException("Cannot write to serial port.", e);
            }
        }

        /// <summary>
        /// Waits up to the query's timeout in ms for Notify. The event is reset afterwards and again
        /// before each write, so a late signal from an earlier frame cannot end the next wait.
        /// </summary>
        private M1LinkData Read()
        {
            M1LinkData returnValue = null;
            if (_waitHandle.WaitOne(_queryTimeout))
            {
                _returnedObject = new M1LinkData(_returnedMessage);
                returnValue = _returnedObject;
                _returnedObject = null;
            }
            _waitHandle.Reset();
            return returnValue;
        }


        #region IMessageObserver Members

        /// <summary>
        /// Called by the parser on the receive thread; the frame is stored before the event is set,
        /// so Read finds it once woken.
        /// </summary>
        public void Notify(byte[] message)
        {
            _returnedMessage = message;
            _waitHandle.Set();
        }

        #endregion
        /// <summary>
        /// Releases the event and closes the transport on the first call; later calls only set the
        /// flag again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                _waitHandle.Dispose();
                _bluetoothDevice.Close();
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
