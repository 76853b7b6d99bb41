/*
 * Holds the pressures recorded at points of a cylinder's use, from start and first breathing
 * through incident, location, withdrawal and finish.
 */
using Elronex.Device.AlphaBase.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
	public interface ICylinderHistory
	{
		IPressure StartedPressure { get; }
		IPressure StartBreathingRecognizedPressure { get; }
		IPressure IncidentStartedPressure { get; }
		IPressure OnWayHomeStartedPressure { get; }
		IPressure FinishedPressure { get; }

		IPressure LocationReachedPressure { get; }
		IPressure WithdrawalPressure { get; }
		IPressure WithdrawalAckPressure { get; }
	}
}
