/*
 * Receives firmware files in parts over the service bus and then runs a Bluetooth firmware update
 * on one or more M1 devices. HandleTransferPart appends each part to the temporary file for its
 * file number and adds the part length to a running total. Once that total equals the expected
 * size, Update starts a background job that checks each file's S0 manifest and creates one
 * bootloader per device. A second background job then polls the bootloaders, first through a reset
 * phase and then through an update phase, sending aggregate progress to the connected endpoint
 * about every 250 ms. A bus disconnect cancels every bootloader, and Dispose stops both jobs and
 * deletes the downloaded files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Logging;
using Elronex.ServiceBus;
using NLog;
using SystemInterface.IO;
using SystemWrapper.IO;
using Thread = System.Threading.Thread;
using IBackgroundProcess = Elronex.Library.Threading.IBackgroundProcess;
using IBackgroundFactory = Elronex.Library.Threading.IBackgroundFactory;

namespace Elronex.AlphaService.M1.Bt
{
   public partial class M1FirmwareUpdater : BluetoothDeviceBase
   {
      internal const int DEFAULT_TIMEOUT = 2000;
      internal const int DEFAULT_RETRIES = 25;
      internal const int DEFAULT_WAKE_TIMEOUT = 2000;
      internal const int DEFAULT_END_RETRIES = 5;
      internal const int DEFAULT_CONNECTION_RETRIES = 3;
      internal const bool QUERY_INFO_ONLY = false;
      internal const bool RELAXED_MODE = false;
      internal const bool DOWNGRADE_ALLOWED = false;

      /// <summary>
      /// 4 * 1000, i.e. 4000.
      /// </summary>
      private const int DefaultResetTimeout = 4 * 1000;
      private readonly IServiceLocator _serviceLocator;
      /// <summary>
      /// Runs PrepareUpdateAndStart; it is created by Update and stopped and disposed in Dispose.
      /// </summary>
      private IBackgroundProcess _backgroundPrepareAndStartFwUpdate;
      /// <summary>
      /// Runs RunUpdate; it is created by StartMonitorThread and stopped and disposed in Dispose.
      /// </summary>
      private IBackgroundProcess _backgroundMonitorFwUpdate;

      /// <summary>
      /// Chooses which BootloaderFactory method InitializeBootloaders uses for every device.
      /// </summary>
      public enum M1FirmwareUpdaterModes
      {
         FirmwareUpdate,
         FirmwareUpdateForLrr,
         FirmwareUpdateDoLrr
      };

      private readonly IBluetoothModuleFactory _bluetoothModuleFactory;
      private readonly M1FirmwareUpdaterModes _m1FirmwareUpdaterMode;
      /// <summary>
      /// These collaborators are protected fields with default implementations, so a subclass can
      /// replace file, stream and manifest access.
      /// </summary>
      protected IBootloaderFactory _bootloaderFactory = new BootloaderFactory();
      protected IManifestRecordS0 _manifestRecordS0 = new ManifestRecordS0();
      protected IStreamReaderFactory _streamReaderFactory = new SystemWrapper.IO.StreamReaderFactoryWrap();
      protected IFileStreamFactory _fileStreamFactory = new SystemWrapper.IO.FileStreamFactoryWrap();
      protected IFile _fileImpl = new FileWrap();
      protected IPath _pathImpl = new PathWrap();

      /// <summary>
      /// A new Guid is built from the request's byte array on every read; HandleTransferPart
      /// compares incoming parts against it.
      /// </summary>
      public Guid RequestId { get { return new Guid(_request.requestId); } }

      private readonly M1BluetoothFirmwareProgramRequest _request;
      private readonly IEnumerable<M1BluetoothFirmwareUpdateDevice> _devices;
      /// <summary>
      /// Item1 is the file number that parts and devices refer to, Item2 the local file path that
      /// parts are appended to and manifests are read from, and Item3 the firmware type passed on
      /// to the bootloader. The list also serves as the lock for writes to those files.
      /// </summary>
      private readonly List<Tuple<int, string, M1FirmwareTransferRequest.FirmwareType>> _firmwares;
      /// <summary>
      /// Holds one bootloader per device and serves as the lock for every enumeration and change of
      /// the map, because the bus thread and both background jobs all use it.
      /// </summary>
      private readonly Dictionary<M1BluetoothDevice, IBootloader> _bootloaders;
      private static ApplicationLayer.BootAppConfigurator _builder;
      /// <summary>
      /// Passed to every bootloader and used by VerifyUpdate to report manifest errors.
      /// </summary>
      private static RedirectLogger _logger;
      /// <summary>
      /// HandleTransferPart compares this with _totalDownloaded to decide when every part has
      /// arrived.
      /// </summary>
      private readonly long _totalSize;

      private readonly int _resetTimeout;
      private bool _disposed;
      private long _totalDownloaded;

      /// <summary>
      /// Delegates to the overload that takes an IPath, passing a new PathWrap.
      /// </summary>
      public M1FirmwareUpdater(IServiceLocator serviceLocator, IServiceBusFactory serviceBusFactory,
         IBluetoothModuleFactory bluetoothModuleFactory, M1BluetoothFirmwareProgramRequest request,
         IEnumerable<M1BluetoothFirmwareUpdateDevice> devices, M1FirmwareUpdaterModes m1FirmwareUpdaterMode)
         : this(serviceLocator, serviceBusFactory, bluetoothModuleFactory, new PathWrap(), request, devices,
            m1FirmwareUpdaterMode)
      {
      }
      protected override void Dispose(bool dispose)
      {
         // Both jobs are stopped before they are disposed, and only then are the downloaded files
         // deleted.
         if (!_disposed && dispose)
         {
            try
            {
               if(_backgroundPrepareAndStartFwUpdate != null)
                  _backgroundPrepareAndStartFwUpdate.Stop();

               if(_backgroundMonitorFwUpdate != null)
                  _backgroundMonitorFwUpdate.Stop();

               TypeExtensions.SafeDispose(ref _backgroundPrepareAndStartFwUpdate);
               TypeExtensions.SafeDispose(ref _backgroundMonitorFwUpdate);

               // Every file in _firmwares that exists is deleted, whether or not the update ran.
               foreach (var firmware in _firmwares)
               {
                  if (_fileImpl.Exists(firmware.Item2))
                     _fileImpl.Delete(firmware.Item2);
               }
            }
            catch
            {
            }
         }

         _disposed = true;
         base.Dispose(dispose);
      }

      /// <summary>
      /// Sent as the reply to a successful connect and carries this updater's request id.
      /// </summary>
      protected override object CreateSuccessfulConnectResponse()
      {
         return new M1BluetoothFirmwareProgramResponse()
         {
            requestId = RequestId.ToByteArray(),
            status = OperationStatus.Success
         };
      }

      protected override void SubscribeToMessages(IServiceBus serviceBus)
      {
         // Transfer parts are the only message this updater subscribes to.
         serviceBus.Subscribe<M1FirmwareTransferPart>(HandleTransferPart);
      }

      public EventHandler<EventArgs> Disconnected { get; set; }

      protected override void OnServiceBusDisconnected()
      {
         if (Disconnected != null)
            Disconnected(this, new EventArgs());

         // Cancelling the bootloaders lets both polling loops see the devices leave InProgress and
         // stop.
         lock (_bootloaders)
         {
            foreach (var b in _bootloaders)
            {
               b.Value.Cancel();
            }
         }
      }

      private void HandleTransferPart(IMessageArgs args, M1FirmwareTransferPart part)
      {
         // The subscription receives parts for every request, so parts whose requestId does not
         // match this updater are ignored.
         if (new Guid(part.requestId) != RequestId)
            return;

         var transferResponse = new M1FirmwareTransferPartResponse { requestId = _request.requestId };

         // A part that declares more bytes than it carries is refused with Error, and nothing is
         // written or counted.
         if (part.firmwarePart.Length < part.partLength)
         {
            transferResponse.status = OperationStatus.Error;
         }
         else
         {
            try
            {
               lock (_firmwares)
               {
                  // First throws when no entry has this file number. The catch below turns that
                  // into an Error response.
                  var firmware = _firmwares.First(t => t.Item1 == part.fileNumber);

                  if (firmware != null)
                  {
                     // FileMode.Append adds each part to the end of the file, so parts must arrive
                     // in order. A part that fails is not counted.
                     using (IFileStream fileStream = _fileStreamFactory.Create(firmware.Item2, System.IO.FileMode.Append))
                     {
                        fileStream.Write(part.firmwarePart, 0, part.partLength);
                     }

                     // Example: with _totalSize 1000, parts of 600 and 400 bytes bring the total
                     // to 1000, and the check below then starts the update.
                     _totalDownloaded += part.partLength;
                     transferResponse.status = OperationStatus.Success;
                  }
                  else
                  {
                     transferResponse.status = OperationStatus.Error;
                  }
               }
            }
            catch (Exception exp)
            {
               Logger.ErrorException("Error downloading firmware", exp);
               transferResponse.status = OperationStatus.Error;
            }
         }

         // Each part gets a status reply addressed to the connected endpoint, sent before any
         // update is started.
         var toSend = new MessageQueueItem { Message = transferResponse, ReceiverEndpoint = ConnectedEndPoint };
         SendMessage(toSend);

         // The update starts only when the counted bytes exactly equal _totalSize. Any part that
         // is refused or fails leaves the total short.
         if (_totalSize == _totalDownloaded)
            Update();
      }

      public void Update()
      {
         // The update runs on a background action, so the transfer handler returns at once.
         _backgroundPrepareAndStartFwUpdate = _serviceLocator.Resolve<IBackgroundFactory>().CreateBackgroundAction(PrepareUpdateAndStart);
         _backgroundPrepareAndStartFwUpdate.Start("firmwareUpdate");
      }

      /// <summary>
      /// Creates bootloaders for the requested devices and starts the update
      /// </summary>
      private void PrepareUpdateAndStart()
      {
         // Rebuilds the bootloader map from scratch on each run.
         InitializeBootloaders();

         // A failed manifest check has already reported the error, so the update does not start.
         lock (_bootloaders)
         {
            if (_bootloaders.Count < _devices.Count())
               return;
         }

         StartMonitorThread();
      }

      private void InitializeBootloaders()
      {
         lock (_bootloaders)
         {
            // Clearing first means a second run does not keep bootloaders from an earlier one.
            _bootloaders.Clear();

            foreach (var device in _devices)
            {
               // Each device is wrapped in the device-info type that the bootloader factory
               // accepts.
               var mydevice = new M1BluetoothModule.DeviceInfoWrapper(device.device);

               var resolvedFirmwares = new List<Tuple<ISP.ManifestRecord, string, M1FirmwareTransferRequest.FirmwareType>>();

               // Only the files whose numbers the device lists are checked and handed to that
               // device's bootloader.
               foreach (var firmware in _firmwares.Where(x => device.fileNumbers.Contains(x.Item1)))
               {
                  var resolvedFirmware = VerifyUpdate(firmware.Item2);

                  // The first file that fails its check ends the whole method, not just this
                  // device. Devices that were already handled keep their bootloaders, so the map
                  // ends up smaller than _devices.
                  if (resolvedFirmware == null)
                     return;

                  resolvedFirmwares.Add(new Tuple<ISP.ManifestRecord, string, M1FirmwareTransferRequest.FirmwareType>(
                     resolvedFirmware, firmware.Item2, firmware.Item3));
               }

               // An unlisted mode adds no bootloader, which also makes PrepareUpdateAndStart stop.
               switch (_m1FirmwareUpdaterMode)
               {
                  case M1FirmwareUpdaterModes.FirmwareUpdate:
                     // Dictionary.Add throws if two entries in the request name the same device.
                     _bootloaders.Add(device.device, _bootloaderFactory.Create(_bluetoothModuleFactory, mydevice, resolvedFirmwares, _logger, _resetTimeout));
                     break;
                  case M1FirmwareUpdaterModes.FirmwareUpdateForLrr:
                     _bootloaders.Add(device.device, _bootloaderFactory.CreateWithStep3(_bluetoothModuleFactory, mydevice, resolvedFirmwares, _logger, _resetTimeout));
                     break;
                  case M1FirmwareUpdaterModes.FirmwareUpdateDoLrr:
                     _bootloaders.Add(device.device, _bootloaderFactory.CreateForStep3(_bluetoothModuleFactory, mydevice, resolvedFirmwares, _logger, _resetTimeout));
                     break;
               }
            }
         }
      }

      private ISP.ManifestRecord VerifyUpdate(string path)
      {
         ISP.ManifestRecord manifest;
         try
         {
            string s0Record;

            using (IStreamReader sr = _streamReaderFactory.Create(path))
            {
               // Only the first line is read; it is expected to be the S0 record that holds the
               // manifest.
               s0Record = sr.ReadLine();
            }

            manifest = _manifestRecordS0.GetManifestFromS0(s0Record);

            // Each rejection below sends an Error progress message with its own reason to the
            // connected endpoint and returns null, which InitializeBootloaders treats as a stop.
            if (manifest == null)
            {
               var progress = new M1BluetoothFirmwareProgressResponse
               {
                  requestId = _request.requestId,
                  status = OperationStatus.Error,
                  reason = M1BluetoothFirmwareFailureReason.BinFile_Missing_Manifest
               };

               var toSend = new MessageQueueItem { Message = progress, ReceiverEndpoint = ConnectedEndPoint };
               _logger.WriteLine(LoggingLevel.Error, "Manifest not found in update");
               SendMessage(toSend);

               return null;
            }
         }
         catch (Exception exp)
         {
            var progress = new M1BluetoothFirmwareProgressResponse
            {
               requestId = _request.requestId,
               status = OperationStatus.Error,
               reason = M1BluetoothFirmwareFailureReason.BinFile_Bad_Format
            };

            var toSend = new MessageQueueItem { Message = progress, ReceiverEndpoint = ConnectedEndPoint };
            _logger.WriteLine(LoggingLevel.Error, "Error while trying to read manifest: {0}", exp.Message);
            SendMessage(toSend);
            return null;
         }

         // A manifest whose communication mode is not BT_CLIENT is reported as
         // BinFile_Not_Bluetooth_Bin.
         if (manifest.communicationMode != ISP.ManifestRecord.CommunicationMode.BT_CLIENT)
         {
            var progress = new M1BluetoothFirmwareProgressResponse
            {
               requestId = _request.requestId,
               status = OperationStatus.Error,
               reason = M1BluetoothFirmwareFailureReason.BinFile_Not_Bluetooth_Bin
            };

            var toSend = new MessageQueueItem { Message = progress, ReceiverEndpoint = ConnectedEndPoint };
            _logger.WriteLine(LoggingLevel.Error, "A non bluetooth srec was passed to the bluetooth updater");
            SendMessage(toSend);
            return null;
         }

         // Also reported as BinFile_Not_Bluetooth_Bin, when there are no Bluetooth server settings
         // or their pairing key differs from the expected literal.
         if (!manifest.HasBluetoothServerSettings || (manifest.bluetoothServerSettings.pairingKey != "1234"))
         {
            var progress = new M1BluetoothFirmwareProgressResponse
            {
               requestId = _request.requestId,
               status = OperationStatus.Error,
               reason = M1BluetoothFirmwareFailureReason.BinFile_Not_Bluetooth_Bin
            };

            var toSend = new MessageQueueItem { Message = progress, ReceiverEndpoint = ConnectedEndPoint };
            _logger.WriteLine(LoggingLevel.Error, "Bad bluetooth server settings, Pin {0}, Destination {1:X4}"
               , manifest.bluetoothServerSettings.pairingKey
               , manifest.bluetoothServerSettings.destination);

            SendMessage(toSend);
            return null;
         }
         return manifest;
      }

      /// <summary>
      /// Only rstInProgress and rstNotStarted count as not reset. Every other status, whatever it
      /// means, ends the wait for that device.
      /// </summary>
      private bool IsResetted(M1BluetoothResetStatus resetPerformed)
      {
         switch (resetPerformed)
         {
            case M1BluetoothResetStatus.rstInProgress:
            case M1BluetoothResetStatus.rstNotStarted:
               {
                  return false;
               }

            default:
               {
                  return true;
               }
         }
      }

      private void Step1_Reset()
      {
         // Polls about every 250 ms and sends aggregate progress on each pass, including the last
         // one.
         while (true)
         {
            var progress = new M1BluetoothFirmwareProgressResponse
            {
               requestId = _request.requestId,
               status = OperationStatus.InProgress
            };

            var inProgress = false;
            var allReset = true;
            lock (_bootloaders)
            {
               foreach (var item in _bootloaders)
               {
                  // allReset is overwritten with each item's status rather than combined.
                  // Process_Step1 therefore runs on an item only if the item before it in this
                  // pass reports reset, and the first item always runs. Example: if A is still in
                  // progress, B's Process_Step1 is skipped, but B's progress is still reported.
                  if (allReset)
                  {
                     item.Value.Process_Step1();
                  }

                  allReset = IsResetted(item.Value.ResetPerformed);

                  var p = item.Value.GetProgress();
                  p.device = item.Key;
                  inProgress = (p.status == OperationStatus.InProgress) || inProgress;

                  progress.AddProgressItem(p);
               }
               // Success here only means that no device reports InProgress.
               progress.status = inProgress ? OperationStatus.InProgress : OperationStatus.Success;
            }

            var toSend = new MessageQueueItem { Message = progress, ReceiverEndpoint = ConnectedEndPoint };
            SendMessage(toSend);

            // The loop ends when the last bootloader enumerated reports reset. With no
            // bootloaders, allReset stays true and the loop ends after one pass.
            if (allReset) break;
            Thread.Sleep(250);
         }
      }

      public void Step2_Update()
      {
         // Every bootloader is advanced on each pass, and the loop repeats about every 250 ms
         // until none reports InProgress.
         while (true)
         {
            var progress = new M1BluetoothFirmwareProgressResponse
            {
               requestId = _request.requestId,
               status = OperationStatus.InProgress
            };

            var inProgress = false;
            lock (_bootloaders)
            {
               foreach (var item in _bootloaders)
               {
                  item.Value.Process_Step2();
                  var p = item.Value.GetProgress();
                  p.device = item.Key;
                  inProgress = ((p.status == OperationStatus.InProgress) || inProgress);
                  Logger.Info(string.Format("progress:{0} inProgress:{1}", p, inProgress));
                  progress.AddProgressItem(p);
               }
               // The overall status becomes Success once nothing is InProgress, even if some
               // devices ended in another state. The per-device items carry the details.
               progress.status = inProgress ? OperationStatus.InProgress : OperationStatus.Success;
            }

            var toSend = new MessageQueueItem { Message = progress, ReceiverEndpoint = ConnectedEndPoint };
            SendMessage(toSend);
            if( ! inProgress) break;
            Thread.Sleep(250);
         }
      }

      private void StartMonitorThread()
      {
         _backgroundMonitorFwUpdate =
            _serviceLocator.Resolve<IBackgroundFactory>().CreateBackgroundAction(RunUpdate);
         _backgroundMonitorFwUpdate.Start("firmwareUpdateMonitor");
      }

      /// <summary>
      /// Keeps the machine awake, then finishes the whole reset phase before any device is updated.
      /// </summary>
      private void RunUpdate()
      {
         NativeMethods.PreventSleep();
         Step1_Reset();
         Step2_Update();
      }

      /// <summary>
      /// Adapts the bootloader logging interface to NLog: Error goes to Fatal, Info to Info and
      /// Debug to Trace, and any other level is dropped.
      /// </summary>
      internal class RedirectLogger : Elronex.Logging.ILogger
      {
         private readonly NLog.Logger _redirect;

         public RedirectLogger(NLog.Logger redirectLogger)
         {
            _redirect = redirectLogger;
         }

         public void WriteLine(LoggingLevel logLevel, string format, params object[] parameters)
         {
            switch (logLevel)
            {
               case LoggingLevel.Error:
                  _redirect.Fatal(format, parameters);
                  break;
               case LoggingLevel.Info:
                  _redirect.Info(format, parameters);
                  break;
               case LoggingLevel.Debug:
                  _redirect.Trace(format, parameters);
                  break;
            }
         }

         /// <summary>
         /// Output through Write is discarded; only WriteLine reaches NLog.
         /// </summary>
         public void Write(LoggingLevel logLevel, string format, params object[] parameters)
         {
         }
      }
   }

   /// <summary>
   /// Instance wrapper around the static S0 manifest parser, so _manifestRecordS0 can be held and
   /// replaced through an interface.
   /// </summary>
   internal class ManifestRecordS0 : IManifestRecordS0
   {
      public ISP.ManifestRecord GetManifestFromS0(string s0Record)
      {
         return SRecordEncrypter.S0ManifestRecord.GetManifestFromS0(s0Record);
      }
   }

   /// <summary>
   /// Each public method fixes one updater mode and builds a Bootloader with it; otherwise their
   /// arguments are passed through unchanged.
   /// </summary>
   class BootloaderFactory : IBootloaderFactory
   {
      public IBootloader Create(IBluetoothModuleFactory bluetoothModuleFactory, IO.Bluetooth.IBluetoothDeviceInfo info,
         List<Tuple<ISP.ManifestRecord, string, M1FirmwareTransferRequest.FirmwareType>> firmwares, Elronex.Logging.ILogger logger, int resetTimeout)
      {
         return Create(bluetoothModuleFactory, info, firmwares, logger, resetTimeout, M1FirmwareUpdater.M1FirmwareUpdaterModes.FirmwareUpdate);
      }

      public IBootloader CreateWithStep3(IBluetoothModuleFactory bluetoothModuleFactory, IO.Bluetooth.IBluetoothDeviceInfo info,
        List<Tuple<ISP.ManifestRecord, string, M1FirmwareTransferRequest.FirmwareType>> firmwares, Elronex.Logging.ILogger logger, int resetTimeout)
      {
         return Create(bluetoothModuleFactory, info, firmwares, logger, resetTimeout, M1FirmwareUpdater.M1FirmwareUpdaterModes.FirmwareUpdateForLrr);
      }

      public IBootloader CreateForStep3(IBluetoothModuleFactory bluetoothModuleFactory, IO.Bluetooth.IBluetoothDeviceInfo info,
         List<Tuple<ISP.ManifestRecord, string, M1FirmwareTransferRequest.FirmwareType>> firmwares, Elronex.Logging.ILogger logger, int resetTimeout)
      {
         return Create(bluetoothModuleFactory, info, firmwares, logger, resetTimeout, M1FirmwareUpdater.M1FirmwareUpdaterModes.FirmwareUpdateDoLrr);
      }

      private static IBootloader Create(IBluetoothModuleFactory bluetoothModuleFactory, IO.Bluetooth.IBluetoothDeviceInfo info, List<Tuple<ISP.ManifestRecord, string, M1FirmwareTransferRequest.FirmwareType>> firmwares, Elronex.Logging.ILogger logger, int resetTimeout, M1FirmwareUpdater.M1FirmwareUpdaterModes m1FirmwareUpdaterMode)
      {
         return new Bootloader(bluetoothModuleFactory, info, firmwares, logger, resetTimeout, m1FirmwareUpdaterMode);
      }
   }
}
