/*
 * Declares a disposable locator over blockable devices. It reports batches through found, lost and
 * changed callbacks and exposes its current known devices. Besides Refresh, Start and Stop, it
 * also takes batches of devices to add, remove or change directly.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    using System;
    using System.Collections.Generic;

    public interface IBlockableDeviceLocator : IDisposable
    {
        Action<IEnumerable<IBlockableDevice>> DevicesFound { get; set; }

        Action<IEnumerable<IBlockableDevice>> DevicesLost { get; set; }

        Action<IEnumerable<IBlockableDevice>> DevicesChange { get; set; }

        void Refresh();

        void Start();

        void Stop();

        IEnumerable<IBlockableDevice> KnownDevices { get; }

        void ChangeDevices(IEnumerable<IBlockableDevice> changedDevices);

        void RemoveDevices(IEnumerable<IBlockableDevice> removedDevices);

        void AddDevices(IEnumerable<IBlockableDevice> newDevices);
    }
}
