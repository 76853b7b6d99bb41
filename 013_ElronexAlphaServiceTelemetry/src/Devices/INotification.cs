/*
 * Defines the shape shared by notifications: a read-only id, severity, creation time, an optional
 * confirmation time with its confirmer, and an IsLocal flag.
 */
using System;

namespace Elronex.AlphaService.Telemetry.Devices
{
	public interface INotification :
		System.ComponentModel.INotifyPropertyChanging,
		System.ComponentModel.INotifyPropertyChanged
	{
		Guid Id { get; }
		Severity Severity { get; set; }

		DateTime CreatedAt { get; set; }
		DateTime? ConfirmedAt { get; set; }
		INotificationConfirmer ConfirmedBy { get; set; }
		bool IsLocal { get; set; }
	}
}
