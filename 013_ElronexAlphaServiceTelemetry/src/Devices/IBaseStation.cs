/*
 * Contract for a base station: its identity, name and state, the ICMs and notifications attached
 * to it, and change and disposal notifications.
 */
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Devices
{
    public interface IBaseStation : IDevice, INotifyPropertyChanging, INotifyPropertyChanged, IDisposable
    {
        Guid Id { get; }
        string Name { get; set; }
        TelemetryStateBaseStationState State { get; set; }
        ThreadSafeObservableCollection<IIcm> Icms { get; }
        ThreadSafeObservableCollection<INotification> Notifications { get; }
    }
}
