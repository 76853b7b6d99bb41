/*
 * Defines a notification tied to an ITeam, whose kind enum has one member, ParTimerElapsed, with a
 * TelemetryStateTeamNotification form.
 */
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
	public enum TeamNotificationType
	{
		ParTimerElapsed
	}

	public interface ITeamNotification :
		INotification,
		System.ComponentModel.INotifyPropertyChanging,
		System.ComponentModel.INotifyPropertyChanged,
		IProtoBuf<TelemetryStateTeamNotification>
	{
		TeamNotificationType NotificationType { get; set; }
		ITeam Team { get; set; }
	}
}
