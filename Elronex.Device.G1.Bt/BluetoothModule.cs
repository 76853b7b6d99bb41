/*
 * Bluetooth access to G1 units. The factory gives BluetoothModule a function that builds a G1 API
 * object over an RFCOMM link from the address, service name and PIN. Each unit request is queued
 * to the thread pool, where RunBlocking creates a new API object, connects, runs the job and
 * disposes the object. Any exception is sent to the request's failure callback. Get and Check turn
 * a refused reply or missing data into exceptions so they take that same path. LogDownloaderTask
 * reuses Run to fetch the table of contents and then the blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IO.Bluetooth;
using log4net;
using Elronex.Domain;
using ELRONEX;
using ELRONEX.Messaging;
using ELRONEX.Scba.G1;
using MIVANOR.Datalog.Legacy;
using MIVANOR.Domain;

namespace Elronex.Device.G1.Bt
{
    public static class BluetoothModuleFactory
    {
        public static IBluetoothModule GetModule()
        {
            return new BluetoothModule(CreateApi);
        }

        private static IG1Api CreateApi(long address, string service, string pincode, ILog logger)
        {
            // The 64-bit address is passed as its 8 bytes in the machine's byte order, as
            // BitConverter.GetBytes produces them.
            var transport = new RfcommBluetoothDevice(BitConverter.GetBytes(address), service, pincode);
            return new G1ApiImpl(logger, transport, new G1P2PStateMachine(null), 3, 2000, 100);
        }
    }

    /// <summary>
    /// Every unit job runs on a pool thread: connect through the G1 API (service "config", PIN 1234), do the
    /// requests, close; the callback gets the outcome or the exception (CouldNotConnectException when no link was
    /// made, TimeoutException when the unit did not answer).
    /// </summary>
    internal class BluetoothModule : IBluetoothModule
    {
        internal const string ServiceName = "config";
        internal const string PinCode = "1234";

        private static readonly ILog Logger = LogManager.GetLogger(typeof(BluetoothModule));
        private readonly Func<long, string, string, ILog, IG1Api> _createApi;
        private Discovery _discovery;

        public BluetoothModule(Func<long, string, string, ILog, IG1Api> createApi)
        {
            _createApi = createApi;
            ResetTimeout = 30000;
            // The radio is checked once at construction so IsAvailable has a value from the start.
            // Calling CheckForBluetoothModule again refreshes it.
            CheckForBluetoothModule();
        }

        public bool IsAvailable { get; private set; }

        public int ResetTimeout { get; set; }

        public bool CheckForBluetoothModule()
        {
            IsAvailable = LocalRadio.Exists();
            return IsAvailable;
        }

        public void RefreshDevicesAsync(Action<IBluetoothDeviceInfo> deviceFoundCallback, Action<IEnumerable<IBluetoothDeviceInfo>, Exception> completedCallback, string serviceFilter = null)
        {
            // Only one discovery is kept: starting a new refresh cancels the one still running.
            _discovery?.Cancel();
            _discovery = new Discovery(deviceFoundCallback, completedCallback, serviceFilter, Logger);
            _discovery.Start(255, false, true, true, false);
        }

        public void DownloadConfigFromDeviceAsync(IBluetoothDeviceInfo info, Action<bool, SystemConfiguration, Exception> completed)
        {
            // A refused request or a reply without data makes Get throw inside the job, so the
            // caller gets completed(false, null, exception) instead of a result.
            Run(info.AddressAsLong, api => completed(true, Get(api.GetSettings()), null), e => completed(false, null, e));
        }

        public void UploadConfigToDeviceAsync(IBluetoothDeviceInfo info, SystemConfiguration config, Action<bool, Exception> completed)
        {
            Run(info.AddressAsLong, api =>
            {
                Check(api.SetSettings(config).Item1);
                completed(true, null);
            }, e => completed(false, e));
        }

        public void DownloadDeviceInfoFromDeviceAsync(IBluetoothDeviceInfo info, Action<bool, DeviceInfo, Exception> completed)
        {
            Run(info.AddressAsLong, api => completed(true, Get(api.GetDeviceInfo()), null), e => completed(false, null, e));
        }

        public void SetTime(IBluetoothDeviceInfo info, Action<bool, Exception> completed)
        {
            Run(info.AddressAsLong, api =>
            {
                // Whole seconds since the Unix epoch in UTC, with the fraction dropped by the uint
                // cast.
                var now = new UtcTimeUnix { time = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds };
                Check(api.SetTime(now).Item1);
                completed(true, null);
            }, e => completed(false, e));
        }

        public ITask DownloadLogTask(IBluetoothDeviceInfo info, Guid taskId, Action<ITask, IToC> tocReceived, Action<ITask, IBlock> blockReceived, Action<ITask, Exception> error, Action<ITask> completed)
        {
            // The task is only created here; nothing is sent until the caller calls ExecuteAsync.
            return new LogDownloaderTask(this, info.AddressAsLong, taskId, tocReceived, blockReceived, error, completed);
        }

        public void ResetDeviceAsync(IBluetoothDeviceInfo info, Action<bool> completed)
        {
            Run(info.AddressAsLong, api =>
            {
                Check(api.ResetG1().Item1);
                // Failures reach this caller only as false; the exception is dropped.
                completed(true);
            }, e => completed(false));
        }

        public void PrepareConnectedDeviceAsync(Action completed)
        {
            // No radio traffic at all; the callback is just moved onto a pool thread.
            ThreadPool.QueueUserWorkItem(state => completed());
        }

        internal void Run(long address, Action<IG1Api> job, Action<Exception> failed)
        {
            // Returns at once, and the job and callbacks run later on a pool thread.
            ThreadPool.QueueUserWorkItem(state => RunBlocking(address, job, failed));
        }

        internal void RunBlocking(long address, Action<IG1Api> job, Action<Exception> failed)
        {
            Exception error;
            try
            {
                // A new API object and connection for every job. It is disposed at the end of the
                // using block only when it implements IDisposable.
                var api = _createApi(address, ServiceName, PinCode, Logger);
                using (api as IDisposable)
                {
                    if (!api.TryConnect())
                    {
                        // CouldNotConnectException is handed to failed only after the API object
                        // has been disposed.
                        error = new CouldNotConnectException();
                    }
                    else
                    {
                        job(api);
                        // A finished job returns here, so failed is not called for it.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // G1Base wraps a timeout in a plain exception; the callers tell timeouts apart by type.
                error = ex.InnerException is TimeoutException ? ex.InnerException : ex;
                // The address is logged in hexadecimal. Exceptions from creating the API,
                // connecting or the job itself all end here.
                Logger.ErrorFormat("Bluetooth job for {0:X} failed: {1}", address, error.Message);
            }
            failed(error);
        }

        /// <summary>
        /// The reply tuple carries the response code in Item1 and the payload in Item4. The code is
        /// checked first, so a refusal is reported even when data came back.
        /// </summary>
        internal static T Get<T>(Tuple<ResponseCode, LinkMessage, QueryResult, T> reply) where T : class
        {
            Check(reply.Item1);
            if (reply.Item4 == null)
            {
                throw new InvalidOperationException("The unit answered without data.");
            }
            return reply.Item4;
        }

        internal static void Check(ResponseCode code)
        {
            // Any code other than Ack counts as a refusal.
            if (code.Code != ResponseCode.CodeId.Ack)
            {
                throw new InvalidOperationException("The unit refused the request.");
            }
        }
    }

    /// <summary>
    /// Downloads the unit's data log: the table of contents, then each valid block in table order. Exactly one of the
    /// error or completed callbacks is raised per run.
    /// </summary>
    internal class LogDownloaderTask : ITask
    {
        private readonly BluetoothModule _module;
        private readonly long _address;
        private readonly Action<ITask, IToC> _tocReceived;
        private readonly Action<ITask, IBlock> _blockReceived;
        private readonly Action<ITask, Exception> _error;
        private readonly Action<ITask> _completed;
        /// <summary>
        /// The token is never reset, so after Cancel any later run of this task stops before its
        /// first block.
        /// </summary>
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();

        public LogDownloaderTask(BluetoothModule module, long address, Guid taskId, Action<ITask, IToC> tocReceived, Action<ITask, IBlock> blockReceived, Action<ITask, Exception> error, Action<ITask> completed)
        {
            _module = module;
            _address = address;
            TaskId = taskId;
            _tocReceived = tocReceived;
            _blockReceived = blockReceived;
            _error = error;
            _completed = completed;
        }

        public Guid TaskId { get; private set; }

        public void ExecuteAsync()
        {
            _module.Run(_address, Download, e => _error(this, e));
        }

        public void Cancel()
        {
            _cancel.Cancel();
        }

        private void Download(IG1Api api)
        {
            // GetLogBlock is reached through the concrete G1ApiImpl. Any other API object throws
            // InvalidCastException here, which RunBlocking hands to the error callback.
            var impl = (G1ApiImpl)api;
            var toc = BluetoothModule.Get(api.GetToc());
            // Entries without a valid cell address are dropped, so block numbers count only the
            // kept entries. For example, 5 entries with the 2nd invalid give blocks 0 to 3.
            var entries = toc.tableOfContents.Where(e => e.HasCellAddress && e.cellAddress.ValidAddress()).ToList();
            // The table of contents always reaches the caller before any block.
            _tocReceived(this, new ToC(entries.Select(e => e.cellAddress).ToList(), toc.blockSize));
            for (var i = 0; i < entries.Count; i++)
            {
                // Cancellation is checked before each block request, so a block already being
                // fetched still finishes. It ends the run through the error callback with
                // OperationCanceledException.
                if (_cancel.IsCancellationRequested)
                {
                    _error(this, new OperationCanceledException());
                    return;
                }
                var block = impl.GetLogBlock(toc, entries[i]);
                // A refused block throws, which aborts the loop and reaches the error callback
                // through RunBlocking.
                BluetoothModule.Check(block.Item1);
                _blockReceived(this, new Block(i, block.Item2.ToArray()));
            }
            _completed(this);
        }

        private class ToC : IToC
        {
            public ToC(IEnumerable<uint> blocks, uint blockSize)
            {
                Blocks = blocks;
                BlockSize = blockSize;
            }

            public IEnumerable<uint> Blocks { get; private set; }
            public uint BlockSize { get; private set; }
        }

        private class Block : IBlock
        {
            public Block(int blockNumber, byte[] data)
            {
                BlockNumber = blockNumber;
                Data = data;
            }

            public int BlockNumber { get; private set; }
            public byte[] Data { get; private set; }
        }
    }
}
