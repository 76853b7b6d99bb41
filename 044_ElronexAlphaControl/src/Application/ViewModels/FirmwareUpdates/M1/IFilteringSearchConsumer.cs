/*
 * Collects found Bluetooth devices with their extended info, checks a device's region code, and is
 * told through Done when the search completes.
 */
using ELRONEX.Scba.M1;
using System.Collections.Generic;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public interface IFilteringSearchConsumer
    {
        bool CheckRegioncode(ExtendedDeviceInfo deviceInfo);
        void Done();
        Dictionary<IBluetoothDeviceModel, ExtendedDeviceInfo> BluetoothDevices { get; }
    }
}
