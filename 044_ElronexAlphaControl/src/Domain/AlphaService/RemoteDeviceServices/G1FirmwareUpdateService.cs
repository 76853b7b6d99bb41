/*
 * Uploads firmware files to a G1 device in fixed-size chunks over the service bus and reports
 * upload, programming and completion through events. The constructor turns the package's
 * recognised parts into numbered transfers. A derived class's request goes through Connect, whose
 * accepted reply fixes the remote node, adds subscriptions and starts SendSRecord on a background
 * worker. That worker sends each chunk with Send and blocks until the reply callback sets a shared
 * reset event. One one-shot timer and callback field guard every wait, and ProgrammingPassed or
 * ProgrammingFail ends a run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;
using Caliburn.Micro;
using Lib.FirmwareDownloads;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Device.G1.Bt.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public abstract class G1FirmwareUpdateService: IG1FirmwareUpdateService
    {
        /// <summary>
        /// Static, so one lock serialises event subscription across every instance.
        /// </summary>
        private static readonly object SyncLock = new object();
        private EventHandler<UploadProgressMadeEventArgs> _uploadProgressMadeHandler;
        private EventHandler<ProgrammingProgressMadeEventArgs> _progammingProgressMadeHandler;
        private EventHandler<ProgrammingCompleteEventArgs> _progammingCompletedHandler;
        protected readonly Logger Logger = NLogManager.GetLogger(typeof (G1FirmwareUpdateService));

        /// <summary>
        /// Starts unsignalled; the worker waits on it for each chunk reply, one chunk at a time.
        /// </summary>
        private readonly System.Threading.ManualResetEvent _sendNextFileChunkResetEvent = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// 524,288 bytes per chunk; also the divisor for the part count sent for each file.
        /// </summary>
        protected const int MAX_TRANSMITTION_SIZE = 524288;
        private readonly Timer _timer;
        public readonly IServiceBus _serviceBus;
        protected readonly IFirmwarePackage _firmwarePackage;
        /// <summary>
        /// Each entry holds the file number from 1, the length in bytes, the part count, the
        /// firmware type and the local path.
        /// </summary>
        protected readonly IEnumerable<Tuple<int, long, int, G1FirmwareTransferRequest.FirmwareType, string>> _transfers;

        private bool _disposed;
        /// <summary>
        /// Holds the single pending timeout action; a new wait replaces it.
        /// </summary>
        private Action _timeoutCallback;


        protected G1FirmwareUpdateService(IServiceBusFactory serviceBusFactory, IFirmwarePackage package)
        {
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(G1BluetoothFirmwareProgramResponse)));

            // 10 s by default; AutoReset false makes each Start fire at most once, and SetTimeout
            // changes the interval.
            _timer = new Timer(10000) { AutoReset = false };
            _timer.Elapsed += DoTimerTimeout;

            IsProgramming = false;

            _firmwarePackage = package;

            // A new GUID per instance names this peer on the bus and tags every request and chunk.
            TransferGuid = Guid.NewGuid();
            var peerName = "alphaControl.device.g1.firmware." + TransferGuid.ToString();
            _serviceBus = serviceBusFactory.Create(peerName);

            var transfers = new List<Tuple<int, long, int, G1FirmwareTransferRequest.FirmwareType, string>>();

            NumberOfFirmwaresBeingProgrammed = 0;
            // fileNumber advances only for parts that get a type, so numbers have no gaps: parts
            // CM, an unknown kind, PM get 1 and 2.
            var fileNumber = 1;
            Logger.Info(
                string.Format("G1FirmwareUpdateService _firmwarePackage:{0} Parts:{1}", _firmwarePackage,
                    new List<IFirmwarePart>(_firmwarePackage.Parts).Count));
            foreach (var part in _firmwarePackage.Parts)
            {
                var fileInfo = new FileInfo(part.FullPath);
                G1FirmwareTransferRequest.FirmwareType type;
                if (part.Part == UpdatablePart.ControlModule)
                {
                    type = G1FirmwareTransferRequest.FirmwareType.FirmwareType_CM;
                    NumberOfFirmwaresBeingProgrammed++;
                }
                else if (part.Part == UpdatablePart.PowerModule)
                {
                    type = G1FirmwareTransferRequest.FirmwareType.FirmwareType_PM;
                    NumberOfFirmwaresBeingProgrammed++;
                }
                else if (part.Part == UpdatablePart.SecondStageModule)
                {
                    type = G1FirmwareTransferRequest.FirmwareType.FirmwareType_SSM;
                    NumberOfFirmwaresBeingProgrammed++;
                }
                else if (part.Part == UpdatablePart.ControlModule_Graphics)
                {
                    type = G1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Graphics;
                    NumberOfFirmwaresBeingProgrammed++;
                }
                else if (part.Part == UpdatablePart.TicModule)
                {
                    type = G1FirmwareTransferRequest.FirmwareType.FirmwareType_TIC;
                    NumberOfFirmwaresBeingProgrammed++;
                }
                else if (part.Part == UpdatablePart.TicModule_Data)
                {
                    type = G1FirmwareTransferRequest.FirmwareType.FirmwareType_TIC_Data;
                    NumberOfFirmwaresBeingProgrammed++;
                }
                else
                {
                    // Any other part kind is skipped: no transfer, no file number, not counted.
                    continue;
                }

                Logger.Debug(string.Format("part.Part {0} type {1}: {2}", part.Part, type, part.FullPath));

                // Part count is the length divided by 524,288, rounded down, plus one: 1,200,000
                // bytes gives 2 + 1 = 3.
                transfers.Add(new Tuple<int, long, int, G1FirmwareTransferRequest.FirmwareType, string>(
                                  fileNumber++,
                                  fileInfo.Length,
                                  (int)(fileInfo.Length / MAX_TRANSMITTION_SIZE) + 1,
                                  type,
                                  part.FullPath));
            }

            _transfers = transfers;
        }

        private string RemoteDeviceNode { get; set; }

        public bool IsProgramming { get; private set; }

        public int NumberOfFirmwaresBeingProgrammed { get; private set; }

        public void Dispose()
        {
            // A second call returns at once.
            if (_disposed)
            {
                return;
            }

            _disposed = true;

            // The timer is stopped and unhooked before the bus shuts down; the disconnect is sent
            // while the bus still exists, and the reset event is closed last.
            if (_timer != null)
            {
                CancelWaitForTimeout();
                _timer.Elapsed -= DoTimerTimeout;
                _timer.Dispose();
            }

            SendNodeDisconnect();

            _serviceBus.IsActive = false;
            _serviceBus.Dispose();

            _sendNextFileChunkResetEvent.Close();
        }

        public void SetTimeout(int timeout)
        {
            // Applies to every later wait: connect reply, each chunk reply and the wait for device
            // progress.
            _timer.Interval = timeout;
        }

        public void Cancel()
        {
            // Does nothing before a transfer starts. The failure is raised first so IsProgramming
            // is false; setting the event then wakes a worker blocked on a chunk reply. The loop
            // sees IsProgramming false and stops, and RunWorkerCompleted returns without a second
            // completion event.
            if (IsProgramming)
            {
                SendNodeDisconnect();
                ProgrammingFail(G1BluetoothFirmwareFailureReason.Firmware_Cancelled);
                _sendNextFileChunkResetEvent.Set();   
            }
        }

        public abstract IEnumerable<IBlockableDevice> DevicesBeingProgrammed { get; }
        public abstract void ProgramDevices();

        private void OnUploadProgressMade(double progress)
        {
            if (_uploadProgressMadeHandler != null)
            {
                _uploadProgressMadeHandler(this, new UploadProgressMadeEventArgs(progress));
            }
        }

        public event EventHandler<UploadProgressMadeEventArgs> UploadProgressMade
        {
            add
            {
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

        protected void OnProgrammingProgressMade(IEnumerable<G1BluetoothFirmwareProgress> progress)
        {
            if (_progammingProgressMadeHandler != null)
            {
                _progammingProgressMadeHandler(this, new ProgrammingProgressMadeEventArgs(progress));
            }
        }

        public event EventHandler<ProgrammingProgressMadeEventArgs> ProgrammingProgressMade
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

        private void OnProgrammingCompleted(bool passed, Exception error)
        {
            if (_progammingCompletedHandler != null)
            {
                _progammingCompletedHandler(this, new ProgrammingCompleteEventArgs(passed, error));
            }
        }
        /// <summary>
        /// Same as the overload above, but the completion event also carries the failure reason.
        /// </summary>
        private void OnProgrammingCompleted(bool passed, Exception error, G1BluetoothFirmwareFailureReason reason)
        {
            if (_progammingCompletedHandler != null)
            {
                _progammingCompletedHandler(this, new ProgrammingCompleteEventArgs(passed, error, reason));
            }
        }

        public event EventHandler<ProgrammingCompleteEventArgs> ProgrammingCompleted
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

        public virtual int ResetTimeout { get; set; }

        protected Guid TransferGuid { get; private set; }

        /// <summary>
        /// Subscribes for a reply of TMessage from RemoteDeviceNode only, arms the timeout, then
        /// sends, so the handler exists before any reply. A reply stops the timer and drops the
        /// subscription before calling completed; if completed throws, it is called again with
        /// (null, exception). A timeout calls it with (null, TimeoutException). RemoteDeviceNode
        /// must already be set by Connect.
        /// </summary>
        protected void Send<TMessage>(object message, Action<TMessage, Exception> completed) where TMessage : class
        {
            _serviceBus.Subscribe<TMessage>(RemoteDeviceNode, (args, response) =>
            {
                CancelWaitForTimeout();
                _serviceBus.UnSubscribe<TMessage>();
                try
                {
                    completed(response, null);
                }
                catch (Exception e)
                {
                    completed(null, e);
                }
            });
            AsyncWaitForTimeout(() =>
            {
                _serviceBus.UnSubscribe<TMessage>();
                completed(null, new TimeoutException());
            });

            _serviceBus.Message.To(RemoteDeviceNode).Send(message);
        }

        /// <summary>
        /// Unlike Send, this accepts the reply from any sender, since the device node is not known
        /// yet. A timeout calls completed with (null, null), leaving the caller to treat a null
        /// response as failure.
        /// </summary>
        protected void Connect<TMessage>(object message, string networkNode, Func<TMessage, Exception, bool> completed)
            where TMessage : class
        {
            _serviceBus.Subscribe<TMessage>((args, response) =>
            {
                CancelWaitForTimeout();
                _serviceBus.UnSubscribe<TMessage>();
                try
                {
                    // Only an accepted reply proceeds; the sender becomes RemoteDeviceNode before
                    // Subscribe and SendSRecord, since Send and the node-lost handlers compare
                    // against it.
                    if (completed(response, null))
                    {
                        RemoteDeviceNode = args.Sender;
                        Subscribe(_serviceBus);
                        SendSRecord();
                    }
                }
                catch (Exception e)
                {
                    // The return value here is ignored; the callback is only told of the
                    // exception.
                    completed(null, e);
                }
            });
            AsyncWaitForTimeout(() =>
            {
                _serviceBus.UnSubscribe<TMessage>();
                completed(null, null);
            });

            _serviceBus.Message.To(networkNode).Send(message);
        }

        protected virtual void Subscribe(IServiceBus serviceBus)
        {
            serviceBus
                .Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost)
                .Subscribe<NetworkingNodeDisconnect>(HandleNetworkingNodeDisconnect);
        }

        /// <summary>
        /// The callback is copied before CancelWaitForTimeout clears the field, so it runs once and
        /// may itself arm a new wait.
        /// </summary>
        private void DoTimerTimeout(object sender, ElapsedEventArgs e)
        {
            var callback = _timeoutCallback;
            CancelWaitForTimeout();
            if (callback != null)
            {
                callback();
            }
        }

        protected void AsyncWaitForTimeout(Action timeoutCallback)
        {
            // A running wait is stopped first so the new callback gets a full interval.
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
        /// IsProgramming is set here, before the worker starts, so Cancel and the node-lost
        /// handlers act from this point.
        /// </summary>
        private void SendSRecord()
        {
            Logger.Info("Starting file transfer");
            IsProgramming = true;
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                args.Result = false;
                _sendNextFileChunkResetEvent.Reset();

                // Total bytes over all files, for the progress fraction. Aggregate without a seed
                // throws on an empty list; that arrives as args.Error and fails the run.
                long total = _transfers.Select(t => t.Item2).Aggregate((t, t1) => t + t1);
                long amountTransferredForAllFiles = 0;

                foreach (var part in _transfers)
                {
                    using (var fileStream = new FileStream(part.Item5, FileMode.Open, FileAccess.Read))
                    {
                        var amountTransferred = 0;

                        var tryNumber = 0;
                        args.Result = true;
                        // Ends when the file's length is acknowledged or when Cancel or a failure
                        // clears IsProgramming.
                        while (amountTransferred < part.Item2 && IsProgramming)
                        {
                            var buffer = new byte[MAX_TRANSMITTION_SIZE];
                            var bytesRead = fileStream.Read(buffer, 0, MAX_TRANSMITTION_SIZE);
                            // End of file before the expected length marks the run as failed.
                            if (bytesRead <= 0)
                            {
                                args.Result = false;
                                break;
                            }

                            var firmwareTransferPart = new G1FirmwareTransferPart
                            {
                                partLength = bytesRead,
                                firmwarePart = buffer,
                                requestId = TransferGuid.ToByteArray(),
                                fileNumber = part.Item1
                            };
                            // Set by the reply callback on another thread and read after the wait
                            // below.
                            Exception err = null;

                            Send<G1FirmwareTransferPartResponse>(firmwareTransferPart, (response, error) =>
                            {
                                if (error != null)
                                {
                                    err = error;
                                }
                                else
                                {
                                    // A non-passed status rewinds the stream so the chunk is
                                    // resent, and the fourth non-passed reply in a row
                                    // throws into Send, which calls this callback again with the
                                    // error.
                                    if(response.status.AsOperationStatus() != OperationStatus.Passed)
                                    {
                                        if (tryNumber++ > 2)
                                        {
                                            throw new Exception("Too many retries for file part");
                                        }
                                        fileStream.Seek(-bytesRead, SeekOrigin.Current);
                                    }
                                    else
                                    {
                                        tryNumber = 0;
                                        amountTransferred += bytesRead;
                                    }
                                }
                                // Every outcome sets the event, so the wait below times out only
                                // when no callback runs at all.
                                _sendNextFileChunkResetEvent.Set();
                            });

                            //wait for 15 seconds for the response
                            var signaled = _sendNextFileChunkResetEvent.WaitOne(15000);
                            // A missing signal or an error stops the timer and throws out of
                            // DoWork, reaching RunWorkerCompleted as args.Error.
                            if(signaled == false || err != null)
                            {
                                CancelWaitForTimeout();
                                args.Result = false;
                                if (err == null)
                                {
                                    err = new Exception("Unknown");
                                }
                                throw err;
                            }

                            // Files of 600,000 and 400,000 bytes give 524,288 / 1,000,000 ≈ 0.52
                            // after the first chunk and (600,000 + 400,000) / 1,000,000 = 1.0 at
                            // the end; a retried chunk leaves it unchanged.
                            var percent = ((double)amountTransferred + amountTransferredForAllFiles)/total;
                        
                            Execute.OnUIThread(() => OnUploadProgressMade(percent));
                            // Cleared so the next chunk's wait cannot pass on this chunk's signal.
                            _sendNextFileChunkResetEvent.Reset();
                        }

                        amountTransferredForAllFiles += amountTransferred;
                    }
                }
            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                // A run already ended by Cancel or a failure has raised its completion, so nothing
                // more is reported.
                if (!IsProgramming) return;

                if (args.Error != null)
                {
                    ProgrammingFail(args.Error);
                }
                else if (args.Result == null || (bool)args.Result == false)
                {
                    ProgrammingFail(new Exception("Unknown"));
                }
                else
                {
                    // All files sent; the device's progress reports must now arrive before this
                    // timeout fires.
                    AsyncWaitForTimeout(
                        () => ProgrammingFail(new TimeoutException())); 
                }
            };

            worker.RunWorkerAsync();
        }


        protected void ProgrammingPassed()
        {
            // IsProgramming is cleared first so the node-lost handlers ignore later messages and
            // the worker loop stops. The other end methods below repeat these steps and differ
            // only in what ProgrammingCompleted carries.
            IsProgramming = false;
            SendNodeDisconnect();
            _serviceBus.UnSubscribe();
            OnProgrammingCompleted(true, null);
        }

        protected void ProgrammingFail(G1BluetoothFirmwareFailureReason reason)
        {
            Logger.Debug("Failed Programming");
            IsProgramming = false;
            SendNodeDisconnect();
            _serviceBus.UnSubscribe();
            OnProgrammingCompleted(false, null, reason);
        }

        protected void ProgrammingFail(Exception exception)
        {
            IsProgramming = false;
            SendNodeDisconnect();
            _serviceBus.UnSubscribe();
            OnProgrammingCompleted(false, exception);
        }

        protected void ProgrammingFail(Exception exception, G1BluetoothFirmwareFailureReason reason)
        {
            IsProgramming = false;
            SendNodeDisconnect();
            _serviceBus.UnSubscribe();
            OnProgrammingCompleted(false, exception, reason);
        }

        private void SendNodeDisconnect()
        {
            // Announces this peer's endpoint; any exception is swallowed so teardown and Dispose
            // carry on.
            try
            {
                _serviceBus.Send(new NetworkingNodeDisconnect { node_id = _serviceBus.Endpoint });
            }
            catch
            {
                //good
            }
        }

        private void HandleMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
            if (!IsProgramming)
            {
                return;
            }

            var naming = new PeerNaming();
            // Fails only when PeerNaming.Contains matches the lost id against the connected device
            // node.
            if (naming.Contains(RemoteDeviceNode, message.Id))
            {
                ProgrammingFail(G1BluetoothFirmwareFailureReason.DeviceTimeout);
            }
        }

        private void HandleNetworkingNodeDisconnect(IMessageArgs args, NetworkingNodeDisconnect message)
        {
            if (!IsProgramming)
            {
                return;
            }

            var naming = new PeerNaming();
            if (naming.Contains(RemoteDeviceNode, message.node_id))
            {
                ProgrammingFail(G1BluetoothFirmwareFailureReason.DeviceTimeout);
            }
        }
    }
}
