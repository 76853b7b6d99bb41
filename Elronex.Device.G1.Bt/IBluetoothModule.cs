using System;
using System.Collections.Generic;
using IO.Bluetooth;
using ELRONEX.Messaging;
using ELRONEX.Scba.G1;

namespace Elronex.Device.G1.Bt
{
    /// <summary>
    /// The local radio and the G1 units it reaches. Callbacks run on a pool thread.
    /// </summary>
    public interface IBluetoothModule
    {
        bool IsAvailable { get; }

        bool CheckForBluetoothModule();

        void RefreshDevicesAsync(Action<IBluetoothDeviceInfo> deviceFoundCallback, Action<IEnumerable<IBluetoothDeviceInfo>, Exception> completedCallback, string serviceFilter = null);

        void DownloadConfigFromDeviceAsync(IBluetoothDeviceInfo info, Action<bool, SystemConfiguration, Exception> completed);

        void UploadConfigToDeviceAsync(IBluetoothDeviceInfo info, SystemConfiguration config, Action<bool, Exception> completed);

        void DownloadDeviceInfoFromDeviceAsync(IBluetoothDeviceInfo info, Action<bool, DeviceInfo, Exception> completed);

        /// <summary>Sets the unit's clock to the current UTC time.</summary>
        void SetTime(IBluetoothDeviceInfo info, Action<bool, Exception> completed);

        /// <summary>
        /// Returns a task that has not started yet; the caller starts it with ExecuteAsync.
        /// </summary>
        ITask DownloadLogTask(IBluetoothDeviceInfo info, Guid taskId, Action<ITask, IToC> tocReceived, Action<ITask, IBlock> blockReceived, Action<ITask, Exception> error, Action<ITask> completed);

        /// <summary>Restarts the unit (power off), so it comes up in its bootloader.</summary>
        void ResetDeviceAsync(IBluetoothDeviceInfo info, Action<bool> completed);

        /// <summary>
        /// For a unit already restarted into its bootloader: nothing to send, the callback runs on a pool thread.
        /// </summary>
        void PrepareConnectedDeviceAsync(Action completed);

        int ResetTimeout { get; set; }
    }

    /// <summary>
    /// A long-running device operation that can be cancelled and is identified by TaskId.
    /// </summary>
    public interface ITask
    {
        Guid TaskId { get; }

        void ExecuteAsync();

        void Cancel();
    }

    /// <summary>
    /// The unit's table of contents: the cell addresses of the logged blocks, each BlockSize bytes.
    /// </summary>
    public interface IToC
    {
        IEnumerable<uint> Blocks { get; }
        uint BlockSize { get; }
    }

    /// <summary>
    /// One downloaded log block; BlockNumber counts from 0 in table order.
    /// </summary>
    public interface IBlock
    {
        int BlockNumber { get; }
        byte[] Data { get; }
    }

    /// <summary>
    /// Raised to a callback when no connection to the unit could be made.
    /// </summary>
    public class CouldNotConnectException : Exception
    {
        public CouldNotConnectException()
            : base("Could not connect to the bluetooth device.")
        {
        }
    }
}
