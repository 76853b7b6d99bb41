/*
 * Ties a notification kind to an ITeam, an IIcm and a sensor, with a
 * TelemetryStateAltairNotification protobuf form.
 */
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
	public enum AltairNotificationType
	{
		BatteryLow,
		PumpFailure,
		SensorSignalFailure,
		SensorHighAlarm,
		SensorLowAlarm,
		LackOfMotionAlarm,
		Lost,
		/// <summary>
		/// Unknown is pinned at 999; the other members take 0 to 6 in declaration order.
		/// </summary>
		Unknown = 999
	}

	public interface IAltairNotification :
		INotification,
		System.ComponentModel.INotifyPropertyChanging,
		System.ComponentModel.INotifyPropertyChanged,
		IProtoBuf<TelemetryStateAltairNotification>
	{
		AltairNotificationType NotificationType { get; set; }
		ITeam Team { get; set; }
		IIcm Icm { get; set; }
		IAltairSensor Sensor { get; set; }
	}
}
