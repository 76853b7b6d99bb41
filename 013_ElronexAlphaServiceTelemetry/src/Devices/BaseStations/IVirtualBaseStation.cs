/*
 * Defines a base-station device that carries a machine name and is tied to
 * TelemetryStateBaseStationVirtual through IProtoBuf.
 */
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	public interface IVirtualBaseStation :
		IBaseStation,
		IDevice,
		IProtoBuf<TelemetryStateBaseStationVirtual>
	{
		string MachineName { get; set; }
	}
}
