/*
 * Defines the OperationStatus outcome values and the Bluetooth service contracts built on the
 * blockable device service. The generic contract downloads a device log as bytes with progress
 * reports, and the module contract adds a DontSetTime flag.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;

    using Elronex.AlphaControl.Domain.Models;

    public enum OperationStatus
    {
        None,
        Passed,
        TimedOut,
        Failed,
        Cancelled,
        InProgress,
        CouldNotConnect,
        PassedWithWarnings
    }

    public interface IBluetoothModuleDeviceService :
        IBluetoothService<BluetoothModuleModel>
    {
        bool DontSetTime { get; set; }
    }

    public interface IBluetoothService<T> :
        IBlockableDeviceService<T>
        where T : BlockableDeviceModel
    {
        string RemoteNode { get; }

        /// <summary>
        /// The returned Guid is the same type that CancelLogDownload takes to stop a download.
        /// </summary>
        Guid DownloadLog(Elronex.AlphaControl.Infrastructure.AlphaService.IBluetoothDeviceInfo device,
            Action<OperationStatus, byte[]> completed, Action<double> progressMade);

        void CancelLogDownload(Guid taskId);
    }
}
