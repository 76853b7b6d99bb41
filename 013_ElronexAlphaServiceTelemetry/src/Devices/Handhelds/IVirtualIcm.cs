/*
 * Defines a device variant that keeps an incident state without the setter-source property of
 * IPhysicalIcm and maps to TelemetryStateIcmVirtual.
 */
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Helper;

namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
	public interface IVirtualIcm :
		IIcm,
		IDeviceWithTeam,
		INotifyDisposing,
		IProtoBuf<TelemetryStateIcmVirtual>
	{
		#region Abstract
		IcmIncidentState IncidentState { get; set; }
		#endregion Abstract
	}
}
