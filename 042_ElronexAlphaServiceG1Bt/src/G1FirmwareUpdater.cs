/*
 * Collects firmware images that arrive in parts over the service bus and appends each part to its
 * own temp file. When the received byte count equals the declared total, it checks each image's
 * manifest and builds one Bootloader per Bluetooth device. A background thread then runs two steps
 * in order: step 1 resets and queries each device once per firmware type, and step 2 runs the boot
 * app on all devices. Both steps poll every 250 ms and send a progress message on each pass. Log
 * lines from the boot library pass through RedirectLogger to LogScanner, which calls back into the
 * updater to mark each device's firmware entries; entries marked WrongTargetId are dropped before
 * step 2.
 */
using ApplicationLayer;
using ISP;
using Elronex.AlphaService.Contracts;
using Elronex.Device.G1.Bt;
using Elronex.Device.G1.Bt.Messages;
using Elronex.Logging;
using Elronex.ServiceBus;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ispbase.ApplicationLayer;
using static Elronex.Device.G1.Bt.Messages.G1FirmwareTransferRequest;

namespace Elronex.AlphaService.G1.Bt
{
    /// <summary>
    /// Adds request-scoped firmware programming to BluetoothDeviceBase. _bootloaders is the state
    /// shared between the download handler, the worker threads and the log-scan callbacks; the
    /// Update thread and the polling loops read and change it under its lock.
    /// </summary>
    public class G1FirmwareUpdater : BluetoothDeviceBase
    {
        /// <summary>
        /// These timing and retry values, together with the three flags below, are passed unchanged
        /// to every query app and boot app that BootAppConfigurator builds.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 2000;
        private const int DEFAULT_RETRIES = 25;
        private const int DEFAULT_WAKE_TIMEOUT = 200;
        private const int DEFAULT_END_RETRIES = 5;
        private const int DEFAULT_CONNECTION_RETRIES = 3;
        /// <summary>
        /// These three flags are passed as-is to BuildMultipleBootApp; this class does not read
        /// them anywhere else.
        /// </summary>
        private const bool QUERY_INFO_ONLY = false;
        private const bool RELAXED_MODE = false;
        private const bool DOWNGRADE_ALLOWED = false;

        /// <summary>
        /// Holds the original request. Its requestId is copied into every response, and its
        /// resetTimeout was read once in the constructor.
        /// </summary>
        private readonly G1BluetoothFirmwareProgramRequest _request;
        internal readonly IEnumerable<G1BluetoothDevice> _devices;
        internal readonly Dictionary<G1BluetoothDevice, Bootloader> _bootloaders = new Dictionary<G1BluetoothDevice, Bootloader>();
        /// <summary>
        /// Each tuple is (file number from the request, temp file path, firmware type, isExtraCM
        /// flag). Parts are matched to an entry by the file number.
        /// </summary>
        internal readonly List<Tuple<int, string, G1FirmwareTransferRequest.FirmwareType, bool>> _firmwares;
        /// <summary>
        /// Holds the sum of the declared firmwareSize values. Update starts only when
        /// _totalDownloaded reaches exactly this value.
        /// </summary>
        private readonly long _totalSize;
        internal RedirectLogger _logger; 
        internal readonly int _resetTimeout;

        /// <summary>
        /// This marker is passed as the format string of a log line. LogScanner reads it as "set
        /// the current device" when one parameter follows, and as "clear it" otherwise.
        /// </summary>
        internal const string DEVICE = "#DEVICE#";
        private const int DefaultResetTimeout = 4000;

        /// <summary>
        /// Builds a new Guid from the request bytes on each access. HandleTransferPart compares
        /// incoming parts against it.
        /// </summary>
        public Guid RequestId => new Guid(_request.requestId);
        /// <summary>
        /// Step1_Reset sets this before each device's query. The three log-scan handlers read it,
        /// so only entries of the type now being queried change state.
        /// </summary>
        internal FirmwareType firmwareTypeToReset;

        public G1FirmwareUpdater(IServiceBusFactory serviceBusFactory, G1BluetoothFirmwareProgramRequest request, IEnumerable<G1BluetoothDevice> devices)
            : base(serviceBusFactory)
        {
            // A resetTimeout of zero or less falls back to 4000. Each Bootloader copies the result
            // to the Bluetooth module before it resets a device.
            _resetTimeout = request.resetTimeout > 0 ? request.resetTimeout : DefaultResetTimeout;
            _request = request;
            _devices = devices;
            _firmwares = new List<Tuple<int, string, G1FirmwareTransferRequest.FirmwareType, bool>>();
            _totalSize = 0;
            // The scanner gets the three handlers below as callbacks. Any log line that a
            // Bootloader writes through _logger can therefore change the firmware entries.
            _logger = new RedirectLogger(Logger, new LogScanner(Logger, TargetFound, UpdateFailed, CrcMismatch));
            _logger.WriteLine(LoggingLevel.Trace, $"create G1FirmwareUpdater for {request.fileTransfers.Count()} fileTransfers and {request.device.Count()} devices");
            foreach (var transfer in request.fileTransfers)
            {
                // Only the path is chosen here. The file itself is created by FileMode.Append when
                // the first part for this file number arrives.
                var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                _logger.WriteLine(LoggingLevel.Trace, $"add firmware {transfer.fileNumber} {transfer.isExtraCM}: {file}");
                _firmwares.Add(new Tuple<int, string, G1FirmwareTransferRequest.FirmwareType, bool>(transfer.fileNumber, file, transfer.type, transfer.isExtraCM));
                // Example: transfers of 1000 and 500 bytes give _totalSize 1500, so Update starts
                // on the part that brings the download count to 1500.
                _totalSize += transfer.firmwareSize;
            }
        }

        private bool _disposed;
        /// <summary>
        /// On the first Dispose(true), deletes every temp file that exists. Any exception is
        /// swallowed so that base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool dispose)
        {
            if (!_disposed && dispose)
            {
                try
                {
                    foreach (var file in _firmwares)
                    {
                        if (File.Exists(file.Item2))
                        {
                            File.Delete(file.Item2);
                        }
                    }
                }
                catch { }
            }
            // Set even for Dispose(false), so a later Dispose(true) no longer deletes the files.
            _disposed = true;
            base.Dispose(dispose);
        }

