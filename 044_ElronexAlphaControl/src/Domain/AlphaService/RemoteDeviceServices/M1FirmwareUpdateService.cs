/*
 * Uploads the firmware files of a package to an M1 device over a service bus and follows the
 * device's programming until it passes or fails. The constructor turns the package into a numbered
 * transfer list. Once Connect accepts a reply, it takes the sender as the device node and starts a
 * BackgroundWorker that sends each file in 512 KiB chunks, one acknowledged Send at a time.
 * Progress reports from the device then finish the run. One one-shot timer holds the single
 * pending wait. IsProgramming gates everything: the pass and fail paths clear it first, and the
 * worker and handlers stop or ignore events once it is false.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Timers;

    using Caliburn.Micro;

    using ELRONEX.Scba.M1;

    using Elronex.AlphaControl.Domain.Models;
    using Elronex.AlphaControl.Infrastructure.AlphaService;
    using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
    using static Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates.FirmwarePackage;
    using Elronex.AlphaService.Contracts;
    using Elronex.AlphaService.Messages;
    using Elronex.AlphaService.Messages.Internal;
    using Elronex.AlphaService.Networking.Peer;
    using Elronex.Device.M1.Bt.Messages;
    using Elronex.Library;
    using Elronex.ServiceBus;

    using NLog;

    using SystemInterface.IO;

    using SystemWrapper.IO;

    /// <summary>
    /// Derived classes supply DevicesBeingProgrammed and ProgramDevices; this base holds the
    /// transfer list, the bus, the timer and the pass and fail paths they share.
    /// </summary>
    public abstract class M1FirmwareUpdateService : IM1FirmwareUpdateService, IDisposable
    {
        /// <summary>
        /// Static, so one lock is shared by every instance; it guards only adding and removing
        /// event handlers, not raising them.
        /// </summary>
        private static readonly object SyncLock = new object();

        /// <summary>
        /// When true, the constructor leaves both bootloader image types out of the transfer list
        /// and out of the firmware count.
        /// </summary>
        private readonly bool _updateOnlyApplication;

        private EventHandler<M1UploadProgressMadeEventArgs> _uploadProgressMadeHandler;

        private EventHandler<M1ProgrammingProgressMadeEventArgs> _progammingProgressMadeHandler;

        private EventHandler<M1ProgrammingCompleteEventArgs> _progammingCompletedHandler;

        protected int resetTimeout;

        /// <summary>
        /// 524,288 bytes: the most read from a file per transfer-part message, and the divisor used
        /// to work out each file's part count.
        /// </summary>
        protected const int MAX_TRANSMITTION_SIZE = 1024 * 512;

        /// <summary>
        /// The logger.
        /// </summary>
        protected readonly Logger Logger = NLogManager.GetLogger(typeof(M1FirmwareUpdateService));
        /// <summary>
        /// One-shot timer behind the single pending wait; AsyncWaitForTimeout arms it and
        /// DoTimerTimeout runs the stored callback when it fires.
        /// </summary>
        private readonly System.Timers.Timer _timer;

        /// <summary>
        /// Blocks the background worker after each chunk until the Send callback or Cancel sets it;
        /// the worker resets it before the next chunk.
        /// </summary>
        private readonly ManualResetEvent _sendNextFileChunkResetEvent = new ManualResetEvent(false);

        private bool _disposed;

        /// <summary>
        /// Callback for the wait currently armed; null when none is, since CancelWaitForTimeout
        /// clears it when it stops the timer.
        /// </summary>
        private Action _timeoutCallback;

        private readonly IServiceBus _serviceBus;

        protected readonly IFileInfoFactory _fileInfoFactory;

        protected readonly IFirmwarePackage _firmwarePackage;

        /// <summary>
        /// Per transfer: Item1 file number, Item2 file length in bytes, Item3 part count, Item4
        /// device firmware type, Item5 file path read by the worker.
        /// </summary>
        protected readonly IEnumerable<Tuple<int, long, int, M1FirmwareTransferRequest.FirmwareType, string>> _transfers;

        public abstract IEnumerable<IBlockableDevice> DevicesBeingProgrammed { get; }

        public abstract void ProgramDevices();

        public virtual int ResetTimeout
        {
            get
            {
                return resetTimeout;
            }
            set
            {
                // Negative values are ignored and the previous timeout is kept.
                if (value >= 0)
                {
                    resetTimeout = value;
                }
            }
        }

        /// <summary>
        ///     Raised when upload progress is made.
        /// </summary>
        public event EventHandler<M1UploadProgressMadeEventArgs> UploadProgressMade
        {
            add
            {
                // Handler lists are combined under the lock so concurrent subscribers do not lose
                // each other's handlers.
                lock (SyncLock)
                {
                    _uploadProgressMadeHandler += value;
                }
            }
            remove
            {
                lock (SyncLock)
                {
                    _uploadProgressMadeHandler -= value;
                }
            }
        }

        private void OnUploadProgressMade(double progress)
        {
            if (_uploadProgressMadeHandler != null)
            {
                _uploadProgressMadeHandler(
                    this,
                    new M1UploadProgressMadeEventArgs(
                        progress));
            }
        }

        /// <summary>
        ///     Raised while the devices are being programmed.
        /// </summary>
        public event EventHandler<M1ProgrammingProgressMadeEventArgs> ProgrammingProgressMade
        {
            add
            {
                lock (SyncLock)
                {
                    _progammingProgressMadeHandler += value;
                }
            }
            remove
            {
                lock (SyncLock)
                {
                    _progammingProgressMadeHandler -= value;
                }
            }
        }

        /// <summary>
        /// Raises the programming progress made.
        /// </summary>
        /// <param name="progress">The progress.</param>
        protected void OnProgrammingProgressMade(IEnumerable<M1BluetoothFirmwareProgress> progress)
        {
            if (_progammingProgressMadeHandler != null)
            {
                _progammingProgressMadeHandler(
                    this,
                    new M1ProgrammingProgressMadeEventArgs(
                        progress));
            }
        }

        /// <summary>
        ///     Raised when programming has completed.
        ///     Subscribe to the event, and you will be notified when programming is done.
        /// </summary>
        public event EventHandler<M1ProgrammingCompleteEventArgs> ProgrammingCompleted
        {
            add
            {
                lock (SyncLock)
                {
                    _progammingCompletedHandler += value;
                }
            }
            remove
            {
                lock (SyncLock)
                {
                    _progammingCompletedHandler -= value;
                }
            }
        }

        /// <summary>
        /// Raises the programming complete.
        /// </summary>
        /// <param name="passed">if set to <c>true</c> [passed].</param>
        /// <param name="error">The error.</param>
        private void OnProgrammingCompleted(bool passed, Exception error)
        {
            if (_progammingCompletedHandler != null)
            {
                _progammingCompletedHandler(
                    this,
                    new M1ProgrammingCompleteEventArgs(
                        passed,
                        error));
            }
        }

        /// <summary>
        /// Used when a failure reason is known, such as a device disconnect or a reason sent in a
        /// progress report.
        /// </summary>
        private void OnProgrammingCompleted(
            bool passed,
            Exception error,
            M1BluetoothFirmwareFailureReason reason)
        {
            if (_progammingCompletedHandler != null)
            {
                _progammingCompletedHandler(
                    this,
                    new M1ProgrammingCompleteEventArgs(passed, error, reason));
            }
        }

        /// <summary>
        /// Created once per instance; it names this service's bus node, is sent as requestId with
        /// every chunk, and filters progress reports in ProgressReported.
        /// </summary>
        protected Guid TransferGuid { get; private set; }

        protected M1FirmwareUpdateService(
            IServiceBusFactory serviceBusFactory,
            IFirmwarePackage package,
            bool updateOnlyApplication)
            : this(serviceBusFactory, new FileInfoFactory(), package, updateOnlyApplication)
        {
        }

        protected M1FirmwareUpdateService(
            IServiceBusFactory serviceBusFactory,
            IFileInfoFactory fileInfoFactory,
            IFirmwarePackage package,
            bool updateOnlyApplication)
        {
            // Registers the protobuf contracts from the assembly holding the M1 Bluetooth firmware
            // messages with the shared Serializer, so those message types can be handled.
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(M1BluetoothFirmwareProgramResponse)));

            _updateOnlyApplication = updateOnlyApplication;
            // Ten seconds by default; AutoReset false makes each arming fire at most once.
            // SetTimeout changes this interval for later waits.
            _timer = new System.Timers.Timer(10 * 1000) { AutoReset = false };
            _timer.Elapsed += DoTimerTimeout;

            IsProgramming = false;
            _fileInfoFactory = fileInfoFactory;
            _firmwarePackage = package;
            TransferGuid = Guid.NewGuid();
            // The GUID suffix gives every instance its own node name on the bus.
            var remoteDeviceNode = "alphaControl.device.m1.firmware." + TransferGuid.ToString();
            _serviceBus = serviceBusFactory.Create(remoteDeviceNode);
            var transfer = new List<Tuple<int, long, int, M1FirmwareTransferRequest.FirmwareType, string>>();

            NumberOfFirmwaresBeingProgrammed = 0;
            // File numbers start at 1 and rise only for files that are kept, so skipped types
            // leave no gaps: a package of main bootloader then main application, with
            // updateOnlyApplication set, gives the application number 1.
            var count = 1;
            foreach (var f in _firmwarePackage.Firmwares)
            {
                var file = _fileInfoFactory.Create(f.File);

                M1FirmwareTransferRequest.FirmwareType type;
                switch (f.Type)
                {
                    case FirmwareType.CmMainApplication:
                        type = M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Main_Application;
                        ++NumberOfFirmwaresBeingProgrammed;
                        break;
                    case FirmwareType.CmDisplayApplication:
                        type = M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Display_Application;
                        ++NumberOfFirmwaresBeingProgrammed;
                        break;
                    case FirmwareType.CmMainBootloader:
                        // Bootloaders are skipped with continue, so they get neither a file number
                        // nor a count.
                        if (_updateOnlyApplication)
                        {
                            continue;
                        }

                        type = M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Main_Bootloader;
                        ++NumberOfFirmwaresBeingProgrammed;
                        break;
                    case FirmwareType.CmDisplayBootloader:
                        if (_updateOnlyApplication)
                        {
                            continue;
                        }

                        type = M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Display_Bootloader;
                        ++NumberOfFirmwaresBeingProgrammed;
                        break;
                    case FirmwareType.LrrApplication:
                        type = M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application;
                        ++NumberOfFirmwaresBeingProgrammed;
                        break;
                    case FirmwareType.LrrApplication_UK:
                        type = M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_UK;
                        ++NumberOfFirmwaresBeingProgrammed;
                        break;
                    case FirmwareType.LrrApplication_CSMA:
                        type = M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_CSMA;
                        ++NumberOfFirmwaresBeingProgrammed;
                        break;
                    default:
                        // ignore other firmware types for M1
                        continue;
                }

                // count is passed by reference so MakeTransfer can hand out the next file number.
                transfer.Add(MakeTransfer(ref count, file, type, f));
            }

            _transfers = transfer;
        }

        private static Tuple<int, long, int, M1FirmwareTransferRequest.FirmwareType, string> MakeTransfer(
            ref int count,
            IFileInfo f,
            M1FirmwareTransferRequest.FirmwareType type,
            IPackageFirmware part)
        {
            // The part count is whole 512 KiB parts plus one: a 1,200,000 byte file gives
            // 1,200,000 / 524,288 = 2, so 3 parts.
            return new Tuple<int, long, int, M1FirmwareTransferRequest.FirmwareType, string>(count++, f.Length, (int)(f.Length / MAX_TRANSMITTION_SIZE) + 1, type, part.File);
        }

        /// <summary>
        /// Set by Connect to the sender of the accepted reply; Send and the node-loss checks target
        /// it, so it is null before a connection succeeds.
        /// </summary>
        private string RemoteDeviceNode { get; set; }

        public bool IsProgramming { get; private set; }

        public int NumberOfFirmwaresBeingProgrammed { get; protected set; }

        /// <summary>
        /// A second call returns at once. The timer is stopped and released before the disconnect
        /// is sent, so no timeout callback runs during teardown.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;

            if (_timer != null)
            {
                CancelWaitForTimeout();
                _timer.Elapsed -= DoTimerTimeout;
                _timer.Dispose();
            }

            SendNodeDisconnect();
            // Deactivated before disposal, after the disconnect has gone out on it.
            _serviceBus.IsActive = false;
            _serviceBus.Dispose();
            _sendNextFileChunkResetEvent.Close();
        }

        /// <summary>
        /// Interval in milliseconds for every later wait armed through AsyncWaitForTimeout; the 15
        /// second chunk wait in SendSRecord does not use it.
        /// </summary>
        public void SetTimeout(int timeout)
        {
            _timer.Interval = timeout;
        }

        /// <summary>
        /// Only acts while programming. ProgrammingFail clears IsProgramming before the reset event
        /// is set, so the released worker leaves its loop and the completion handler ignores the
        /// result.
        /// </summary>
        public void Cancel()
        {
            if (IsProgramming)
            {
                SendNodeDisconnect();
                ProgrammingFail(M1BluetoothFirmwareFailureReason.No_Reason_Given);
                _sendNextFileChunkResetEvent.Set();
            }
        }

        /// <summary>
        /// Subscribes for one TMessage reply from the device node, arms the timeout, then sends;
        /// completed gets either the reply or an error, whichever comes first.
        /// </summary>
        protected void Send<TMessage>(object message, Action<TMessage, Exception> completed) where TMessage : class
        {
            _serviceBus.Subscribe<TMessage>(
                RemoteDeviceNode,
                (args, response) =>
                    {
                        // Stopping the timer first keeps the timeout from also calling completed
                        // for this request.
                        CancelWaitForTimeout();

                        _serviceBus.UnSubscribe<TMessage>();

                        try
                        {
                            completed(response, null);
                        }
                        catch (Exception ex)
                        {
                            // If completed itself throws, it is called a second time with
                            // default(TMessage) and the exception.
                            completed(default(TMessage), ex);
                        }
                    });

            AsyncWaitForTimeout(() =>
                {
                    _serviceBus.UnSubscribe<TMessage>();

                    // On timeout the caller sees a TimeoutException and no reply.
                    completed(default(TMessage), new TimeoutException());
                });

            // The subscription and timer are in place before the message leaves, so an immediate
            // reply is not missed.
            _serviceBus.Message.To(RemoteDeviceNode).Send(message);
        }

        /// <summary>
        /// Connects the specified node to a network.
        /// </summary>
        /// <typeparam name="TMessage">The type of the message.</typeparam>
        /// <param name="message">The message.</param>
        /// <param name="networkNode">The network node.</param>
        /// <param name="completed">The completed.</param>
        protected void Connect<TMessage>(object message, string networkNode, Func<TMessage, Exception, bool> completed) where TMessage : class
        {
            // No sender filter here, since the device node is not yet known; the first reply of
            // type TMessage is taken.
            _serviceBus.Subscribe<TMessage>(
                (args, response) =>
                    {
                        CancelWaitForTimeout();
                        _serviceBus.UnSubscribe<TMessage>();

                        try
                        {
                            // When completed accepts the reply, the sender becomes
                            // RemoteDeviceNode, the standing handlers are subscribed and the chunk
                            // upload starts.
                            if (completed(response, null))
                            {
                                RemoteDeviceNode = args.Sender;
                                Subscribe(_serviceBus);
                                SendSRecord();
                            }
                        }
                        catch (Exception ex)
                        {
                            completed(default(TMessage), ex);
                        }
                    });
            AsyncWaitForTimeout(() =>
                {
                    _serviceBus.UnSubscribe<TMessage>();

                    // Unlike Send, a timeout here reaches completed with a null error and a
                    // default reply.
                    completed(default(TMessage), null);
                });
            _serviceBus.Message.To(networkNode).Send(message);
        }

        /// <summary>
        /// Standing subscriptions for node loss, node disconnect and device progress; virtual so a
        /// derived class can add more. The pass and fail paths remove them all.
        /// </summary>
        protected virtual void Subscribe(IServiceBus serviceBus)
        {
            serviceBus
                .Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost)
                .Subscribe<NetworkingNodeDisconnect>(HandleNetworkingNodeDisconnect)
                .Subscribe<M1BluetoothFirmwareProgressResponse>(ProgressReported);
        }

        private void DoTimerTimeout(object sender, ElapsedEventArgs e)
        {
            // The callback is copied before CancelWaitForTimeout clears the field, and the timer
            // is stopped before it runs, so the callback may arm a new wait.
            Action timeout = _timeoutCallback;
            CancelWaitForTimeout();
            if (timeout != null)
            {
                timeout();
            }
        }

        /// <summary>
        /// Asynchronously waits for timeout.
        /// </summary>
        /// <param name="timeoutCallback">The timeout callback.</param>
        protected void AsyncWaitForTimeout(Action timeoutCallback)
        {
            // Arming while a wait is pending drops the earlier callback; only the latest wait can
            // fire.
            if (_timer.Enabled)
            {
                CancelWaitForTimeout();
            }

            _timeoutCallback = timeoutCallback;
            _timer.Start();
        }

        protected void CancelWaitForTimeout()
        {
            _timer.Stop();
            _timeoutCallback = null;
        }

        /// <summary>
        /// Streams every file in _transfers chunk by chunk on a BackgroundWorker, one Send at a
        /// time, and reports upload progress as a fraction of all bytes. When all chunks pass, it
        /// arms a timeout for the device's progress reports.
        /// </summary>
        private void SendSRecord()
        {
            Logger.Info("Starting file transfer");
            IsProgramming = true;

            var backgroundWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker.DoWork += (sender, args) =>
                {
                    args.Result = false;
                    _sendNextFileChunkResetEvent.Reset();
                    // Total bytes across all files. With an empty transfer list, Aggregate without
                    // a seed throws, and RunWorkerCompleted reports that as a failure.
                    var total = _transfers.Select(t => t.Item2).Aggregate((t, t1) => t + t1);
                    long sentSoFar = 0;
                    foreach (var t in _transfers)
                    {
                        // Each file is opened read-only from the path kept in Item5 and closed
                        // when its loop ends or an error is thrown.
                        using (var stream = new System.IO.FileStream(t.Item5, FileMode.Open, FileAccess.Read))
                        {
                            int amountTransferred = 0;
                            int tryNumber = 0;
                            args.Result = true;
                            // Stops when the whole file is acknowledged or when programming ends,
                            // for example through Cancel or a node loss.
                            while (amountTransferred < t.Item2 && IsProgramming)
                            {
                                // A fresh full-size buffer is sent each time; partLength carries
                                // how many of its bytes were read, which is fewer on the last
                                // chunk.
                                var buffer = new byte[MAX_TRANSMITTION_SIZE];
                                var count = stream.Read(buffer, 0, MAX_TRANSMITTION_SIZE);
                                // A file shorter than its recorded length ends this file's loop
                                // with a false Result.
                                if (count <= 0)
                                {
                                    args.Result = false;
                                    break;
                                }

                                var message = new M1FirmwareTransferPart
                                {
                                    partLength = count,
                                    firmwarePart = buffer,
                                    requestId = TransferGuid.ToByteArray(),
                                    fileNumber = t.Item1
                                };

                                // Written by the Send callback on another thread and read after
                                // the reset event wakes this one.
                                Exception error = null;
                                Send<M1FirmwareTransferPartResponse>(
                                    message,
                                    (response, err) =>
                                        {
                                            if (err != null)
                                            {
                                                error = err;
                                            }
                                            else
                                            {
                                                if (response.status.AsOperationStatus() != OperationStatus.Passed)
                                                {
                                                    // A failed status is retried up to three times in
                                                    // a row. On the fourth, the throw reaches Send's
                                                    // catch, which calls this callback again with the
                                                    // error.
                                                    if (tryNumber++ > 2)
                                                    {
                                                        throw new Exception("Too many retries for file part");
                                                    }

                                                    // The chunk is reread and resent on the next pass.
                                                    stream.Position -= count;
                                                }
                                                else
                                                {
                                                    // Only an acknowledged chunk moves amountTransferred
                                                    // forward, and it resets the retry count.
                                                    tryNumber = 0;
                                                    amountTransferred += count;
                                                }
                                            }

                                            // Set on every outcome, including a Send timeout or
                                            // the retry-limit error, to release the waiting
                                            // worker.
                                            _sendNextFileChunkResetEvent.Set();
                                        });

                                // If 15 seconds pass with no callback, or the callback stored an
                                // error, any pending Send timeout is cancelled and the worker
                                // fails by throwing.
                                if (!_sendNextFileChunkResetEvent.WaitOne(15000)
                                    || error != null)
                                {
                                    CancelWaitForTimeout();
                                    args.Result = false;
                                    if (error == null)
                                    {
                                        error = new Exception("Unknown");
                                    }

                                    throw error;
                                }

                                // Fraction of all bytes acknowledged, not a percentage: with
                                // 1,000,000 bytes in total and 250,000 acknowledged, this is 0.25.
                                var percent = (double)(amountTransferred + sentSoFar) / total;
                                Execute.OnUIThread(() => this.OnUploadProgressMade(percent));
                                // Cleared so the next WaitOne blocks until that chunk's own
                                // callback.
                                _sendNextFileChunkResetEvent.Reset();
                            }

                            // Adds this file's acknowledged bytes so the next file's progress
                            // starts from them.
                            sentSoFar += amountTransferred;
                        }
                    }
                };

            backgroundWorker.RunWorkerCompleted += (sender, args) =>
                {
                    // Cancel or a failure reported elsewhere has already completed the run, so the
                    // worker's outcome is dropped.
                    if (!IsProgramming)
                    {
                        // ignore
                        return;
                    }

                    if (args.Error != null)
                    {
                        ProgrammingFail(args.Error);
                        return;
                    }

                    // A Result that is null or false is a failure with no specific cause.
                    if (!(args.Result != null && (bool)args.Result))
                    {
                        ProgrammingFail(new Exception("Unknown"));
                        return;
                    }

                    // All chunks were acknowledged; the device now has one timer interval to send
                    // its first progress report, and ProgressReported re-arms the wait while work
                    // goes on.
                    AsyncWaitForTimeout(
                        () => ProgrammingFail(new TimeoutException()));
                };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Programmings the passed.
        /// </summary>
        protected void ProgrammingPassed()
        {
            // IsProgramming is cleared first so the node-loss handlers and the worker's completion
            // ignore anything that follows.
            IsProgramming = false;
            SendNodeDisconnect();
            _serviceBus.UnSubscribe();
            this.OnProgrammingCompleted(true, null);
        }

        /// <summary>
        /// Programmings the fail.
        /// </summary>
        /// <param name="reason">The reason.</param>
        protected void ProgrammingFail(M1BluetoothFirmwareFailureReason reason)
        {
            Logger.Debug("Failed Programming");
            IsProgramming = false;
            SendNodeDisconnect();
            _serviceBus.UnSubscribe();
            this.OnProgrammingCompleted(false, null, reason);
        }

        /// <summary>
        /// Programmings the fail.
        /// </summary>
        /// <param name="exception">The exception.</param>
        protected void ProgrammingFail(Exception exception)
        {
            IsProgramming = false;
            SendNodeDisconnect();
            _serviceBus.UnSubscribe();
            this.OnProgrammingCompleted(false, exception);
        }

        protected void ProgrammingFail(Exception exception, M1BluetoothFirmwareFailureReason reason)
        {
            IsProgramming = false;
            SendNodeDisconnect();
            _serviceBus.UnSubscribe();
            this.OnProgrammingCompleted(false, exception, reason);
        }

        /// <summary>
        /// Sends the node disconnect.
        /// </summary>
        private void SendNodeDisconnect()
        {
            // Failures while sending the disconnect are swallowed, so they do not stop Dispose or
            // the pass and fail paths.
            try
            {
                _serviceBus.Send(new NetworkingNodeDisconnect { node_id = _serviceBus.Endpoint });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the message networking node lost.
        /// </summary>
        /// <param name="args">The message args.</param>
        /// <param name="message">The message.</param>
        private void HandleMessageNetworkingNodeLost(
            IMessageArgs args,
            MessageNetworkingNodeLost message)
        {
            // Node loss outside a run is ignored.
            if (!IsProgramming)
            {
                // ignore
                return;
            }

            var naming = new PeerNaming();
            // Only a lost node that PeerNaming matches against the device node ends the run;
            // losses of other nodes on the bus are ignored.
            if (!naming.Contains(RemoteDeviceNode, message.Id))
            {
                return;
            }

            ProgrammingFail(M1BluetoothFirmwareFailureReason.Disconnected);
        }

        /// <summary>
        /// Handles the networking node disconnect.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <param name="message">The message.</param>
        private void HandleNetworkingNodeDisconnect(
            IMessageArgs args,
            NetworkingNodeDisconnect message)
        {
            if (!IsProgramming)
            {
                // ignore
                return;
            }

            // Same rule as for a lost node, using the node_id of the disconnect message.
            if (new PeerNaming().Contains(RemoteDeviceNode, message.node_id) == false)
            {
                return;
            }

            ProgrammingFail(M1BluetoothFirmwareFailureReason.Disconnected);
        }

        /// <summary>
        /// Adds the transfer's file number to the device's update list when matching is true,
        /// logging the type, region and number either way.
        /// </summary>
        protected void AddMatchingFileNumbersItem(bool matching, ExtendedDeviceInfo.RegionCodeEnum regionCode, Tuple<int, long, int, M1FirmwareTransferRequest.FirmwareType, string> transfer, M1BluetoothFirmwareUpdateDevice fwUpdateDevice)
        {
            if (matching)
            {
                Logger.Info(String.Format("{0} & {1} => add {2}", transfer.Item4, regionCode, transfer.Item1));
                fwUpdateDevice.AddFileNumbersItem(transfer.Item1);
            }
            else
            {
                Logger.Warn(String.Format("{0} & {1} => skip {2}", transfer.Item4, regionCode, transfer.Item1));
            }
        }

        /// <summary>
        /// Copies the number, size, part count and type of one transfer into the program request;
        /// the file path stays local.
        /// </summary>
        protected static void AddFileTransferItem(M1BluetoothFirmwareProgramRequest startProgramming, Tuple<int, long, int, M1FirmwareTransferRequest.FirmwareType, string> transfer)
        {
            startProgramming.AddFileTransfersItem(new M1FirmwareTransferRequest
                                                    {
                                                        fileNumber = transfer.Item1,
                                                        firmwareSize = transfer.Item2,
                                                        numberOfParts = transfer.Item3,
                                                        type = transfer.Item4
                                                    });
        }

        /// <summary>
        /// Progresses the reported.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <param name="progress">The progress.</param>
        private void ProgressReported(IMessageArgs args, M1BluetoothFirmwareProgressResponse progress)
        {
            // Reports for other transfers on the bus carry a different requestId and are dropped.
            var responseGuid = new Guid(progress.requestId);
            if (responseGuid != TransferGuid)
            {
                return;
            }

            // Any report for this transfer clears the pending wait.
            CancelWaitForTimeout();

            Execute.OnUIThread(() => this.OnProgrammingProgressMade(progress.progress));
            // Passed finishes the run, any status other than InProgress fails it with that status
            // and the device's reason, and InProgress arms a fresh wait for the next report.
            if (progress.status.AsOperationStatus() == OperationStatus.Passed)
            {
                Logger.Info(String.Format("ProgressReported {0}", progress.status));
                ProgrammingPassed();
            }
            else if (progress.status.AsOperationStatus() != OperationStatus.InProgress)
            {
                Logger.Warn(String.Format("ProgressReported {0}", progress.status));
                ProgrammingFail(new Exception(progress.status.ToString()), progress.reason);
            }
            else
            {
                AsyncWaitForTimeout(() => ProgrammingFail(new TimeoutException()));
            }
        }
    }

    public class UploadProgressMadeEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the value as passed in; no range is checked.
        /// </summary>
        public double PercentDone { get; private set; }

        public UploadProgressMadeEventArgs(double percentDown)
        {
            this.PercentDone = percentDown;
        }
    }

    public class ProgrammingProgressMadeEventArgs : EventArgs
    {
        public IEnumerable<Device.G1.Bt.Messages.G1BluetoothFirmwareProgress> Progresses { get; private set; }

        public ProgrammingProgressMadeEventArgs(IEnumerable<Device.G1.Bt.Messages.G1BluetoothFirmwareProgress> progress)
        {
            this.Progresses = progress;
        }
    }

    public class ProgrammingCompleteEventArgs : EventArgs
    {
        public bool Passed { get; private set; }

        public Exception Error { get; private set; }

        public Device.G1.Bt.Messages.G1BluetoothFirmwareFailureReason Reason { get; private set; }

        /// <summary>
        /// Without a reason, Reason is set to No_Reason_Given.
        /// </summary>
        public ProgrammingCompleteEventArgs(bool passed, Exception error)
        {
            this.Passed = passed;
            this.Error = error;
            this.Reason = Device.G1.Bt.Messages.G1BluetoothFirmwareFailureReason.No_Reason_Given;
        }

        public ProgrammingCompleteEventArgs(bool passed, Exception error, Device.G1.Bt.Messages.G1BluetoothFirmwareFailureReason reason)
        {
            this.Passed = passed;
            this.Error = error;
            this.Reason = reason;
        }
    }
}
