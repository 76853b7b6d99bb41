/*
 * Reports base station devices in batches through settable found, lost and changed callbacks. It
 * is controlled by Refresh, Start and Stop, and it is disposable.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService.BaseStation
{
    using System;
    using System.Collections.Generic;

    public interface IBaseStationDeviceLocator : IDisposable
    {
        Action<IEnumerable<BaseStationDevice>> DevicesFound { get; set; }

        Action<IEnumerable<BaseStationDevice>> DevicesLost { get; set; }

        Action<IEnumerable<BaseStationDevice>> DevicesChange { get; set; }

        void Refresh();

        void Start();

        void Stop();
    }
}
