/*
 * Selects the pressure-threshold standard, NFPA or EN, and the alarm level used within each.
 */
namespace Elronex.AlphaService.Telemetry
{
	public enum PressureThresholdComplianceMode
	{
		NFPA,
		EN
	}

	public enum PressureThresholdNfpaAlarmMode
	{
		Low,
		High,
		Nfpa2024
	}

	public enum PressureThresholdEnUkAlarmMode
	{
		LowNonUk,
		HighUk
	}
}
