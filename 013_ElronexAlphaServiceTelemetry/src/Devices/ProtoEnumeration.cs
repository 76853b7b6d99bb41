/*
 * Holds shared enums for addable devices, event types, incident states, state setters, GNSS fix
 * quality and severity.
 */
namespace Elronex.AlphaService.Telemetry.Devices
{
	public enum IcmAddableDevices
	{
		Tic,
		Escape,
		Secondman,
		Portable,
		ChemicalProtectionSuite
	}

	public enum IcmEventType
	{
		WithdrawalAlarm,
		WithdrawalAlarmAcknowledged
	}

	public enum IcmIncidentState
	{
		None,
		Activated,
		StartedBreathing,
		OnLocation,
		OnWayBack,
		Finished,
		Acknowledged,
		SetForDeletion,
		Available,
		WasOnLocation
	}

	public enum IcmSetIncidentState
	{
		None,
		ManualReached,
		PhysicalReached,
		ManualRetreat,
		PhysicalRetreat
	}

	/// <summary>
	/// Same order as GnssGpsQualityIndicators in Messages, so numeric values match, e.g.
	/// GnssGpsFixGps (2) and GNSS_GPS_FIX_GPS (2).
	/// </summary>
	public enum LocationGnssGpsQualityIndicators
	{
		GnssGpsFixUnspecified,
		GnssGpsFixInvalid,
		GnssGpsFixGps,
		GnssGpsFixDifferentialGps,
		GnssGpsFixPps,
		GnssGpsFixRealTimeKinematic,
		GnssGpsFixFloatRtk,
		GnssGpsFixEstimated,
		GnssGpsFixManualInputMode,
		GnssGpsFixSimulationMode,
	}

	public enum Severity
	{
		Information,
		Warning,
		Alarm
	}
}
