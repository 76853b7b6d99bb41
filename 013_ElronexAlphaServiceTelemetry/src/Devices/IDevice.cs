/*
 * Marker contract for devices, requiring only property-changed notification.
 */
using Elronex.AlphaService.Telemetry.Helper;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Devices
{
    public interface IDevice : INotifyPropertyChanged { }
}
