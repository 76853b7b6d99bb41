/*
 * Runs a blocking request/reply exchange with a device over a Bluetooth link. The constructor
 * subscribes DataReceived to the device's data event and registers this object as the stream
 * parser's observer. Incoming bytes go to the parser one at a time, and when the parser completes
 * a message it calls Notify, which stores the bytes and sets the wait handle. QueryDevice writes a
 * packet, and Read waits on that handle up to the timeout, then wraps the message in G1LinkData.
 */
using System;
using System.Globalization;
using System.Threading;
using IO.Bluetooth;
using log4net;
using Elronex.Domain;
using Elronex.Extensions;
using Elronex.NetworkProtocols;

namespace MIVANOR.Domain
{
    public class G1Base : IMessageObserver, IDisposable
    {
        /// <summary>
        /// Held for the whole of QueryDevice, so only one request is outstanding on the shared wait
        /// handle and reply slot.
        /// </summary>
        private readonly object _syncLock = new object();
        // ReSharper disable once InconsistentNaming
        private readonly object _syncLockReceive = new object();
        private readonly IBluetoothDevice _bluetoothDevice;

        private readonly IStreamParser _parser;
        protected readonly int Retries;
        protected readonly int Timeout;
        /// <summary>
        /// Manual-reset signal set by Notify. It is reset before each send and after each read.
        /// </summary>
        private readonly ManualResetEvent _waitHandle;
        private G1LinkData _returnedObject;
        private byte[] _returnedMessage;
        private bool _disposed;
        /// <summary>
        /// Set on each attempt from the caller's timeout, so Read waits that many milliseconds.
        /// </summary>
        private int _queryTimeout;

        public G1Base(IBluetoothDevice bluetoothDevice, IStreamParser parser, ILog logger, int retries = 3,
            int timeout = 2000)
        {
            _waitHandle = new ManualResetEvent(false);
            _bluetoothDevice = bluetoothDevice;
            _parser = parser;
            Retries = retries;
            Timeout = timeout;
            
            Logger = logger;

            parser.SetObserver(this);
            bluetoothDevice.OnDataReceived += DataReceived; 
        }

        protected bool Connected => _bluetoothDevice.IsConnected;

        protected ILog Logger { get; }

        public bool TryConnect()
        {
            var result = true;
            try
            {
                _bluetoothDevice.Connect();
            }
            catch (Exception ex)
            {
                result = false;
                var errorMessage =
                    $"Exception trying to connect to bluetooth devcie. {ex.Message}";
                Logger.ErrorFormat(errorMessage);
            }

            return result;
        }

        public QueryResult QueryDevice(byte[] packet)
        {
            return QueryDevice(packet, Retries, Timeout);
        }
        /// <summary>
        /// Returns the first reply that arrives within timeout, resending up to retries times. With
        /// retries at 0, no packet is sent and the call fails at once. Any failure, including the
        /// retry limit, is logged and rethrown as a plain Exception wrapping the original, so
        /// callers see TimeoutException only as the inner exception. The result's wait time and
        /// retry count are always zero.
        /// </summary>
        public QueryResult QueryDevice(byte[] packet, int retries, int timeout)
        {
            lock (_syncLock)
            {
                G1LinkData returnedObject = null;

                try
                {
                        var dataString = "Sent ";
                        int i;
                        // Each attempt resends the whole packet and waits up to timeout for a
                        // reply; the parser is reset between attempts to drop partial input.
                        for (i = 0; i < retries; i++)
                        {
                            var timeStamp = DateTime.UtcNow.ToString("yyyy-dd-MM HH:mm:ss.fff",
                                CultureInfo.InvariantCulture);
                            Logger.DebugFormat($"{timeStamp} {dataString}    {packet.ToHex()}");
                            _queryTimeout = timeout;
                            // Clearing the signal before writing keeps a Notify from an earlier
                            // message from ending this wait at once.
                            _waitHandle.Reset();
                            _bluetoothDevice.Write(packet);
                            returnedObject = Read();
                            if (returnedObject != null)
                                break;
                            dataString = "Retry";
                        _parser.Reset();
                    }
                    if (i >= retries)
                    {
                        throw new TimeoutException($"Retry limit exceeded. attempts: {i}");
                    }

                return new QueryResult(returnedObject, new TimeSpan(), 0);
            }
            catch (Exception ex)
            {
                var errorMessage =
                    $"Device query failed. {ex.Message}";
                Logger.ErrorFormat(errorMessage);
                throw new Exception(errorMessage, ex);
            }
            finally
            {
                    // The parser is reset after every query, successful or not, so no partial
                    // frame carries into the next one.
                    _parser.Reset();
                }
        }
    }
    /// <summary>
    /// Exceptions while parsing are logged and not rethrown, so a bad packet does not propagate out
    /// of the device's event.
    /// </summary>
    private void DataReceived(object sender, IO.Bluetooth.BinaryDataReceivedEventArgs e)
    {
        Monitor.Enter(_syncLockReceive);
        try
        {
            var timeStamp = DateTime.UtcNow.ToString("yyyy-dd-MM HH:mm:ss.fff", CultureInfo.InvariantCulture);
            Logger.DebugFormat($"{timeStamp} Received {e.Data.ToHex()}");
            foreach (var b in e.Data) _parser.Parse(b);
        }
        catch (Exception ex)
        {
            var errorMessage =
                $"Error receiving data. {ex.Message}";
            Logger.ErrorFormat(errorMessage);
        }
        finally
        {
            Monitor.Exit(_syncLockReceive);
        }
    }

    /// <summary>
    /// Sends raw bytes without waiting for a reply, and wraps any failure in ApplicationException.
    /// </summary>
    public void Write(byte[] data)
    {
        try
        {
            Logger.DebugFormat(".");
            var timeStamp = DateTime.UtcNow.ToString("yyyy-dd-MM HH:mm:ss.fff", CultureInfo.InvariantCulture);
            Logger.DebugFormat($"{timeStamp} Writing {data.ToHex()}");
            _bluetoothDevice.Write(data);
        }
        catch (Exception ex)
        {
            Logger.ErrorFormat(ex.Message);
            throw new ApplicationException("Cannot write to serial port.", ex);
        }
    }

    /// <summary>
    /// Returns null when no message is signalled within _queryTimeout. Otherwise it wraps the
    /// latest notified message.
    /// </summary>
    private G1LinkData Read()
    {           
        G1LinkData returnedObject = null;
        if (_waitHandle.WaitOne(_queryTimeout))
        {
            _returnedObject = new G1LinkData(_returnedMessage);
            returnedObject = _returnedObject;
            _returnedObject = null;
        }
        _waitHandle.Reset();
        return returnedObject;
    }

    /// <summary>
    /// Called by the parser on the receive path for each complete message. A later message
    /// overwrites one that has not yet been read.
    /// </summary>
    public void Notify(byte[] message)
    {
        _returnedMessage = message;
        _waitHandle.Set();
    }

    /// <summary>
    /// Only the first call disposes the wait handle and closes the device; later calls do nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
            if (disposing)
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
