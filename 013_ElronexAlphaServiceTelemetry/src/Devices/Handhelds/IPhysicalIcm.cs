/*
 * Defines a device that keeps an incident state together with how it was set, manual or physical,
 * and exposes boolean checks on whether the telemetric state may change and how it was set.
 */
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Helper;

namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
	public interface IPhysicalIcm :
		IIcm,
		IDeviceWithTeam,
		INotifyDisposing
	{
		#region Abstract

		IcmIncidentState IncidentState { get; set; }
		IcmSetIncidentState IncidentStateSetBy { get; set; }

		#endregion

		#region Methods

		bool CanChangeTelemetricIncidentStatus();
		bool DenyChangeTelemetricIncidentStatus();
		bool IsManualSet();
		bool IsPhysicalSet();

		#endregion
	}
}