        protected override object CreateSuccessfulConnectResponse()
        {
            return new G1BluetoothFirmwareProgramResponse
            {
                requestId = RequestId.ToByteArray(),
                status = OperationStatus.OperationStatus_Success
            };
        }

        protected override void SubscribeToMessages(IServiceBus serviceBus)
        {
            // Firmware parts are the only message this class subscribes to. Everything after the
            // download is started from HandleTransferPart.
            serviceBus.Subscribe<G1FirmwareTransferPart>(HandleTransferPart);
        }

        public EventHandler<EventArgs> Disconnected { get; set; }

        /// <summary>
        /// Raises Disconnected first, then cancels every Bootloader under the same lock the polling
        /// loops use. A Bootloader whose boot app has not started then reports Cancelled.
        /// </summary>
        protected override void OnServiceBusDisconnected()
        {
            if (Disconnected != null)
            {
                Disconnected.Invoke(this, new EventArgs());
            }
            lock (_bootloaders)
            {
                foreach (var bootloader in _bootloaders)
                {
                    bootloader.Value.Cancel();
                }
            }
        }

        private long _totalDownloaded;
        /// <summary>
        /// Appends one firmware part to the temp file of its file number and answers with Success
        /// or Failed. When the downloaded total matches the declared total, it starts Update.
        /// </summary>
        private void HandleTransferPart(IMessageArgs args, G1FirmwareTransferPart part)
        {
            // Parts for other requests are ignored and get no response.
            if (new Guid(part.requestId) != RequestId)
            {
                return;
            }
            var response = new G1FirmwareTransferPartResponse
            {
                requestId = _request.requestId
            };
            // A payload shorter than the declared partLength is rejected without writing anything,
            // and the count does not change.
            if (part.firmwarePart.Length < part.partLength)
            {
                response.status = OperationStatus.OperationStatus_Failed;
            }
            else
            {
                try
                {
                    // The lock keeps the write and the count update together when parts arrive on
                    // several threads.
                    lock (_firmwares)
                    {
                        // Parts are appended in arrival order, so each file's parts must come in
                        // order. Using First means a fileNumber that is not in the request throws,
                        // which the catch below turns into Failed.
                        var transfer = _firmwares.First(t => t.Item1 == part.fileNumber);
                        if (transfer != null)
                        {
                            using (var writeStream = new FileStream(transfer.Item2, FileMode.Append))
                            {
                                // Only partLength bytes are written, so extra bytes at the end of
                                // firmwarePart are ignored and not counted.
                                writeStream.Write(part.firmwarePart, 0, part.partLength);
                            }
                            _totalDownloaded += part.partLength;
                            response.status = OperationStatus.OperationStatus_Success;
                        }
                        else
                        {
                            response.status = OperationStatus.OperationStatus_Failed;
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logger.ErrorException("Error downloading firmware", exc);
                    response.status = OperationStatus.OperationStatus_Failed;
                }
            }
            var sendResponseItem = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };
            // A response is sent for every part of this request, whether it succeeded or failed.
            SendMessage(sendResponseItem);
            // This is an equality test, so Update starts once, on the part that makes the count
            // land exactly on the total.
            if (_totalSize == _totalDownloaded)
            {
                Update();
            }
        }

        /// <summary>
        /// Builds the Bootloaders on a new thread so that the bus handler returns at once. It then
        /// hands off to StartMonitorThread.
        /// </summary>
        public virtual void Update()
        {
            Logger.Info($"G1FirmwareUpdater Update");
            var thread = new Thread(() =>
            {
                // Sorts the files by the numeric order of their FirmwareType. Each device's list,
                // and therefore its boot app, follows this order.
                _firmwares.Sort((first, second) => first.Item3.CompareTo(second.Item3));
                lock (_bootloaders)
                {
                    foreach (var device in _devices)
                    {
                        Logger.Debug($"device {device.name}");
                        var list = new List<Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>>();
                        foreach (var firmware in _firmwares)
                        {
                            // Each firmware file is checked again for every device. The first
                            // failed check has already sent its failure response.
                            var file = VerifyUpdate(firmware.Item2);
                            if (file == null)
                            {
                                // This return ends the whole thread. Remaining devices get no
                                // Bootloader, and StartMonitorThread is never called.
                                return;
                            }
                            Logger.Debug($"  for {firmware.Item2} add manifest 0x{file.target.targetID:X4}");
                            // Every entry starts as ValidTargetId. Step 1 log scanning can later
                            // change it to WrongTargetId or ValidButBadCrc.
                            list.Add(new Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>(file, firmware.Item2, firmware.Item3, FirmwareValidationState.ValidTargetId));
                        }
                        var wrapper = new G1BluetoothModule.DeviceInfoWrapper(device);
                        // Each device gets its own list, so the log-scan handlers can change one
                        // device's entries without touching another's. Add throws if _devices
                        // lists the same device twice.
                        _bootloaders.Add(device, new Bootloader(wrapper, list, _logger, _resetTimeout));
                    }
                }

                StartMonitorThread();
            });
            thread.Start();
        }

        /// <summary>
        /// Removes, in place, every entry that step 1 marked WrongTargetId from each Bootloader's
        /// list, then builds that device's boot app from what remains. Both ValidTargetId and
        /// ValidButBadCrc entries are kept.
        /// </summary>
        internal void CreateBootAppFiltered()
        {
            lock (_bootloaders)
            {
                foreach (var bootloader in _bootloaders)
                {
                    bootloader.Value._firmwares.RemoveAll(
                        f => f.Item4 == FirmwareValidationState.WrongTargetId
                        );
                    bootloader.Value.CreateBootApp(bootloader.Key.addressAsLong, bootloader.Value._firmwares);
                }
            }
        }

        /// <summary>
        /// Reads only the first line of the file as an S0 record and parses the manifest from it.
        /// Returns null after sending one failure progress response if the manifest is missing
        /// (BadData), cannot be read (InternalError), or does not fit Bluetooth client use
        /// (Incompatible).
        /// </summary>
        internal virtual ManifestRecord VerifyUpdate(string path)
        {
            ManifestRecord manifest;
            try
            {
                string s0record;
                using (var reader = new StreamReader(path))
                {
                    s0record = reader.ReadLine();
                }
                manifest = SRecordEncrypter.S0ManifestRecord.GetManifestFromS0(s0record);
                if (manifest == null)
                {
                    var response = new G1BluetoothFirmwareProgressResponse
                    {
                        requestId = _request.requestId,
                        status = OperationStatus.OperationStatus_Failed,
                        reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_BadData,
                    };
                    var sendResponseItem = new MessageQueueItem
                    {
                        Message = response,
                        ReceiverEndpoint = ConnectedEndPoint
                    };
                    _logger.WriteLine(LoggingLevel.Error, "Manifest not found in update");
                    SendMessage(sendResponseItem);
                    return null;
                }

            }
            catch (Exception exc)
            {
                var response = new G1BluetoothFirmwareProgressResponse
                {
                    requestId = _request.requestId,
                    status = OperationStatus.OperationStatus_Failed,
                    reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_InternalError,
                };
                var sendResponseItem = new MessageQueueItem
                {
                    Message = response,
                    ReceiverEndpoint = ConnectedEndPoint
                };
                _logger.WriteLine(LoggingLevel.Error, "Error while trying to read manifest: {0}", exc.Message);
                SendMessage(sendResponseItem);
                return null;
            }
            // Only images whose manifest says BT_CLIENT communication are accepted here.
            if (manifest.communicationMode != ManifestRecord.CommunicationMode.BT_CLIENT)
            {
                var response = new G1BluetoothFirmwareProgressResponse
                {
                    requestId = _request.requestId,
                    status = OperationStatus.OperationStatus_Failed,
                    reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Incompatible,
                };
                var sendResponseItem = new MessageQueueItem
                {
                    Message = response,
                    ReceiverEndpoint = ConnectedEndPoint
                };
                _logger.WriteLine(LoggingLevel.Error, "A non bluetooth srec was passed to the bluetooth updater");
                SendMessage(sendResponseItem);
                return null;
            }
            // Requires Bluetooth server settings, the expected pairing key, and a destination from
            // 9 to 15 inclusive. For example, a destination of 8 or 16 is rejected.
            if (!manifest.HasBluetoothServerSettings ||
                manifest.bluetoothServerSettings.pairingKey != "1234" ||
                manifest.bluetoothServerSettings.destination < 9 ||
                manifest.bluetoothServerSettings.destination > 15)
            {
                var response = new G1BluetoothFirmwareProgressResponse
                {
                    requestId = _request.requestId,
                    status = OperationStatus.OperationStatus_Failed,
                    reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Incompatible,
                };
                var sendResponseItem = new MessageQueueItem
                {
                    Message = response,
                    ReceiverEndpoint = ConnectedEndPoint
                };
                _logger.WriteLine(LoggingLevel.Error, "Bad bluetooth server settings, Pin {0}, Destination {1:X4}",
                    manifest.bluetoothServerSettings.pairingKey,
                    manifest.bluetoothServerSettings.destination);
                SendMessage(sendResponseItem);
                return null;
            }
            return manifest;
        }

        /// <summary>
        /// Init and Inprogress mean the query has not ended. Any other status, Passed or Failed,
        /// counts as done, so a failed query also ends that device's step 1 loop.
        /// </summary>
        internal virtual bool IsResetted(G1BluetoothResetStatus resetPerformed )
        {
            switch (resetPerformed)
            {
                case G1BluetoothResetStatus.G1BluetoothResetStatus_Init:
                case G1BluetoothResetStatus.G1BluetoothResetStatus_Inprogress:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Devices are reset once per firmware type present, in the order CM graphics, CM,
        /// SSM. The shared state flags tell each Bootloader whether a full reset has already
        /// been done.
        /// </summary>
        internal void Step1_Reset()
        {
            // ResetPerformed starts false, so the first type that has a file makes Process_Step1
            // do a full device reset. Later types only prepare the connected device. Example: with
            // only CM and SSM files, CM_Graphics is skipped, CM resets each device, and SSM uses
            // the prepare path.
            G1FirmwareUpdaterState.IsInStep1 = true;
            G1FirmwareUpdaterState.ResetPerformed = false;
            Step1_Reset(FirmwareType.FirmwareType_CM_Graphics);
            Step1_Reset(FirmwareType.FirmwareType_CM);
            Step1_Reset(FirmwareType.FirmwareType_SSM);

            G1FirmwareUpdaterState.IsInStep1 = false;
        }

        /// <summary>
        /// Runs step 1 for one firmware type, one device at a time. Each device blocks until its
        /// query ends before the next starts.
        /// </summary>
        private void Step1_Reset(FirmwareType firmwareType)
        {
            _logger.WriteLine(LoggingLevel.Trace, $"Step1_Reset starting with {_bootloaders.Keys.Count} devices for {firmwareType}");
            // Returns before touching the shared flags, so a skipped type does not set
            // ResetPerformed.
            if (!_firmwares.Exists(f => f.Item3 == firmwareType))
            {
                _logger.WriteLine(LoggingLevel.Trace, $"Step1_Reset skipped for {firmwareType} - no such update file");
                return;
            }
            G1FirmwareUpdaterState.CurrentFirmwareType = firmwareType;
            foreach (var bootloader in _bootloaders)
            {
                Step1_Reset(firmwareType, bootloader);
            }
            G1FirmwareUpdaterState.CurrentFirmwareType = FirmwareType.FirmwareType_None;
            // Set only after every device has finished this type, so later types in the same
            // Step1_Reset call use PrepareConnectedDeviceAsync.
            G1FirmwareUpdaterState.ResetPerformed = true;
        }

        /// <summary>
        /// Builds this device's query app for the type, then polls it every 250 ms and sends a
        /// one-device progress message until IsResetted reports that the query has ended.
        /// </summary>
        private void Step1_Reset(FirmwareType firmwareType, System.Collections.Generic.KeyValuePair<G1BluetoothDevice, Bootloader> bootloader)
        {
            _logger.WriteLine(LoggingLevel.Trace, $"Step1_Reset starting device {bootloader.Key.name} for {firmwareType}");

            _logger.WriteLine(LoggingLevel.Trace, $"CreateQueryApp for {firmwareType} device {bootloader.Key.name}");
            G1FirmwareUpdaterState.CurrentAddressAsLong = bootloader.Key.addressAsLong;
            // CreateQueryApp also clears the start guard when it finds a file of this type, so the
            // next Process_Step1 call starts again for the new type.
            bootloader.Value.CreateQueryApp(firmwareType);

            // Set after the query app is built but before it is started, so log lines from this
            // query are checked against this type.
            firmwareTypeToReset = firmwareType;

            while (true)
            {
                var progresses = new G1BluetoothFirmwareProgressResponse
                {
                    requestId = _request.requestId,
                    status = OperationStatus.OperationStatus_Inprogress
                };
                var anyBootloaderInprogress = false;
                // This is true on every pass, so Process_Step1 is called each time. After the
                // first call its _isStartingStep1 guard makes it return at once.
                var startReset = true;

                lock (_bootloaders)
                {
                    if (startReset)
                    {
                        bootloader.Value.Process_Step1(firmwareTypeToReset);
                    }
                    // After this line, startReset means the query has finished, whether it passed
                    // or failed.
                    startReset = IsResetted(bootloader.Value.ResetPerformed);

                    var progress = bootloader.Value.GetProgress();
                    progress.device = bootloader.Key;
                    anyBootloaderInprogress = progress.status == OperationStatus.OperationStatus_Inprogress || anyBootloaderInprogress;
                    progresses.AddProgressItem(progress);
                    
                    progresses.status = anyBootloaderInprogress ? OperationStatus.OperationStatus_Inprogress : OperationStatus.OperationStatus_Success;
                }
                var sendResponseItem = new MessageQueueItem
                {
                    Message = progresses,
                    ReceiverEndpoint = ConnectedEndPoint
                };
                SendMessage(sendResponseItem);
                if (startReset)
                {
                    // Logged at Error level, which RedirectLogger writes to NLog as Fatal.
                    _logger.WriteLine(LoggingLevel.Error, $"Step1_Reset done for {firmwareType}");
                    G1FirmwareUpdaterState.CurrentAddressAsLong = 0;
                    break;
                }
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Builds the filtered boot apps, then polls all devices every 250 ms. Each pass sends one
        /// progress message with an item per device. The loop ends once no device reports
        /// InProgress.
        /// </summary>
        private void Step2_Update()
        {
            CreateBootAppFiltered();
            while (true)
            {
                var progresses = new G1BluetoothFirmwareProgressResponse
                {
                    requestId = _request.requestId,
                    status = OperationStatus.OperationStatus_Inprogress
                };
                var anyBootloaderInprogress = false;
                lock (_bootloaders)
                {
                    foreach (var bootloader in _bootloaders)
                    {
                        // Starts this device's boot app on the first pass only. Later calls return
                        // at once because of the _isStartingStep2 guard.
                        bootloader.Value.Process_Step2();
                        var progress = bootloader.Value.GetProgress();
                        progress.device = bootloader.Key;
                        anyBootloaderInprogress = progress.status == OperationStatus.OperationStatus_Inprogress || anyBootloaderInprogress;
                        progresses.AddProgressItem(progress);
                    }
                    progresses.status = anyBootloaderInprogress ? OperationStatus.OperationStatus_Inprogress : OperationStatus.OperationStatus_Success;
                }
                var sendResponseItem = new MessageQueueItem
                {
                    Message = progresses,
                    ReceiverEndpoint = ConnectedEndPoint
                };
                SendMessage(sendResponseItem);
                // A boot app result that GetOverallStatus does not map keeps the device
                // InProgress, and this loop keeps polling.
                if (!anyBootloaderInprogress)
                {
                    break;
                }
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Runs both steps on a new thread, in order. Step 2 filters on the WrongTargetId marks
        /// that the step 1 log scanning sets, so step 1 must finish first.
        /// </summary>
        internal virtual void StartMonitorThread()
        {
            var thread = new Thread(() =>
            {
                NativeMethods.PreventSleep();
                Step1_Reset();
                Step2_Update();
            });
            thread.Start();
        }

        /// <summary>
        /// Called by LogScanner with the device that was set by the last DEVICE marker. Exceptions
        /// are logged here so they do not escape into the logger call that triggered the scan.
        /// </summary>
        private void CrcMismatch(object device)
        {
            try
            {
                var deviceInfo = device as IO.Bluetooth.IBluetoothDeviceInfo;
                if (deviceInfo == null)
                {
                    Logger.Error("CrcMismatch: device is null or not IBluetoothDeviceInfo");
                    return;
                }
                Logger.Error($"CrcMismatch for device {deviceInfo.Name}");
                HandleCrcMismatch(deviceInfo.AddressAsLong);
            }
            catch (Exception e) 
            {
                Logger.Error(e, "Unhandled exception in CrcMismatch handler");
            }
        }

        /// <summary>
        /// Matches by Bluetooth address. Only the matching device's entries are changed, and every
        /// other device is only logged.
        /// </summary>
        private void HandleCrcMismatch(long address)
        {
            foreach (var pair in _bootloaders.Keys)
            {
                var firmwares = _bootloaders[pair]._firmwares;
                if ((long)pair.addressAsLong == address)
                {
                    Logger.Warn($"{pair.addressAsLong:X} / {address:X} => same device: check {firmwares.Count} firmwares");
                    HandleCrcMismatchForDevice(firmwares);
                }
                else
                {
                    Logger.Info($"{pair.addressAsLong:X} / {address:X} => other device: skip {firmwares.Count} firmwares");
                }
            }
        }

        /// <summary>
        /// For entries of the type being queried, ValidTargetId becomes ValidButBadCrc.
        /// WrongTargetId and ValidButBadCrc entries stay as they are.
        /// </summary>
        private void HandleCrcMismatchForDevice(List<Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>> firmwares)
        {
            Logger.Info($"HandleCrcMismatchForDevice for type {firmwareTypeToReset}");
            for (int i = 0; i < firmwares.Count; i++)
            {
                var firmware = firmwares[i];
                var firmwareType = firmware.Item3;
                if (firmwareType == firmwareTypeToReset)
                {
                    if (firmwares[i].Item4 == FirmwareValidationState.WrongTargetId)
                    {
                        Logger.Info($"=> was marked as invalid TargetId, ignore CRC");
                    }
                    else if (firmwares[i].Item4 == FirmwareValidationState.ValidTargetId)
                    {
                        Logger.Info($"=> marked as valid TargetId => mark for CRC mismatch");
                        var newEntry = new Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>(
                            firmware.Item1,
                            firmware.Item2,
                            firmware.Item3,
                            FirmwareValidationState.ValidButBadCrc);
                        Logger.Info($"to be enabled firmware with targetID 0x{newEntry.Item1.target.targetID:X4}");
                        // Tuples are immutable, so the entry is replaced in the list that the
                        // Bootloader also holds.
                        firmwares[i] = newEntry;
                    }
                }
            }
        }

        /// <summary>
        /// Called by LogScanner when the "Updates Failed" line is seen while a device is set. It
        /// guards against a bad argument the same way CrcMismatch does.
        /// </summary>
        private void UpdateFailed(object device)
        {
            try
            {
                var deviceInfo = device as IO.Bluetooth.IBluetoothDeviceInfo;
                if (deviceInfo == null)
                {
                    Logger.Warn("UpdateFailed: device is null or not IBluetoothDeviceInfo");
                    return;
                }
                Logger.Warn($"UpdateFailed for device {deviceInfo.Name}");
                HandleUpdateFailed(deviceInfo.AddressAsLong);
            }
            catch (Exception e) 
            {
                Logger.Error(e, "Unhandled exception in UpdateFailed handler");
            }
        }

        private void HandleUpdateFailed(long address)
        {
            foreach (var pair in _bootloaders.Keys)
            {
                var firmwares = _bootloaders[pair]._firmwares;
                if ((long)pair.addressAsLong == address)
                {
                    Logger.Info($"{pair.addressAsLong:X} / {address:X} => same device: check {firmwares.Count} firmwares");
                    HandleUpdateFailedForDevice(firmwares);
                }
                else
                {
                    Logger.Info($"{pair.addressAsLong:X} / {address:X} => other device: skip {firmwares.Count} firmwares");
                }
            }
        }
        /// <summary>
        /// For entries of the type being queried, everything except ValidButBadCrc becomes
        /// WrongTargetId and will be removed before step 2. A CRC mismatch logged before the
        /// failure line therefore keeps the entry.
        /// </summary>
        private void HandleUpdateFailedForDevice(List<Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>> firmwares)
        {
            Logger.Info($"HandleUpdateFailedForDevice for type {firmwareTypeToReset}");
            for (int i = 0; i < firmwares.Count; i++)
            {
                var firmware = firmwares[i];
                var firmwareType = firmware.Item3;
                if (firmwareType == firmwareTypeToReset)
                {
                    if (firmwares[i].Item4 == FirmwareValidationState.ValidButBadCrc)
                    {
                        Logger.Warn($"was marked as CRC: do NOT remove firmware with targetID 0x{firmwares[i].Item1.target.targetID:X4}");
                    }
                    else
                    {
                        var newEntry = new Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>(
                            firmware.Item1,
                            firmware.Item2,
                            firmware.Item3,
                            FirmwareValidationState.WrongTargetId);
                        Logger.Info($"to remove firmware with targetID 0x{newEntry.Item1.target.targetID:X4}");
                        firmwares[i] = newEntry;
                    }
                }

            }
        }

        /// <summary>
        /// Called by LogScanner with the device and manifest target IDs as strings. The match or
        /// mismatch is only logged here; HandleTargetFound does the marking.
        /// </summary>
        private void TargetFound(object deviceTargetId, object manifestTargetId, object device)
        {
            var deviceInfo = device as IO.Bluetooth.IBluetoothDeviceInfo;
            Logger.Info($"TargetFound {deviceTargetId} vs. {manifestTargetId} for device {deviceInfo.Name}");
            if (deviceTargetId.Equals(manifestTargetId))
            {
                Logger.Info($"matching manifest for {deviceInfo.Name} => {deviceInfo.AddressAsLong:X}");
            }
            else
            {
                Logger.Info($"need to skip current manifest for {deviceInfo.Name}");
            }
            HandleTargetFound(deviceTargetId, deviceInfo.AddressAsLong);
        }

        private void HandleTargetFound(object deviceTargetId, long address)
        {
            foreach (var pair in _bootloaders.Keys)
            {
                var firmwares = _bootloaders[pair]._firmwares;
                if ((long)pair.addressAsLong == address)
                {
                    Logger.Info($"{pair.addressAsLong:X} / {address:X} => same device: check {firmwares.Count} firmwares");
                    HandleTargetFoundForDevice(firmwares, deviceTargetId);
                }
                else
                {
                    Logger.Info($"{pair.addressAsLong:X} / {address:X} => other device: skip {firmwares.Count} firmwares");
                }
            }
        }
        /// <summary>
        /// Compares the device's target ID string with the manifest's targetID formatted as four
        /// uppercase hex digits. For example, 0x1A2 becomes "01A2", so the device string must equal
        /// "01A2" exactly.
        /// </summary>
        private void HandleTargetFoundForDevice(List<Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>> firmwares, object deviceTargetId)
        {
            Logger.Info($"HandleTargetFoundForDevice for type {firmwareTypeToReset}");
            for (int i = 0; i < firmwares.Count; i++)
            {
                var firmware = firmwares[i];
                var firmwareType = firmware.Item3;
                if (firmwareType == firmwareTypeToReset)
                {
                    var manifestTargetId = $"{firmware.Item1.target.targetID:X4}";
                    // A mismatch marks the entry WrongTargetId even if it was ValidButBadCrc. A
                    // match leaves the current state unchanged.
                    if (!deviceTargetId.Equals(manifestTargetId))
                    {
                        Logger.Debug($" {firmwareTypeToReset}: mismatch 0x{deviceTargetId} / 0x{manifestTargetId}");
                        var newEntry = new Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>(
                            firmware.Item1,
                            firmware.Item2,
                            firmware.Item3,
                            FirmwareValidationState.WrongTargetId);
                        Logger.Info($"to remove firmware with targetID 0x{newEntry.Item1.target.targetID:X4}");
                        firmwares[i] = newEntry;
                    }
                    else
                    {
                        Logger.Debug($" {firmwareTypeToReset}: match 0x{deviceTargetId} / 0x{manifestTargetId}");
                    }
                }
            }
        }

        /// <summary>
        /// Drives one device. It holds the query app used in step 1 and the boot app used in step
        /// 2, and it shares its firmware list with the updater's log-scan handlers.
        /// </summary>
        internal sealed class Bootloader
        {
            /// <summary>
            /// One static configurator builds the query apps and boot apps for all Bootloader
            /// instances.
            /// </summary>
            private readonly static BootAppConfigurator BootAppFactory = new BootAppConfigurator();
            private MultipleBootApp _bootApp;
            private MultipleBootApp _queryApp;
            private readonly IO.Bluetooth.IBluetoothDeviceInfo _info;
            private bool _cancelled;
            /// <summary>
            /// These are start guards: each makes Process_Step1 or Process_Step2 start its app only
            /// once. CreateQueryApp clears the step 1 guard for each new type.
            /// </summary>
            private bool _isStartingStep1;
            private bool _isStartingStep2;
            /// <summary>
            /// Set when the boot app throws while starting. GetOverallStatus checks it first and
            /// then reports Failed.
            /// </summary>
            private bool _startFailed;
            private Elronex.Logging.ILogger _logger;
            readonly int _resetTimeout;

            /// <summary>
            /// This is the same list object that the updater's handlers change and that
            /// CreateBootAppFiltered filters in place.
            /// </summary>
            internal readonly List<Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>> _firmwares;

            /// <summary>
            /// CurrentStage only changes in Cancel. TotalStages is the entry count at construction
            /// and is not reduced by filtering.
            /// </summary>
            private int CurrentStage { get; set; }
            private int TotalStages { get; set; }
            public G1BluetoothResetStatus ResetPerformed { get; private set; }
            public bool UpdateStarted { get; private set; }

            public Bootloader(IO.Bluetooth.IBluetoothDeviceInfo info,
                List<Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>> firmwares,
                Elronex.Logging.ILogger logger,
                int resetTimeout)
            {
                ResetPerformed = G1BluetoothResetStatus.G1BluetoothResetStatus_Init;
                UpdateStarted = false;
                TotalStages = firmwares.Count;
                _logger = logger;
                _firmwares = firmwares;
                _info = info;
                _resetTimeout = resetTimeout;
            }

            /// <summary>
            /// Builds a query app for the first entry of the given type only. If this device has no
            /// file of that type, the previous query app and start guard are left unchanged.
            /// </summary>
            internal void CreateQueryApp(FirmwareType firmwareType)
            {
                _logger.WriteLine(LoggingLevel.Error, $"CreateQueryApp for {firmwareType}");
                var firmware = _firmwares.FirstOrDefault(f => f.Item3.Equals(firmwareType));
                if (firmware != null)
                {
                    var fileList = new Dictionary<string, ManifestRecord> {
                        { firmware.Item2 , firmware.Item1 }
                    };
                    _queryApp = BootAppFactory.BuildMultipleQueryNoEndApp(fileList, string.Empty,
                                                                          DEFAULT_CONNECTION_RETRIES, DEFAULT_TIMEOUT,
                                                                          DEFAULT_WAKE_TIMEOUT, DEFAULT_RETRIES,
                                                                          (ulong)_info.AddressAsLong, _logger,
                                                                          QueryCompleted);
                    _isStartingStep1 = false;
                }
            }

            /// <summary>
            /// Passed to the query app as its completion callback. Setting ResetPerformed to Passed
            /// or Failed is what ends the step 1 polling loop for this device.
            /// </summary>
            private void QueryCompleted(bool passed)
            {
                ResetPerformed = passed ? G1BluetoothResetStatus.G1BluetoothResetStatus_Passed : G1BluetoothResetStatus.G1BluetoothResetStatus_Failed;
            }

            /// <summary>
            /// A Bootloader that has been cancelled never starts the query app or the boot app.
            /// Errors while starting are logged and end the current step as failed.
            /// </summary>
            private void StartUpdate(bool startBoot)
            {
                if (_cancelled)
                {
                    if (!startBoot)
                    {
                        QueryCompleted(false);
                    }
                    return;
                }
                try
                {
                    if (!startBoot)
                    {
                        // This marker sets LogScanner's current device to this device, so the
                        // query's log lines are attributed to it. It is written at Debug level, so
                        // it is scanned but not written to NLog.
                        _logger.WriteLine(LoggingLevel.Debug, G1FirmwareUpdater.DEVICE, _info);
                        _queryApp.StartBootProc();
                    }
                    if (startBoot)
                    {
                        UpdateStarted = true;
                        // The null argument makes the params array itself null, so LogScanner
                        // clears the current device. The target, CRC and failure callbacks
                        // therefore do not fire while the boot app runs.
                        _logger.WriteLine(LoggingLevel.Debug, G1FirmwareUpdater.DEVICE, null);
                        _bootApp.StartBootProc();
                    }
                }
                catch (Exception exc)
                {
                    _logger.WriteLine(LoggingLevel.Error, "Failed to start boot app", exc);
                    if (startBoot)
                    {
                        _startFailed = true;
                    }
                    else
                    {
                        // A query that fails to start is treated as finished and failed, which
                        // ends step 1 for this device instead of leaving it waiting.
                        QueryCompleted(false);
                    }
                }
            }

            /// <summary>
            /// Each entry is keyed by its temp file path. The device address comes from the caller,
            /// not from _info.
            /// </summary>
            internal void CreateBootApp(ulong addressAsLong, List<Tuple<ManifestRecord, string, FirmwareType, FirmwareValidationState>> firmwares)
            {
                var list = new Dictionary<string, ManifestRecord>();
                foreach (var firmware in firmwares)
                {
                    list.Add(firmware.Item2, firmware.Item1);
                }

                _bootApp = BootAppFactory.BuildMultipleBootApp(list, string.Empty,
                                                               DEFAULT_CONNECTION_RETRIES, DEFAULT_TIMEOUT,
                                                               DEFAULT_WAKE_TIMEOUT, DEFAULT_RETRIES, DEFAULT_END_RETRIES,
                                                               QUERY_INFO_ONLY, RELAXED_MODE, addressAsLong, _logger,
                                                               DOWNGRADE_ALLOWED);
            }

            /// <summary>
            /// On the first call for a type, sets ResetPerformed to Inprogress and starts the query
            /// asynchronously once the device is ready. The query's callback later sets Passed or
            /// Failed.
            /// </summary>
            public void Process_Step1(FirmwareType firmwareType)
            {
                if (_isStartingStep1)
                {
                    return;
                }
                _isStartingStep1 = true;
                _logger.WriteLine(LoggingLevel.Trace, $"Process_Step1: device {_info.Name} for {firmwareType}");
                var module = BluetoothModuleFactory.GetModule();
                module.ResetTimeout = _resetTimeout;

                ResetPerformed = G1BluetoothResetStatus.G1BluetoothResetStatus_Inprogress;
                // The shared flag is false only for the first type that has a file. Then the
                // device is fully reset, and the query starts even if the reset reports failure,
                // which is only logged.
                if (!G1FirmwareUpdaterState.ResetPerformed)
                {
                    module.ResetDeviceAsync(_info, (ok) =>
                   {
                       if (!ok)
                       {
                           _logger.WriteLine(LoggingLevel.Error, "Failed to restart device: {0} - {1}", _info.Address, _info.Name);
                       }
                       StartUpdate(false);
                   });
                }
                else
                {
                    module.PrepareConnectedDeviceAsync(() => StartUpdate(false));
                }
            }

            /// <summary>
            /// Starts the boot app once. The log line at Error level is written to NLog as Fatal.
            /// </summary>
            public void Process_Step2()
            {
                if (_isStartingStep2)
                {
                    return;
                }
                _isStartingStep2 = true;
                _logger.WriteLine(LoggingLevel.Error, "Process_Step2: _isStarting={0} device {1}", _isStartingStep2, _info.Name);
                StartUpdate(true);
            }

            /// <summary>
            /// Cancels a boot app that already exists and blocks any later start. Setting
            /// CurrentStage to TotalStages makes the progress show all stages reached.
            /// </summary>
            public void Cancel()
            {
                _bootApp?.Cancel();
                _cancelled = true;
                CurrentStage = TotalStages;
            }

            /// <summary>
            /// The overall status stays InProgress until the boot app completes, fails to start or
            /// is cancelled before it starts. Results not listed
            /// in the switch also stay InProgress, which keeps the polling loop in step 2 running.
            /// </summary>
            private OperationStatus GetOverallStatus()
            {
                // A failed start takes priority over every other state.
                if (_startFailed)
                {
                    return OperationStatus.OperationStatus_Failed;
                }
                // If cancel arrives after the boot app has started, the status comes from the boot
                // app's own result instead.
                if (_cancelled && !UpdateStarted)
                {
                    return OperationStatus.OperationStatus_Cancelled;
                }
                if (_bootApp?.Completed == true)
                {
                    OperationStatus status = OperationStatus.OperationStatus_Inprogress;
                    switch (_bootApp.Results)
                    {
                        case BootApp.BootResults.Error_BootFailed:
                            status = OperationStatus.OperationStatus_Failed;
                            break;
                        case BootApp.BootResults.NoError_Passed:
                            status = OperationStatus.OperationStatus_Success;
                            break;
                        case BootApp.BootResults.Error_VersionInvaslid:
                            status = OperationStatus.OperationStatus_Failed;
                            break;
                        case BootApp.BootResults.Error_Cancelled:
                            status = OperationStatus.OperationStatus_Cancelled;
                            break;
                        case BootApp.BootResults.Error_TimedOut:
                            status = OperationStatus.OperationStatus_Failed;
                            break;
                        case BootApp.BootResults.Error_VerReject:
                        case BootApp.BootResults.Error_MapRejection:
                            status = OperationStatus.OperationStatus_Rejected;
                            break;
                    }
                    return status;
                }
                return OperationStatus.OperationStatus_Inprogress;
            }
            /// <summary>
            /// Maps one boot app progress entry to a per-file status. The index is the position in
            /// Progresses and is used to look up the type in _firmwares, so both must be in the
            /// same order.
            /// </summary>
            private G1IndividualStatus GetStatusFromProgress(Progress progress, int index, OperationStatus defaultStatus = OperationStatus.OperationStatus_Inprogress)
            {
                var result = new G1IndividualStatus
                {
                    percent = (int)(progress.PercentComplete * 100),
                    stage = index,
                    reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_None,
                    status = defaultStatus,
                    type = _firmwares[index].Item3
                };
                switch (progress.Results)
                {
                    case BootApp.BootResults.Error_BootFailed:
                        // The reason is TimeoutConnect only when the overall status failed, which
                        // makes defaultStatus Aborted. Otherwise the reason is None and the status
                        // stays at its default.
                        result.reason = defaultStatus == OperationStatus.OperationStatus_Aborted ? G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_TimeoutConnect : G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_None;
                        break;
                    case BootApp.BootResults.NoError_Passed:
                        result.status = OperationStatus.OperationStatus_Success;
                        result.percent = 100;
                        break;
                    case BootApp.BootResults.Error_VerReject:
                        result.reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_VersionReject;
                        result.status = OperationStatus.OperationStatus_Rejected;
                        result.percent = 100;
                        break;
                    case BootApp.BootResults.Error_MapRejection:
                        result.reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_GroupReject;
                        result.status = OperationStatus.OperationStatus_Rejected;
                        result.percent = 100;
                        break;
                    case BootApp.BootResults.Error_VersionInvaslid:
                        result.reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Timeout;
                        result.status = OperationStatus.OperationStatus_Failed;
                        break;
                    case BootApp.BootResults.Error_TimedOut:
                        result.reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Timeout;
                        result.status = OperationStatus.OperationStatus_Failed;
                        break;
                    case BootApp.BootResults.Error_Cancelled:
                        // An individual cancelled file is reported as Failed with reason
                        // Cancelled, while the device's overall status is Cancelled.
                        result.reason = G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Cancelled;
                        result.status = OperationStatus.OperationStatus_Failed;
                        break;
                }
                return result;
            }

            /// <summary>
            /// Builds a device's progress from its reset status, stage counts and overall status.
            /// Per-file items exist only once a boot app has been built, so during step 1 the
            /// progress carries no items.
            /// </summary>
            public G1BluetoothFirmwareProgress GetProgress()
            {
                var progress = new G1BluetoothFirmwareProgress
                {
                    resetStatus = ResetPerformed,
                    currentStage = CurrentStage,
                    totalStages = TotalStages,
                    status = GetOverallStatus()
                };
                var firmwareIndex = 0;
                if (_bootApp != null)
                {
                    foreach (var bootProgress in _bootApp.Progresses)
                    {
                        // Files the boot app has not settled take the overall state: Aborted if it
                        // failed, Cancelled if it was cancelled, and InProgress otherwise.
                        var defaultStatus = OperationStatus.OperationStatus_Inprogress;
                        if (progress.status == OperationStatus.OperationStatus_Failed)
                        {
                            defaultStatus = OperationStatus.OperationStatus_Aborted;
                        }
                        else if (progress.status == OperationStatus.OperationStatus_Cancelled)
                        {
                            defaultStatus = OperationStatus.OperationStatus_Cancelled;
                        }

                        progress.AddStatusesItem(GetStatusFromProgress(bootProgress, firmwareIndex++, defaultStatus));
                    }
                }
                return progress;
            }
        }

        /// <summary>
        /// Reads the format strings and parameters of log lines and turns certain lines into
        /// callbacks for the device currently set by the DEVICE marker.
        /// </summary>
        internal class LogScanner
        {
            private readonly Action<object, object, object> _targetFound;
            private readonly NLog.Logger _log;
            private readonly Action<object> _updateFailed;
            private readonly Action<object> _crcMismatch;

            public LogScanner(NLog.Logger redirectLogger, Action<object, object, object> targetFound, Action<object> updateFailed, Action<object> crcMismatch)
            {
                _log = redirectLogger;
                _targetFound = targetFound;
                _updateFailed = updateFailed;
                _crcMismatch = crcMismatch;
            }

            /// <summary>
            /// The two target IDs collect across separate log lines until both are present. The
            /// device stays set until the next DEVICE marker.
            /// </summary>
            private object deviceTargetId;
            private object manifestTargetId;
            private object device;

            /// <summary>
            /// Every line goes through the marker check and all three detectors. A marker line does
            /// not match any detector's text.
            /// </summary>
            public void ScanLog(string format, params object[] parameters)
            {
                if (format.Equals(G1FirmwareUpdater.DEVICE))
                {
                    if (parameters != null && parameters.Length == 1)
                    {
                        _log.Info($"SET {G1FirmwareUpdater.DEVICE} as {parameters[0]}");
                        device = parameters[0];
                    }
                    else
                    {
                        _log.Info($"CLEAR #DEVICE#");
                        device = null;
                    }
                }
                HandleTargetId(format, parameters);
                CheckFailedImageCheck(format, parameters);
                UpdateFailed(format);
            }

            /// <summary>
            /// A "Target ID" line that starts with "Device" stores the device ID, and one that
            /// starts with "Manifest" stores the manifest ID. Once both are held, both are cleared
            /// and passed on as strings, but only if a device is set; otherwise the pair is
            /// dropped.
            /// </summary>
            private void HandleTargetId(string format, params object[] parameters)
            {
                if (format.Contains("Target ID"))
                {
                    if (format.StartsWith("Device") && parameters != null && parameters.Length > 0)
                    {
                        deviceTargetId = parameters[0];
                    }
                    if (format.StartsWith("Manifest") && parameters != null && parameters.Length > 0)
                    {
                        manifestTargetId = parameters[0];
                    }
                    if (deviceTargetId != null && manifestTargetId != null)
                    {
                        var d = deviceTargetId.ToString();
                        var m = manifestTargetId.ToString();
                        deviceTargetId = null;
                        manifestTargetId = null;
                        if (device != null)
                        {
                            _targetFound(d, m, device);
                        }
                    }
                }
            }

            /// <summary>
            /// Fires only for a line with exactly two parameters, a format starting "Device
            /// reports", and a second parameter equal to "CRC Mismatch".
            /// </summary>
            private void CheckFailedImageCheck(string format, params object[] parameters)
            {
                if (parameters == null || parameters.Length != 2)
                {
                    return;
                }
                if (format.StartsWith("Device reports") && parameters[1].Equals("CRC Mismatch") && device != null)
                {
                    _crcMismatch(device);
                }
            }

            /// <summary>
            /// The format must equal "Updates Failed" exactly, and a device must be set.
            /// </summary>
            private void UpdateFailed(string format)
            {
                if (format.Equals("Updates Failed") && device != null)
                {
                    _updateFailed(device);
                }
            }
        }

        /// <summary>
        /// Adapts the boot library's ILogger to NLog and passes every WriteLine to the scanner.
        /// </summary>
        internal class RedirectLogger : Elronex.Logging.ILogger
        {
            private readonly NLog.Logger _log;
            private readonly LogScanner _scanner;

            public RedirectLogger(NLog.Logger redirectLogger, LogScanner scanner = null)
            {
                _log = redirectLogger;
                _scanner = scanner;
            }

            public void WriteLine(LoggingLevel logLevel, string format, params object[] parameters)
            {
                // Levels are remapped: Error goes to Fatal, Trace (the same level as Debug) to Info.
                // Other levels are not written to NLog at all, but they are still scanned.
                switch (logLevel)
                {
                    case LoggingLevel.Error:
                        _log.Fatal(format, parameters);
                        break;
                    case LoggingLevel.Trace:
                        _log.Info(format, parameters);
                        break;
                }
                // A scanner is required here: the constructor allows null, but this call has no
                // null check.
                _scanner.ScanLog(format, parameters);
            }

            /// <summary>
            /// This method drops its input, so only lines written with WriteLine reach NLog or
            /// LogScanner.
            /// </summary>
            public void Write(LoggingLevel logLevel, string format, params object[] parameters)
            {
            }
        }

        /// <summary>
        /// WrongTargetId is zero, so it is also the default value. ValidTargetId can move to
        /// ValidButBadCrc, while target-ID mismatches and failures move entries to WrongTargetId.
        /// </summary>
        public enum FirmwareValidationState
        {
            WrongTargetId = 0,
            ValidTargetId,
            ValidButBadCrc
        }
    }
}
