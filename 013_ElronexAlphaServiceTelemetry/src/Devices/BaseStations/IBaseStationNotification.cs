/*
 * Defines a base-station notification kind enum and an interface that adds that kind to a
 * notification with change events and a TelemetryStateBaseNotification protobuf form.
 */
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	public enum BaseStationNotificationType
	{
		PowerLost,
		BatteryLow,
		UsbConnectionLost,
		NetworkConnectionLost
	}

	public interface IBaseStationNotification :
		INotification,
		System.ComponentModel.INotifyPropertyChanging,
		System.ComponentModel.INotifyPropertyChanged,
		IProtoBuf<TelemetryStateBaseNotification>
	{
		BaseStationNotificationType NotificationType { get; set; }
	}
}
