/*
 * Declares the Bluetooth operations run against M1 devices: radio presence, device discovery,
 * reading and writing configuration, single setting writes, device info, setting the clock, log
 * download, reset and service-time reset. The Async methods give their results through callbacks
 * instead of return values, several of them as a success flag paired with an Exception. The log
 * download instead returns an ITask that the caller starts and can cancel. IBluetoothModuleFactory
 * hands out module instances.
 */
using System;
using System.Collections.Generic;
using IO.Bluetooth;
using Elronex.Device.M1.Bt.Messages;
using ELRONEX;
using ELRONEX.Messaging;
using ELRONEX.Scba.M1;

namespace Elronex.Device.M1.Bt
{
    public interface IBluetoothModule
    {
        bool IsAvailable { get; }

        bool CheckForBluetoothModule();

        void RefreshDevicesAsync(Action<IBluetoothDeviceInfo> deviceFoundCallback, Action<IEnumerable<IBluetoothDeviceInfo>, Exception> completedCallback, string serviceFilter = null);

        void CancelDiscovery();

        void DownloadConfigFromDeviceAsync(IBluetoothDeviceInfo info, Action<bool, SystemConfiguration, UtcTimeUnix, int, double, Exception> completed);

        void UploadConfigToDeviceAsync(IBluetoothDeviceInfo info, SystemConfiguration config, UtcTimeUnix utcTimeUnix, int hoursUnderPressure, double systemPressureAlarm, Action<bool, Exception> completed);

        /// <summary>
        /// Takes a raw device address rather than an IBluetoothDeviceInfo, and the request can
        /// carry extra entries in its AdditionalSettings list.
        /// </summary>
        void UploadSettingToDeviceAsync(ulong addressAsLong, M1StorageAccessWriteRequest storageAccess, Action<bool, Exception> completed);

        void DownloadDeviceInfoFromDeviceAsync(IBluetoothDeviceInfo info, M1BluetoothDeviceInfoExtendedRequest.RequestedDeviceInfo requestedDeviceInfo, Action<bool, DeviceInfo, ExtendedDeviceInfo, Exception> completed);

        void SetTimeAsync(IBluetoothDeviceInfo info, Action<bool, Exception> completed);

        /// <summary>
        /// In LogDownloaderTask no work happens until ExecuteAsync is called on the returned task.
        /// </summary>
        ITask DownloadLogTask(IBluetoothDeviceInfo info, Guid taskId, Action<ITask, IDataLogInfo> logInfoReceived, Action<ITask, IDataLogData> logDataReceived, Action<ITask, Exception> error, Action<ITask> completed);

        void ResetDeviceAsync(IBluetoothDeviceInfo info, Action<bool> completed);

        /// <summary>
        /// Synchronous counterpart of ResetDeviceAsync, returning the success flag directly.
        /// </summary>
        bool ResetDeviceBlocking(IBluetoothDeviceInfo info);

        void ResetServiceTimeAsync(IBluetoothDeviceInfo info, Action<bool, Exception> completed);

        int ResetTimeout { get; set; }
    }

    public interface IBluetoothModuleFactory
    {
        IBluetoothModule GetModule();
    }
}
