/*
 * Relays service-bus requests from one connected endpoint to a Bluetooth module and sends each
 * result back to that endpoint as a response message. Most handlers drop messages whose sender is
 * not ConnectedEndPoint, start an asynchronous operation on the module taken once from the
 * factory, and let a completion callback turn the outcome into a status-coded response. Log
 * downloads are kept in a locked list so a cancel request or Dispose can reach them, and the
 * completion and error callbacks remove them. Firmware updaters are held in _inProgress until they
 * raise Disconnected. A one-second timer re-checks the module and sends a node disconnect while it
 * is unavailable.
 */
namespace Elronex.AlphaService.M1.Bt
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using IO.Bluetooth;

    using Elronex.AlphaService.Contracts;
    using Elronex.AlphaService.Messages;
    using Elronex.Device.M1.Bt;
    using Elronex.Device.M1.Bt.Messages;
    using Elronex.Library;
    using Elronex.ServiceBus;

    using IDataLogData = Elronex.Device.M1.Bt.IDataLogData;
    using IDataLogInfo = Elronex.Device.M1.Bt.IDataLogInfo;
    using SystemConfiguration = ELRONEX.Scba.M1.SystemConfiguration;
    using ExtendedDeviceInfo = ELRONEX.Scba.M1.ExtendedDeviceInfo;
    using DeviceInfo = ELRONEX.Messaging.DeviceInfo;
    using M1StorageAccessWriteRequest = Elronex.Device.M1.Bt.M1StorageAccessWriteRequest;
    using OperationCanceledException = System.OperationCanceledException;
    using OperationStatus = Elronex.Device.M1.Bt.Messages.OperationStatus;
    using CouldNotConnectException = Elronex.Device.M1.Bt.CouldNotConnectException;
    using UtcTimeUnix = ELRONEX.UtcTimeUnix;

    /// <summary>
    /// Service-bus node for the Bluetooth module; request handling and the connection lifecycle
    /// come from BluetoothDeviceBase, and this class adds the message handlers and module plumbing.
    /// </summary>
    public class M1BluetoothModule : BluetoothDeviceBase, IM1BluetoothModule
    {
        /// <summary>
        /// Kept so each firmware updater can be built with the same factory this node uses.
        /// </summary>
        private readonly IBluetoothModuleFactory _bluetoothModuleFactory;
        /// <summary>
        /// The one module instance that serves every discovery, config, setting, info, reset and
        /// log operation of this node.
        /// </summary>
        private readonly IBluetoothModule _bluetoothDevice;
        /// <summary>
        /// Log downloads that have been started and not yet reported as finished; every access is
        /// done under a lock on the list itself.
        /// </summary>
        private readonly List<ITask> _logDownloadTasks;
        /// <summary>
        /// Periodic availability check; it is disposed in Dispose(true).
        /// </summary>
        private readonly Timer _availabilityTimer;
        /// <summary>
        /// Passed on to each M1FirmwareUpdater so it can open its own service-bus connection.
        /// </summary>
        private readonly IServiceBusFactory _serviceBusFactory;
        /// <summary>
        /// Firmware updaters that are still running; guarded by locking the list, and each one
        /// leaves it through DeviceDisconnected.
        /// </summary>
        private readonly IDisposableList<M1FirmwareUpdater> _inProgress = new DisposableList<M1FirmwareUpdater>();

        /// <summary>
        /// Set once the first Dispose call has done its cleanup, so later calls skip the cancel and
        /// timer steps.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Uses a default BluetoothModuleFactory when the caller does not supply one.
        /// </summary>
        public M1BluetoothModule(IServiceBusFactory serviceBusFactory)
            : this(serviceBusFactory, new BluetoothModuleFactory())
        {
        }

        public M1BluetoothModule(IServiceBusFactory serviceBusFactory, IBluetoothModuleFactory bluetoothModuleFactory)
            : base(serviceBusFactory)
        {
            this._serviceBusFactory = serviceBusFactory;
            this._bluetoothModuleFactory = bluetoothModuleFactory;
            // The module is fetched once here, so the whole lifetime of the node uses the same
            // instance.
            this._bluetoothDevice = this._bluetoothModuleFactory.GetModule();
            this._logDownloadTasks = new List<ITask>();
            // Due time 0 makes the first check run right away on a thread-pool thread, then every
            // 1000 ms; until a peer is connected, the callback does nothing because
            // ConnectedEndPoint is empty.
            this._availabilityTimer = new Timer(this.DoAvailabilityTimerTimeout, null, 0, 1000);
        }

        /// <summary>
        /// Adapts the M1BluetoothDevice record carried in a request to IBluetoothDeviceInfo, which
        /// the module's async calls take.
        /// </summary>
        public class DeviceInfoWrapper : IBluetoothDeviceInfo
        {
            public string Name { get; private set; } 
            public string Address { get; private set; } 
            public long AddressAsLong { get; private set; }

            public DeviceInfoWrapper(M1BluetoothDevice device)
            {
                this.Name = device.name; 
                this.Address = device.address; 
                // The explicit ulong-to-long cast keeps all 64 bits in an unchecked context, so
                // the (ulong) casts in DeviceFound and DiscoveryCompleted give back the same
                // address value.
                this.AddressAsLong = (long)device.addressAsLong; 
            }

            /// <summary>
            /// Two different wrappers count as equal when their hash codes match; the hash code is
            /// built from Address, AddressAsLong and Name.
            /// </summary>
            public bool Equals(DeviceInfoWrapper other)
            {
                if (ReferenceEquals(other, null))
                {
                    return false;
                }
                if (ReferenceEquals(this, other))
                {
                    return true;
                }
                // Calls static object.Equals on the two boxed ints, which is true exactly when the
                // two hash codes are the same number.
                return Equals(other.GetHashCode(), this.GetHashCode());
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(obj, null))
                {
                    return false;
                }
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                // Exact type check, so an instance of a derived type never equals a
                // DeviceInfoWrapper.
                if (obj.GetType() != typeof(DeviceInfoWrapper))
                {
                    return false;
                }
                return this.Equals((DeviceInfoWrapper)obj);
            }

            /// <summary>
            /// Static object.Equals handles nulls: two nulls are equal, one null is not, and
            /// otherwise it calls the overridden Equals(object).
            /// </summary>
            public static bool operator ==(DeviceInfoWrapper left, DeviceInfoWrapper right)
            {
                return Equals(left, right);
            }

            public static bool operator !=(DeviceInfoWrapper left, DeviceInfoWrapper right)
            {
                return !Equals(left, right);
            }

            /// <summary>
            /// Mixes the three fields with the multiplier 397. Example: Address null, AddressAsLong
            /// 5, Name null gives 0, then (0*397)^5 = 5, then (5*397)^0 = 1985.
            /// </summary>
            public override int GetHashCode()
            {
                // Products larger than an int wrap instead of throwing OverflowException.
                unchecked
                {
                    var hashCode = (this.Address != null ? this.Address.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ this.AddressAsLong.GetHashCode();
                    hashCode = (hashCode * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }

        /// <summary>
        /// Asks the module to probe for its hardware again; the availability timer calls this on
        /// every tick.
        /// </summary>
        public void ForceRefresh()
        {
            this._bluetoothDevice.CheckForBluetoothModule();
        }

        public bool IsAvailable
        {
            get { return this._bluetoothDevice.IsAvailable; }
        }

        /// <summary>Create the response to be sent back if the SCU successfully connects to us.</summary>
        /// <returns>The response message object.</returns>
        protected override object CreateSuccessfulConnectResponse()
        {
            // The reply carries this node's Id as bytes, so the peer learns which node accepted
            // the connection.
            return new ConnectToM1BluetoothModuleResponse { guid = this.Id.ToByteArray(), state = ConnectToDeviceState.Connected };
        }

        /// <summary>
        /// Maps each request type to its one handler; all responses go out through SendMessage on
        /// the base class.
        /// </summary>
        protected override void SubscribeToMessages(IServiceBus serviceBus)
        {
            serviceBus.Subscribe<M1BluetoothFindDevicesRequest>(this.ProcessFindBluetoothDevices);
            serviceBus.Subscribe<M1BluetoothStateRequest>(this.ProcessStateRequest);
            serviceBus.Subscribe<M1BluetoothWriteConfigRequest>(this.ProcessConfigWriteRequest);
            serviceBus.Subscribe<M1StorageAccessWriteRequest>(this.ProcessSettingWriteRequest);
            serviceBus.Subscribe<M1BluetoothConfigRequest>(this.ProcessConfigDownloadRequest);
            serviceBus.Subscribe<M1BluetoothDeviceInfoExtendedRequest>(this.ProcessDeviceInfoDownloadRequest);
            serviceBus.Subscribe<M1BluetoothLogRequest>(this.ProcessLogRequest);
            serviceBus.Subscribe<M1BluetoothLogCancelRequest>(this.ProcessLogCancelledRequest);
            serviceBus.Subscribe<M1BluetoothFirmwareProgramRequest>(this.BeginFirmwareDownload);
            serviceBus.Subscribe<M1BluetoothResetServiceTimeRequest>(this.ProcessResetServiceTimeRequest);
        }

        /// <summary>Destroy/free/release resources.</summary>
        /// <param name="dispose">Whether to dispose resources or not.</param>
        protected override void Dispose(bool dispose)
        {
            // Only the first call cancels downloads and stops the timer, but base.Dispose still
            // runs on every call.
            if (!this._disposed)
            {
                if (dispose)
                {
                    // Uses the same lock as the add and remove calls, so the list does not change
                    // while it is enumerated.
                    lock (this._logDownloadTasks)
                    {
                        // Each tracked download is asked to cancel; entries are not removed here.
                        foreach (ITask task in this._logDownloadTasks)
                        {
                            task.Cancel();
                        }
                    }

                    // Stops the periodic check, so no node disconnect is sent after disposal.
                    this._availabilityTimer.Dispose();
                }

                this._disposed = true;
            }

            base.Dispose(dispose);
        }

        /// <summary>
        /// Starts device discovery; results stream back one device at a time, followed by one
        /// completion message.
        /// </summary>
        private void ProcessFindBluetoothDevices(IMessageArgs args, M1BluetoothFindDevicesRequest message)
        {
            // A request from any endpoint other than the connected one is dropped with no reply.
            if (!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }

            Logger.Info("Bluetooth Find Devices from endpoint: {0}", this.ConnectedEndPoint);

            // With no service bus, nothing is started and no reply is sent.
            if (this.HasServiceBus)
            {
                // DeviceFound runs for each device as it is found, and DiscoveryCompleted runs
                // once at the end; serviceName from the request is passed on unchanged.
                this._bluetoothDevice.RefreshDevicesAsync(this.DeviceFound, this.DiscoveryCompleted, message.serviceName);
            }
        }

        /// <summary>
        /// Sends each discovered device to the connected endpoint as soon as the module reports it.
        /// </summary>
        private void DeviceFound(IBluetoothDeviceInfo device)
        {
            var response = new M1BluetoothFoundDevicesResponse
            {
                device = new M1BluetoothDevice
                {
                    address = device.Address,
                    addressAsLong = (ulong)device.AddressAsLong,
                    name = device.Name
                }
            };

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            // The trace prints "<broadcast>" when the receiver endpoint is null.
            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Any non-null exception turns the status into Failure, but the devices found so far are
        /// still listed in the reply.
        /// </summary>
        private void DiscoveryCompleted(IEnumerable<IBluetoothDeviceInfo> allFoundDevices, Exception e)
        {
            var response = new M1BluetoothFindDevicesCompleteResponse
            {
                status = (null == e) ? OperationStatus.Success : OperationStatus.Failure
            };

            // Null entries are skipped; allFoundDevices itself has to be non-null, or Where
            // throws.
            foreach (var device in allFoundDevices.Where(t => t != null))
            {
                response.AddDevicesItem(new M1BluetoothDevice { address = device.Address, addressAsLong = (ulong)device.AddressAsLong, name = device.Name });
            }

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Reads configuration, time, hours under pressure and the pressure alarm from the device
        /// named in the request; the reply comes from ProcessConfigDownloaded.
        /// </summary>
        private void ProcessConfigDownloadRequest(IMessageArgs args, M1BluetoothConfigRequest message)
        {
            if(!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }

            this.Logger.Info("Bluetooth Download Config from endpoint: {0}", this.ConnectedEndPoint);
            if (this.HasServiceBus)
            {
                this._bluetoothDevice.DownloadConfigFromDeviceAsync(new DeviceInfoWrapper(message.device), this.ProcessConfigDownloaded);
            }
        }

        /// <summary>
        /// Maps the outcome to a status: TimeoutException gives TimedOut, CouldNotConnectException
        /// gives CouldNotConnect, and any other failure gives Failure. Example: passed false with a
        /// null error gives Failure with an empty errorMessage.
        /// </summary>
        private void ProcessConfigDownloaded(bool passed, SystemConfiguration config,  UtcTimeUnix utcTimeUnix, int hoursUnderPressure, double systemPressureAlarm, Exception error)
        {
            var response = new M1BluetoothConfigResponse();
            // passed true with a non-null error still takes the failure branch.
            if (!passed || error != null)
            {
                if (error is TimeoutException)
                {
                    response.status = OperationStatus.TimedOut;
                }
                else if (error is CouldNotConnectException)
                {
                    response.status = OperationStatus.CouldNotConnect;
                }
                else
                {
                    response.status = OperationStatus.Failure;
                }
                response.errorMessage = error != null ? error.Message : string.Empty;
                this.Logger.ErrorException("Failed to download config", error);
            }
            else
            {
                response.status = OperationStatus.Success;
                // The payload is filled in only on success; a failure reply carries just the
                // status and errorMessage.
                response.serializedConfigProto = config.GetBytes();
                response.serializedTimeProto = utcTimeUnix.GetBytes();
                response.hoursUnderPressure = hoursUnderPressure;
                response.systemPressureAlarm = systemPressureAlarm;
            }

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Parses the serialized configuration and time before anything is sent to the device.
        /// </summary>
        private void ProcessConfigWriteRequest(IMessageArgs args, M1BluetoothWriteConfigRequest request)
        {
            if (!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }

            this.Logger.Info("Bluetooth Download Config from endpoint: {0}", this.ConnectedEndPoint);
            if (this.HasServiceBus)
            {
                SystemConfiguration systemConfiguration;
                UtcTimeUnix time;
                try {
                    systemConfiguration = SystemConfiguration.ParseSystemConfiguration(request.serializedConfigProto);
                    time = UtcTimeUnix.ParseUtcTimeUnix(request.serializedTimeProto);
                }
                catch (Exception e) {
                    this.ProcessConfigWrote(false, e);
                    return;
                }
                Logger.Info($"ProcessConfigWriteRequest systemPressureAlarm={request.systemPressureAlarm}; hoursUnderPressure={request.hoursUnderPressure}");
                // ProcessConfigWrote receives the device's result and replies to the connected
                // endpoint.
                this._bluetoothDevice.UploadConfigToDeviceAsync(new DeviceInfoWrapper(request.device), systemConfiguration, time, request.hoursUnderPressure, request.systemPressureAlarm,this.ProcessConfigWrote);
            }
        }

        /// <summary>
        /// Uses the same status mapping as the other completion callbacks; a success reply carries
        /// only the status.
        /// </summary>
        private void ProcessConfigWrote(bool passed, Exception error)
        {
            var response = new M1BluetoothWriteConfigResponse();
            if (!passed || error != null)
            {
                if (error is TimeoutException)
                {
                    response.status = OperationStatus.TimedOut;
                }
                else if (error is CouldNotConnectException)
                {
                    response.status = OperationStatus.CouldNotConnect;
                }
                else
                {
                    response.status = OperationStatus.Failure;
                }
                response.errorMessage = error != null ? error.Message : string.Empty;
                this.Logger.ErrorException("Failed to write config", error);
            }
            else
            {
                response.status = OperationStatus.Success;
            }

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Writes one storage setting to the device at the address given in the request.
        /// </summary>
        private void ProcessSettingWriteRequest(IMessageArgs args, M1StorageAccessWriteRequest storageAccessSetRequest)
        {
            if (!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }

            this.Logger.Info("Bluetooth Upload Setting to endpoint: {0}", this.ConnectedEndPoint);
            if (this.HasServiceBus)
            {
                this._bluetoothDevice.UploadSettingToDeviceAsync(storageAccessSetRequest.Address, storageAccessSetRequest, this.ProcessSettingWrote);
            }
        }

        /// <summary>
        /// Replies with M1BluetoothWriteConfigResponse, the same type a config write produces, so
        /// the client sees one response type for both kinds of write.
        /// </summary>
        private void ProcessSettingWrote(bool passed, Exception error)
        {
            Logger.Info(string.Format("ProcessSettingWrote passed={0} error?{1}", passed, error));
            var response = new M1BluetoothWriteConfigResponse();
            if (!passed || error != null)
            {
                if (error is TimeoutException)
                {
                    response.status = OperationStatus.TimedOut;
                }
                else if (error is CouldNotConnectException)
                {
                    response.status = OperationStatus.CouldNotConnect;
                }
                else
                {
                    response.status = OperationStatus.Failure;
                }
                response.errorMessage = error != null ? error.Message : string.Empty;
                // Logs the exception as formatted text, not through ErrorException as the other
                // callbacks do.
                this.Logger.Error(string.Format("Failed to write config: {0}", error));
            }
            else
            {
                response.status = OperationStatus.Success;
            }

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Asks the device for the info named by requestedDeviceInfo; the reply is built in
        /// ProcessDeviceInfoDownloaded.
        /// </summary>
        private void ProcessDeviceInfoDownloadRequest(IMessageArgs args, M1BluetoothDeviceInfoExtendedRequest request)
        {
            if (!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }

            this.Logger.Info("Bluetooth Download Device Info from endpoint: {0}", this.ConnectedEndPoint);
            if(this.HasServiceBus)
            {
                this._bluetoothDevice.DownloadDeviceInfoFromDeviceAsync(new DeviceInfoWrapper(request.device), request.requestedDeviceInfo, this.ProcessDeviceInfoDownloaded);
            }
        }

        /// <summary>
        /// On success, either serialized field stays unset when its object is null, so a success
        /// reply may carry one, both or neither.
        /// </summary>
        private void ProcessDeviceInfoDownloaded(bool passed, DeviceInfo info, ExtendedDeviceInfo extendedInfo, Exception error)
        {
            var response = new M1BluetoothDeviceInfoExtendedResponse();
            if(!passed ||  error != null)
            {
                if(error is TimeoutException)
                {
                    response.status = OperationStatus.TimedOut;
                }
                else if (error is CouldNotConnectException)
                {
                    response.status = OperationStatus.CouldNotConnect;
                }
                else
                {
                    response.status = OperationStatus.Failure;
                }
                response.errorMessage = error != null ? error.Message : string.Empty;
                this.Logger.ErrorException("Failed to get device info", error);
            }
            else
            {
                response.status = OperationStatus.Success;
                if(info != null)
                {
                    response.serializedDeviceInfoProto = info.GetBytes();
                }
                if (extendedInfo != null)
                {
                    response.serializedExtendedDeviceInfoProto = extendedInfo.GetBytes();
                }
            }

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Resets the service time on the device named in the request; ProcessServiceTimeResetted
        /// sends the reply.
        /// </summary>
        private void ProcessResetServiceTimeRequest(IMessageArgs args, M1BluetoothResetServiceTimeRequest request)
        {
            if (!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }

            this.Logger.Info("Bluetooth reset service time from endpoint: {0}", this.ConnectedEndPoint);
            if (this.HasServiceBus)
            {
                this._bluetoothDevice.ResetServiceTimeAsync(new DeviceInfoWrapper(request.device), this.ProcessServiceTimeResetted);
            }
        }

        /// <summary>
        /// Same status mapping as the other callbacks; a success reply carries no data.
        /// </summary>
        private void ProcessServiceTimeResetted(bool passed, Exception error)
        {
            var response = new M1BluetoothResetServiceTimeResponse();
            if (!passed || error != null)
            {
                if (error is TimeoutException)
                {
                    response.status = OperationStatus.TimedOut;
                }
                else if (error is CouldNotConnectException)
                {
                    response.status = OperationStatus.CouldNotConnect;
                }
                else
                {
                    response.status = OperationStatus.Failure;
                }
                response.errorMessage = error != null ? error.Message : string.Empty;
                this.Logger.ErrorException("Failed to reset service time", error);
            }
            else
            {
                response.status = OperationStatus.Success;
            }

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Answered at once from the module's current IsAvailable value, with no device round trip.
        /// </summary>
        private void ProcessStateRequest(IMessageArgs args, M1BluetoothStateRequest request)
        {
            if (!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }

            if (this.HasServiceBus)
            {
                var response = new M1BluetoothStateResponse
                {
                    deviceAvailable = this._bluetoothDevice.IsAvailable
                };

                var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

                this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
                this.SendMessage(queueItem);
            }
        }

        /// <summary>
        /// Sets the device clock first and starts the log download in the callback, whatever the
        /// result of setting the time.
        /// </summary>
        private void ProcessLogRequest(IMessageArgs args, M1BluetoothLogRequest request)
        {
            if (!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }

            this.Logger.Info("Bluetooth Log Download Request from endpoint: {0}", this.ConnectedEndPoint);

            if (this.HasServiceBus)
            {
                this._bluetoothDevice.SetTimeAsync(new DeviceInfoWrapper(request.device), (bool b, Exception exception) =>
                {
                    // A time-setting failure is only logged; the download still goes ahead.
                    if (exception != null)
                    {
                        Logger.ErrorException("Failed to set time", exception);
                    }
                    else if (!b)
                    {
                        Logger.Error("Failed to set time for unknown reason");
                    }
                    else
                    {
                        Logger.Info("Time correctly set");
                    }
                    // requestId becomes the Guid of the new task; a byte array that is not 16
                    // bytes long makes the Guid constructor throw inside this callback.
                    var logDownloadTask = this._bluetoothDevice.DownloadLogTask(
                (new DeviceInfoWrapper(request.device)),
                new Guid(request.requestId),
                this.LogInfoReceived,
                this.LogDataReceived,
                this.LogDownloadError,
                this.LogDownloadCompleted);

                    // The task is registered before ExecuteAsync, so a cancel request, Dispose or
                    // the remove in a finish callback can already find it.
                    lock (this._logDownloadTasks)
                    {
                        this._logDownloadTasks.Add(logDownloadTask);
                    }

                    logDownloadTask.ExecuteAsync();
                });

            }
            
        }

        /// <summary>
        /// Cancels the first tracked download whose TaskId equals the requested id; an unknown id
        /// is ignored, and no reply is sent from here.
        /// </summary>
        private void ProcessLogCancelledRequest(IMessageArgs args, M1BluetoothLogCancelRequest request)
        {
            if (!args.Sender.Equals(this.ConnectedEndPoint)) return;

            this.Logger.Info("Bluetooth Log Cancel Request from endpoint: {0}", this.ConnectedEndPoint);

            if (this.HasServiceBus)
            {
                Guid taskId = new Guid(request.requestId);
                lock (this._logDownloadTasks)
                {
                    foreach (ITask task in this._logDownloadTasks)
                    {
                        if (task.TaskId == taskId)
                        {
                            task.Cancel();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First message of a download: reports the log size, tagged with the task id so the client
        /// can match later blocks.
        /// </summary>
        private void LogInfoReceived(ITask task, IDataLogInfo info)
        {
            var response = new M1BluetoothLogInfoResponse()
            {
                size = info.Size,
                requestId = task.TaskId.ToByteArray()
            };

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Forwards each data block with its block number and the task id.
        /// </summary>
        private void LogDataReceived(ITask task, IDataLogData data)
        {
            var response = new M1BluetoothLogDataResponse()
            {
                requestId = task.TaskId.ToByteArray(),
                data = data.Data,
                dataBlock = data.BlockNumber
            };

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
        }

        /// <summary>
        /// Ends a download with a completion message whose status is TimedOut, Cancelled or
        /// Failure. CouldNotConnectException falls under Failure here, and no errorMessage is set.
        /// </summary>
        private void LogDownloadError(ITask task, Exception e)
        {
            var response = new M1BluetoothLogCompleted()
            {
                requestId = task.TaskId.ToByteArray(),
            };

            if (e is TimeoutException)
            {
                response.status = OperationStatus.TimedOut;
            }
            else if (e is OperationCanceledException)
            {
                response.status = OperationStatus.Cancelled;
            }
            else
            {
                response.status = OperationStatus.Failure;
            }

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
            
            // The task is removed only after the final message is sent; it is no longer
            // cancellable after that.
            lock(this._logDownloadTasks)
            {
                this._logDownloadTasks.Remove(task);
            }
        }

        /// <summary>
        /// Success counterpart of LogDownloadError: sends the final message, then stops tracking
        /// the task.
        /// </summary>
        private void LogDownloadCompleted(ITask task)
        {
            var response = new M1BluetoothLogCompleted()
            {
                requestId = task.TaskId.ToByteArray(),
                status = OperationStatus.Success            
            };

            var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

            this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
            this.SendMessage(queueItem);
            
            lock(this._logDownloadTasks)
            {
                this._logDownloadTasks.Remove(task);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one filters on args.IsFor rather than ConnectedEndPoint,
        /// and each request gets its own updater connected to the request's sender.
        /// </summary>
        private void BeginFirmwareDownload(IMessageArgs args, M1BluetoothFirmwareProgramRequest request)
        {
            if (args.IsFor == Receiver.Other)
            {
                return;
            }

            try
            {
                M1FirmwareUpdater.M1FirmwareUpdaterModes mode = M1FirmwareUpdater.M1FirmwareUpdaterModes.FirmwareUpdate;
                // The LRR update type is tested before the LRR step-3 type; any other request type
                // keeps the plain FirmwareUpdate mode.
                if (request is M1BluetoothLrrUpdateRequest)
                {
                    // must be an LRR update 
                    mode = M1FirmwareUpdater.M1FirmwareUpdaterModes.FirmwareUpdateForLrr;
                }
                else if (request is M1BluetoothLrrStep3Request)
                {
                    // must be a request to run LRR              
                    mode = M1FirmwareUpdater.M1FirmwareUpdaterModes.FirmwareUpdateDoLrr;
                }

                // Copies the device list, so the updater does not hold the request's own
                // collection.
                var list = new List<M1BluetoothFirmwareUpdateDevice>(request.devices);

                var updater = new M1FirmwareUpdater(Library.ServiceLocator.Instance, this._serviceBusFactory, this._bluetoothModuleFactory, request, list, mode);

                // The updater is tracked before it connects, so DeviceDisconnected can find it
                // even if it disconnects early.
                lock (this._inProgress)
                {
                    this._inProgress.Add(updater);
                }


                // The handler is attached before ConnectToEndpoint, so a disconnect raised during
                // the connect is not missed.
                updater.Disconnected += this.DeviceDisconnected;
                updater.ConnectToEndpoint(args.Sender);
            }
            catch (Exception e)
            {
                // If the updater cannot be built or connected, the failure reply goes to
                // ConnectedEndPoint, not to args.Sender.
                this.Logger.FatalException(string.Format("Error creating updater for request {0}", new Guid(request.requestId)), e);

                var response = new M1BluetoothFirmwareProgramResponse()
                {
                    requestId = request.requestId,
                    status = OperationStatus.Failure
                };
               
                var queueItem = new Elronex.ServiceBus.MessageQueueItem { Message = response, ReceiverEndpoint = this.ConnectedEndPoint };

                this.Logger.Trace("Message sent to {0}: {1}", queueItem.ReceiverEndpoint ?? "<broadcast>", queueItem.Message);
                this.SendMessage(queueItem);
            }
        }

        /// <summary>
        /// Detaches from the updater and hands it to _inProgress.Dispose; senders that are not
        /// M1FirmwareUpdater are ignored.
        /// </summary>
        private void DeviceDisconnected(object sender, EventArgs args)
        {
            M1FirmwareUpdater updater = sender as M1FirmwareUpdater;
            if (updater != null)
            {
                updater.Disconnected -= this.DeviceDisconnected;

                lock (this._inProgress)
                {
                    this._inProgress.Dispose(updater);
                }
            }
        }

        /// <summary>
        /// Runs once a second on a thread-pool thread, and only while a peer is connected.
        /// </summary>
        private void DoAvailabilityTimerTimeout(object state)
        {
            try
            {
                if (null != this._bluetoothDevice && !string.IsNullOrEmpty(this.ConnectedEndPoint))
                {
                    this.ForceRefresh();

                    if (!this.IsAvailable)
                    {
                        // Sent again on every tick for as long as the module stays unavailable.
                        this.SendNodeDisconnect();
                    }
                }
            }
            catch
            {
                // ignore
            }
        }

    }
}
