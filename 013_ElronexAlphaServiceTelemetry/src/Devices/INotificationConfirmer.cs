/*
 * Describes who confirmed a notification: a read-only id plus user and full names, with change
 * events and a TelemetryNotificationConfirmer form.
 */
using Elronex.AlphaService.Telemetry.Messages;
using System;

namespace Elronex.AlphaService.Telemetry.Devices
{
	public interface INotificationConfirmer :
		System.ComponentModel.INotifyPropertyChanging,
		System.ComponentModel.INotifyPropertyChanged,
		IProtoBuf<TelemetryNotificationConfirmer>
	{
		Guid Id { get; }
		string UserName { get; set; }
		string FullName { get; set; }
	}
}
