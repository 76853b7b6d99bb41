/*
 * Defines a notification that names its alarm kind and links an ITeam and an IIcm, with change
 * events and a TelemetryStateIcmNotification protobuf form.
 */
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
	public enum IcmNotificationType
	{
		LowBatteryAlarm,
		TemperatureAlarm,
		RadioLinkLost,
		LackOfMotionAlarm,
		ManualAlarm,
		PressureAlarm,
		RemainingTimeAlarm
	}

	public interface IIcmNotification :
		INotification,
		System.ComponentModel.INotifyPropertyChanging,
		System.ComponentModel.INotifyPropertyChanged,
		IProtoBuf<TelemetryStateIcmNotification>
	{
		IcmNotificationType NotificationType { get; set; }
		ITeam Team { get; set; }
		IIcm Icm { get; set; }
	}
}
