/*
 * Declares a service for blockable G1 devices reached over Bluetooth through a remote node; the
 * service can also download a device's log.
 */
using System;
using Elronex.Device.G1.Bt.Messages;
using Elronex.Library;
using Elronex.Library.Licensing;
using Elronex.ServiceBus;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public interface IG1BluetoothService<T> : IBlockableDeviceService<T>, IDisposable
        where T : BlockableDeviceModel
    {
        string RemoteNode { get; }

        /// <summary>
        /// Returns the id that CancelLogDownload takes to stop this download.
        /// </summary>
        Guid DownloadLog(
            G1BluetoothDevice device,
            Action<OperationStatus, byte[]> completed,
            Action<double> progressMade
        );
        void CancelLogDownload(Guid taskId);
    }
} // end namespace
