/*
 * Serves a G1 Bluetooth module to one connected service-bus endpoint: device discovery,
 * availability, configuration read and write, device info, log download and cancel, and firmware
 * programming. Most request handlers drop messages not sent by ConnectedEndPoint, start an
 * asynchronous call on the module obtained from BluetoothModuleFactory, and turn its callback into
 * a response sent back to ConnectedEndPoint through the base class's SendMessage. Log downloads
 * run as ITask objects kept in a locked list from start until their error or completion callback,
 * so cancel requests and Dispose can reach them. Each firmware request gets its own
 * G1FirmwareUpdater, held until it raises Disconnected, while a one-second timer rechecks the
 * module and notifies the peer when it disappears.
 */
using ELRONEX.Messaging;
using Elronex.AlphaService.Contracts;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.G1.Bt
{
    #region Using Directives

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Elronex.AlphaService.Messages;

    using Elronex.AlphaService.Messages.Internal;

    using Elronex.AlphaControl;

    using Elronex.Device.G1.Bt;

    using Elronex.Device.G1.Bt.Messages;

    using Elronex.Library;
    using IO.Bluetooth;

    using ELRONEX.Scba.G1;

    using Elronex.AlphaService.Networking.Peer;
#endregion

    #region Supporting Types

    public class G1BluetoothModule :
        BluetoothDeviceBase, IG1BluetoothModule
    {
        #region Private Fields

        /// <summary>
        /// Interface to the Bluetooth device.
        /// </summary>
        private readonly IBluetoothModule _bluetoothDevice;

        /// <summary>
        /// Running log downloads, locked on the list itself; a task is added before it starts and
        /// removed by its error or completion callback, so cancel requests and Dispose can reach
        /// it.
        /// </summary>
        private readonly List<ITask> _logDownloadTasks;
        /// <summary>
        /// Fires once right away and then every 1000 ms from construction on, whether or not a peer
        /// is connected; see DoAvailabilityTimerTimeout.
        /// </summary>
        private readonly Timer _availabilityTimer;
        /// <summary>
        /// Passed to each G1FirmwareUpdater that BeginFirmwareDownload creates.
        /// </summary>
        private readonly IServiceBusFactory _serviceBusFactory;

        #endregion

        #region Private Methods

        /// <summary>
        /// Separate from the base class's flag, so this class's cleanup also runs at most once
        /// before base.Dispose is called.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Firmware updaters in progress, locked on the list; one is added per firmware request and
        /// released when it raises Disconnected.
        /// </summary>
        private readonly IDisposableList<G1FirmwareUpdater> _inProgress = new DisposableList<G1FirmwareUpdater>();
        #endregion

        #region Constructors

        public G1BluetoothModule(IServiceBusFactory serviceBusFactory)
            : base(serviceBusFactory)
        {
            _serviceBusFactory = serviceBusFactory;
            // The module comes from BluetoothModuleFactory rather than the constructor arguments,
            // and every request handler works against this one instance.
            _bluetoothDevice = BluetoothModuleFactory.GetModule();
            _logDownloadTasks = new List<ITask>();
            // Started last, so the first callback already sees _bluetoothDevice set; it does
            // nothing until a peer connects.
            _availabilityTimer = new Timer(DoAvailabilityTimerTimeout, null, 0, 1000);
        }

        #endregion

        #region Methods

        public void ForceRefresh()
        {
            // The timer calls this and then reads IsAvailable, which comes straight from the
            // module.
            _bluetoothDevice.CheckForBluetoothModule();
        }

        public bool IsAvailable
        {
            get
            {
                return _bluetoothDevice.IsAvailable;
            }
        }

        protected override object CreateSuccessfulConnectResponse()
        {
            // Replies with this instance's Id as a byte array and the Connected state.
            return new ConnectToG1BluetoothModuleResponse
            {
                guid = Id.ToByteArray(),
                state = ConnectToDeviceState.Connected
            };
        }

        protected override void SubscribeToMessages(IServiceBus serviceBus)
        {
            // Registers on _serviceBus rather than the serviceBus argument; the base class passes
            // its own bus, so both are the same object.
            _serviceBus.Subscribe<G1BluetoothFindDevicesRequest>(ProcessFindBluetoothDevices)
                .Subscribe<G1BluetoothStateRequest>(ProcessStateRequest)
                .Subscribe<G1BluetoothWriteConfigRequest>(ProcessConfigWriteRequest)
                .Subscribe<G1BluetoothConfigRequest>(ProcessConfigDownloadRequest)
                .Subscribe<G1BluetoothDeviceInfoRequest>(ProcessDeviceInfoDownloadRequest)
                .Subscribe<G1BluetoothLogRequest>(ProcessLogRequest)
                .Subscribe<G1BluetoothLogCancelRequest>(ProcessLogCancelledRequest);
            // Firmware requests are registered separately and, unlike the others, are not filtered
            // by sender.
            _serviceBus.Subscribe<G1BluetoothFirmwareProgramRequest>(BeginFirmwareDownload);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool dispose)
        {
            if (!_disposed)
            {
                if (dispose)
                {
                    // Cancels every running log download under the lock; the tasks stay in the
                    // list, since only their callbacks remove them.
                    lock (_logDownloadTasks)
                    {
                        foreach (var t in _logDownloadTasks)
                        {
                            t.Cancel();
                        }
                    }
                    // The timer stops before base.Dispose runs, which then sends the node
                    // disconnect and disposes the bus.
                    _availabilityTimer.Dispose();
                }
            }
            _disposed = true;

            base.Dispose(dispose);
        }

        /// <summary>
        /// Processes the <see cref="G1BluetoothFindDevicesRequest"/> message.
        /// </summary>
        /// <param name="args">Message args for the message.</param>
        /// <param name="message">The message.</param>
        private void ProcessFindBluetoothDevices(IMessageArgs args, G1BluetoothFindDevicesRequest message)
        {
            // As in the other request handlers apart from BeginFirmwareDownload, messages not sent
            // by the connected endpoint are dropped, and all are dropped while nothing is
            // connected.
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }
            Logger.Info("Bluetooth Find Devices from endpoint: {0}", ConnectedEndPoint);
            if (HasServiceBus)
            {
                // DeviceFound runs for each device as it is found and DiscoveryCompleted runs at
                // the end; the request's serviceName is passed through as given.
                _bluetoothDevice.RefreshDevicesAsync(DeviceFound, DiscoveryCompleted,message.serviceName);
            }
        }

        /// <summary>
        /// Handles events raised when a new G1 is detected.
        /// </summary>
        /// <param name="device">The detected device.</param>
        private void DeviceFound(IBluetoothDeviceInfo device)
        {
            // Each device is reported on its own as soon as it is found, ahead of the final
            // complete response.
            var result = new G1BluetoothFoundDevicesResponse
                {
                    device = new G1BluetoothDevice
                        {
                            address = device.Address,
                            addressAsLong = (ulong)device.AddressAsLong,
                            name = device.Name
                        }
                };
            MessageQueueItem item = new MessageQueueItem
                    {
                        Message = result, 
                        ReceiverEndpoint = ConnectedEndPoint
                    };
            // A null receiver, meaning no endpoint is connected any more, is logged as
            // <broadcast>.
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            SendMessage(item);
        }

        /// <summary>
        /// Handles the discovery complete event.
        /// </summary>
        /// <param name="allFoundDevices">List of all devices found during discovery.</param>
        /// <param name="e">If an exception was throw during discovery, this
        /// holds the thrown exception, otherwise it's <see langword="null"/>.</param>
        private void DiscoveryCompleted(IEnumerable<IBluetoothDeviceInfo> allFoundDevices, Exception e)
        {
            // Status is Error whenever discovery threw, even though devices found before the
            // failure are still listed.
            var result = new G1BluetoothFindDevicesCompleteResponse
            {
                status = e == null ? OperationStatus.Success : OperationStatus.Error,
            };
            // Null entries are skipped; the long address is cast to ulong for the message, and
            // DeviceInfoWrapper casts it back to long.
            foreach (IBluetoothDeviceInfo info in allFoundDevices.Where(t => t != null))
            {
                result.AddDevicesItem(new G1BluetoothDevice
                     {
                         address = info.Address,
                         addressAsLong = (ulong) info.AddressAsLong,
                         name = info.Name
                     });
            }
            MessageQueueItem item = new MessageQueueItem
                    {
                        Message = result, 
                        ReceiverEndpoint = ConnectedEndPoint
                    };
           
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            SendMessage(item);
        }

        private void ProcessConfigDownloadRequest(IMessageArgs args, G1BluetoothConfigRequest message)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }
            Logger.Info("Bluetooth Download Config from endpoint: {0}", ConnectedEndPoint);
            if (HasServiceBus)
            {
                // The message's device description is wrapped as IBluetoothDeviceInfo, and the
                // result arrives later in ProcessConfigDownloaded.
                _bluetoothDevice.DownloadConfigFromDeviceAsync(new DeviceInfoWrapper(message.device), ProcessConfigDownloaded);
            }
        }

        private void ProcessConfigDownloaded(bool passed, SystemConfiguration config, Exception error)
        {
            var response = new G1BluetoothConfigResponse();
            // A false flag or an exception means failure. Status comes from the exception type:
            // TimeoutException gives Timeout, CouldNotConnectException gives CouldNotConnect, and
            // anything else, including a false flag with no exception, gives Error with an empty
            // errorMessage.
            if (passed == false || error != null)
            {
                if (error is TimeoutException)
                {
                    response.status = OperationStatus.Timeout;
                }
                else if (error is CouldNotConnectException)
                {
                    response.status = OperationStatus.CouldNotConnect;
                }
                else
                {
                    response.status = OperationStatus.Error;
                }
                response.errorMessage = error != null ? error.Message : string.Empty;
                Logger.ErrorException("Failed to download config", error);
            }
            else
            {
                response.status = OperationStatus.Success;
                // On success the configuration is sent as serialized bytes.
                response.serializedProto = config.GetBytes();
            }

            MessageQueueItem item = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            // The receiver is ConnectedEndPoint as it stands when the callback runs, so if the
            // peer disconnected meanwhile it is null.
            SendMessage(item);
        }

        private void ProcessConfigWriteRequest(IMessageArgs args, G1BluetoothWriteConfigRequest request)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }
            Logger.Info("Bluetooth Download Config from endpoint: {0}", ConnectedEndPoint);
            if (HasServiceBus)
            {
                SystemConfiguration config;
                try
                {
                    // The payload is parsed before any Bluetooth work; a parse failure goes
                    // through ProcessConfigWrote just like a failed upload, so the client still
                    // gets a response.
                    config = SystemConfiguration.ParseSystemConfiguration(request.serializedProto);
                }
                catch (Exception e)
                {
                    ProcessConfigWrote(false, e);
                    return;
                }
                _bluetoothDevice.UploadConfigToDeviceAsync(
                    new DeviceInfoWrapper(request.device),
                    config,
                    ProcessConfigWrote);
            }
        }

        private void ProcessConfigWrote(bool passed, Exception error)
        {
            var response = new G1BluetoothWriteConfigResponse();
            // Same status mapping as ProcessConfigDownloaded; a successful write carries no
            // payload.
            if (passed == false || error != null)
            {
                if (error is TimeoutException)
                {
                    response.status = OperationStatus.Timeout;
                }
                else if (error is CouldNotConnectException)
                {
                    response.status = OperationStatus.CouldNotConnect;
                }
                else
                {
                    response.status = OperationStatus.Error;
                }
                response.errorMessage = error != null ? error.Message : string.Empty;
                Logger.ErrorException("Failed to write config", error);
            }
            else
            {
                response.status = OperationStatus.Success;
            }
            MessageQueueItem item = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            SendMessage(item);
        }
        private void ProcessDeviceInfoDownloadRequest(IMessageArgs args, G1BluetoothDeviceInfoRequest request)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }
            Logger.Info("Bluetooth Download Device Info from endpoint: {0}", ConnectedEndPoint);
            if (HasServiceBus)
            {
                // The result arrives in ProcessDeviceInfoDownloaded.
                _bluetoothDevice.DownloadDeviceInfoFromDeviceAsync(
                    new DeviceInfoWrapper(request.device), ProcessDeviceInfoDownloaded);
            }
        }

        /// <summary>
        /// Same failure mapping as the configuration download; on success the device info is sent
        /// as its serialized bytes.
        /// </summary>
        private void ProcessDeviceInfoDownloaded(bool passed, DeviceInfo info, Exception error)
        {
            var response = new G1BluetoothDeviceInfoResponse();
            if (passed == false || error != null)
            {
                if (error is TimeoutException)
                {
                    response.status = OperationStatus.Timeout;
                }
                else if (error is CouldNotConnectException)
                {
                    response.status = OperationStatus.CouldNotConnect;
                }
                else
                {
                    response.status = OperationStatus.Error;
                }
                response.errorMessage = error != null ? error.Message : string.Empty;
                Logger.ErrorException("Failed to get download device info", error);
            }
            else
            {
                response.status = OperationStatus.Success;
                response.serializedProto = info.GetBytes();
            }

            MessageQueueItem item = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            SendMessage(item);
        }

        private void ProcessStateRequest(IMessageArgs args, G1BluetoothStateRequest request)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }
            if (HasServiceBus)
            {
                // Answered at once from _bluetoothDevice.IsAvailable, without starting any
                // asynchronous operation.
                var response = new G1BluetoothStateResponse
                { 
                    deviceAvailable = _bluetoothDevice.IsAvailable 
                };

                MessageQueueItem item = new MessageQueueItem
	            {
                    Message = response, 
                    ReceiverEndpoint = ConnectedEndPoint
	            };
                Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
                SendMessage(item);
            }
        }

        /// <summary>
        /// Processes the <see cref="G1BluetoothLogRequest"/> message.
        /// </summary>
        /// <param name="args">Message args for the message.</param>
        /// <param name="request">The message.</param>
        internal void ProcessLogRequest(IMessageArgs args, G1BluetoothLogRequest request)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }
            Logger.Info($"Bluetooth Log Download Request from endpoint: {ConnectedEndPoint}; SkipSetTime: {request.SkipSetTime}");
            if (HasServiceBus)
            {
                // With SkipSetTime the download starts at once; otherwise the device clock is set
                // first and the download starts from the SetTime callback.
                if (request.SkipSetTime)
                {
                    ExecuteDownloadLogTask(request);
                }
                else
                {
                    _bluetoothDevice.SetTime(new DeviceInfoWrapper(request.device), (b, exception) =>
                    {
                        if (exception != null)
                        {
                            Logger.ErrorException("Failed to set time", exception);
                        }
                        else if (b == false)
                        {
                            Logger.Error("Failed to set time for unknown reason");
                        }
                        else
                        {
                            Logger.Info("Time correctly set");
                        }
                        // The download runs whatever the set-time outcome, and failures are only
                        // logged: for example, an exception is logged as an error and the log is
                        // still fetched.
                        ExecuteDownloadLogTask(request);
                    });
                }
            }
        }

        /// <summary>
        /// Executes a <see cref="G1BluetoothLogRequest"/> task.
        /// </summary>
        /// <param name="request"></param>
        internal virtual void ExecuteDownloadLogTask(G1BluetoothLogRequest request)
        {
            // The client's request id bytes become the Guid given to the task; cancel requests
            // look tasks up by TaskId, and responses carry TaskId as bytes.
            ITask task = _bluetoothDevice.DownloadLogTask(
                new DeviceInfoWrapper(request.device),
                new Guid(request.requestId),
                TocReceived,
                BlockReceived,
                LogDownloadError,
                LogDownloadCompleted);
            // Added under the lock before ExecuteAsync, so a cancel request or an early error or
            // completion callback finds it in the list.
            lock (_logDownloadTasks)
            {
                _logDownloadTasks.Add(task);
            }
            // The table of contents, each page and the final outcome are reported through the four
            // callbacks passed above.
            task.ExecuteAsync();
        }

        /// <summary>
        /// Processes the <see cref="G1BluetoothLogCancelRequest"/> 
        /// message.
        /// </summary>
        /// <param name="args">Message args for the message.</param>
        /// <param name="request">The message.</param>
        private void ProcessLogCancelledRequest(IMessageArgs args, G1BluetoothLogCancelRequest request)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }
            Logger.Info("Bluetooth Log Cancel Request from endpoint: {0}", ConnectedEndPoint);
            if (HasServiceBus)
            {
                // A request id that is not 16 bytes makes the Guid constructor throw before the
                // lock is taken.
                var requestId = new Guid(request.requestId);
                lock(_logDownloadTasks)
                {
                    foreach (var t in _logDownloadTasks)
                    {
                        // Only the first task with that id is cancelled, and it stays in the list;
                        // it leaves only when LogDownloadError or LogDownloadCompleted runs for
                        // it.
                        if (t.TaskId == requestId)
                        {
                            t.Cancel();
                            break;
                        }
                    }
                }
            }
        }

        private void TocReceived(ITask task, IToC toc)
        {
            // The page count is the number of blocks in the table of contents, and pageSize is its
            // block size; for example, 12 blocks give numberOfPages 12.
            var response = new G1BluetoothLogToCResponse
            {
                numberOfPages = (uint)toc.Blocks.Count(), 
                pageSize = toc.BlockSize, 
                requestId = task.TaskId.ToByteArray()
            };
            MessageQueueItem item = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            SendMessage(item);
        }

        private void BlockReceived(ITask task, IBlock block)
        {
            // Each block goes out as one page, numbered by its BlockNumber and tagged with the
            // task id, as in the table-of-contents response.
            var response = new G1BluetoothLogPageResponse
            {
                requestId = task.TaskId.ToByteArray(),
                data = block.Data,
                pageNumber =(uint) block.BlockNumber,
            };
            MessageQueueItem item = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            SendMessage(item);
        }

        private void LogDownloadError(ITask task, Exception e)
        {
            // An error ends the download with a completed message whose status names the cause:
            // Timeout for TimeoutException, Cancelled for OperationCanceledException, and Error
            // otherwise.
            var response = new G1BluetoothLogCompleted { requestId = task.TaskId.ToByteArray() };
            if (e is TimeoutException)
            {
                response.status = OperationStatus.Timeout;
            }
            else if (e is OperationCanceledException)
            {
                response.status = OperationStatus.Cancelled;
            }
            else
            {
                response.status = OperationStatus.Error;
            }
            MessageQueueItem item = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            SendMessage(item);
            // The task is removed after its final message is sent, under the same lock that cancel
            // requests and Dispose use.
            lock (_logDownloadTasks)
            {
                _logDownloadTasks.Remove(task);
            }
        }

        private void LogDownloadCompleted(ITask task)
        {
            // Success ends the download with the same message type as an error, so each request
            // gets one final completed message on either path.
            var response = new G1BluetoothLogCompleted
            {
                requestId = task.TaskId.ToByteArray(), status = OperationStatus.Success
            };
            MessageQueueItem item = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };
            Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
            SendMessage(item);
            lock (_logDownloadTasks)
            {
                _logDownloadTasks.Remove(task);
            }
        }

        /// <summary>
        /// Each firmware request gets its own G1FirmwareUpdater; unlike the other handlers, there
        /// is no check against ConnectedEndPoint.
        /// </summary>
        private void BeginFirmwareDownload(IMessageArgs args, G1BluetoothFirmwareProgramRequest request)
        {
            // Ignores requests broadcast to every endpoint.
            if (args.IsFor == Receiver.All) return;
            try
            {
                // The request's device list is copied, so the updater gets its own list.
                List<G1BluetoothDevice> thisSetsDevices = new List<G1BluetoothDevice>(request.device);

                G1FirmwareUpdater updater = new G1FirmwareUpdater(
                    _serviceBusFactory,
                    request,
                    thisSetsDevices);
                // Added before connecting, so the updater is already tracked when its Disconnected
                // event fires.
                lock (_inProgress)
                {
                    _inProgress.Add(updater);
                }
                updater.Disconnected += DeviceDisconnected;
                // The connection goes to the request's sender, not to ConnectedEndPoint.
                updater.ConnectToEndpoint(args.Sender);
            }
            catch (Exception exception)
            {
                // On failure, the error response goes to ConnectedEndPoint, which need not be the
                // request's sender, and carries the request id as received.
                Logger.FatalException(
                    $"Error creating updater for request {new Guid(request.requestId)}",
                    exception);
                var response = new G1BluetoothFirmwareProgramResponse
                {
                    requestId = request.requestId, 
                    status = OperationStatus.Error
                };
                var item = new MessageQueueItem
                {
                    Message = response, 
                    ReceiverEndpoint = ConnectedEndPoint
                };
                Logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);
                SendMessage(item);
            }
        }

        /// <summary>
        /// Only G1FirmwareUpdater senders are handled; the handler is detached before the updater
        /// is released through _inProgress.Dispose under the lock.
        /// </summary>
        private void DeviceDisconnected(object sender, EventArgs args)
        {
            var updater = sender as G1FirmwareUpdater;
            if (updater != null)
            {
                updater.Disconnected -= DeviceDisconnected;
                lock (_inProgress)
                {
                    _inProgress.Dispose(updater);
                }
            }
        }

        private void DoAvailabilityTimerTimeout(object state)
        {
            // Any exception is swallowed, so a failing check does not escape the timer callback.
            try
            {
                // Runs on every tick but does nothing until a peer is connected; then it rechecks
                // the module and, if the module is gone, tells the peer the node disconnected.
                if (_bluetoothDevice != null && 
                    !string.IsNullOrEmpty(ConnectedEndPoint))
                {
                    ForceRefresh();
                    if (IsAvailable == false)
                    {
                        // SendNodeDisconnect does not clear ConnectedEndPoint, so unless a
                        // disconnect handler clears it, the notice is sent again on each tick
                        // while the module stays unavailable.
                        SendNodeDisconnect();
                    }
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Wraps around the Elronex.Device.G1.Bt.Messages.G1BluetoothDevice class.
        /// </summary>
        public class DeviceInfoWrapper : IBluetoothDeviceInfo
        {
            /// <summary>
            /// Adapts a device from a request message to IBluetoothDeviceInfo for the module calls,
            /// casting the ulong address back to long.
            /// </summary>
            public DeviceInfoWrapper(G1BluetoothDevice device)
            {
                Name = device.name;
                Address = device.address;
                AddressAsLong = (long)device.addressAsLong;
            }

            /// <inheritdoc/>
            public string Name { get; private set; }

            /// <inheritdoc/>
            public string Address { get; private set; }

            /// <inheritdoc/>
            public long AddressAsLong { get; private set; }
        }
    }
    #endregion
} 
