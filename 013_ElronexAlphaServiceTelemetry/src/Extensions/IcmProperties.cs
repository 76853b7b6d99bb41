/*
 * Gathers property-name strings for the Icm model, each value equal to its identifier, covering
 * identity, team, incident timestamps, link state, peripherals and notifications.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
	public static class IcmProperties
	{
		public const string Id = "Id";
		/// <summary>
		/// FirefighterName, TeamName, Evacuation and ParCheck share their names with ILunar
		/// properties.
		/// </summary>
		public const string FirefighterName = "FirefighterName";
		public const string TeamName = "TeamName";
		public const string Evacuation = "Evacuation";
		public const string ParCheck = "ParCheck";
		public const string State = "State";
		public const string PassAlarm = "PassAlarm";
		/// <summary>
		/// Same name as IncidentState on IPhysicalIcm and IVirtualIcm.
		/// </summary>
		public const string IncidentState = "IncidentState";
		public const string StartedAt = "StartedAt";
		public const string CurrentStatusReceivedAt = "CurrentStatusReceivedAt";
		public const string LostLinkRecognizedAt = "LostLinkRecognizedAt";
		/// <summary>
		/// StartBreathingRecognizedAt through FinishedAt share stems with ICylinderHistory
		/// pressures, e.g. IncidentStartedAt beside IncidentStartedPressure.
		/// </summary>
		public const string StartBreathingRecognizedAt = "StartBreathingRecognizedAt";
		public const string PressureCalculatedAt = "PressureCalculatedAt";
		public const string RemainingTime = "RemainingTime";
		public const string Duration = "Duration";
		public const string IncidentStartedAt = "IncidentStartedAt";
		public const string OnWayHomeStartedAt = "OnWayHomeStartedAt";
		public const string LocationReachedAt = "LocationReachedAt";
		public const string FinishedAt = "FinishedAt";
		public const string HasLostLink = "HasLostLink";
		public const string DeviceStatus = "DeviceStatus";
		public const string Peripherals = "Peripherals";
		public const string Notifications = "Notifications";
		public const string HasEscape = "HasEscape";
		public const string HasPortable = "HasPortable";
		public const string HasSecondman = "HasSecondman";
		public const string HasTic = "HasTic";
		public const string TeamId = "TeamId";
	}
}
