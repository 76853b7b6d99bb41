/*
 * Wraps a base station device model, exposing its id, an editable computer name beside the
 * original, and a telemetry flag.
 */
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.BaseStations
{
	public interface IBaseStationDeviceViewModel
	{
		BaseStationDeviceModel Device { get; }
		string BaseId { get; }
		string ComputerName { get; set; }
		string OriginalComputerName { get; }
		bool IsMonitoredInTelemetry { get; set; }
	}
}
