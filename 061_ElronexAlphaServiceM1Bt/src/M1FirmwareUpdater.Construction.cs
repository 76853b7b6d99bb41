/*
 * Construction of the updater, which copies its collaborators into fields and turns the request's
 * file transfer list into a local firmware list plus one byte total. The bootloader map and
 * firmware list start empty here, and the firmware list is filled in request order.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaService.Contracts;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using Elronex.Logging;
using SystemInterface.IO;

namespace Elronex.AlphaService.M1.Bt
{
   public partial class M1FirmwareUpdater
   {
      /// <summary>
      /// Gives each announced file a temporary path the transferred parts are appended to, and sums the sizes the
      /// update waits for. A reset timeout of zero or less falls back to four seconds.
      /// </summary>
      public M1FirmwareUpdater(IServiceLocator serviceLocator, IServiceBusFactory serviceBusFactory,
         IBluetoothModuleFactory bluetoothModuleFactory, IPath pathImpl, M1BluetoothFirmwareProgramRequest request,
         IEnumerable<M1BluetoothFirmwareUpdateDevice> devices, M1FirmwareUpdaterModes m1FirmwareUpdaterMode)
         : base(serviceBusFactory)
      {
         _serviceLocator = serviceLocator;
         _bluetoothModuleFactory = bluetoothModuleFactory;
         _pathImpl = pathImpl;
         _m1FirmwareUpdaterMode = m1FirmwareUpdaterMode;
         _request = request;
         _devices = devices;
         // A positive request value is kept as it is, so 2500 stays 2500.
         _resetTimeout = request.resetTimeout > 0 ? request.resetTimeout : DefaultResetTimeout;
         _bootloaders = new Dictionary<M1BluetoothDevice, IBootloader>();
         _firmwares = new List<Tuple<int, string, M1FirmwareTransferRequest.FirmwareType>>();
         _logger = new RedirectLogger(Logger);
         foreach (var transfer in request.fileTransfers)
         {
            // GetRandomFileName only makes a name and creates no file.
            var file = _pathImpl.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            // Each entry keeps the file number, its temp path and its type; a repeated file number
            // gets its own entry.
            _firmwares.Add(new Tuple<int, string, M1FirmwareTransferRequest.FirmwareType>(transfer.fileNumber, file, transfer.type));
            // Two files of 1000 and 2000 bytes give a total of 3000.
            _totalSize += transfer.firmwareSize;
         }
         _logger.WriteLine(LoggingLevel.Info, "M1 firmware update for {0} files, {1} bytes", _firmwares.Count, _totalSize);
      }
   }
}
