/*
 * Internal request and response messages for beeper activation, each tied to a notification id.
 * Each request subclass adds a notification type for its device family, and the ICM request also
 * carries the ICM id. Responses report through CanActivate whether activation is allowed.
 */
namespace Elronex.AlphaService.Telemetry.Messages.Internal
{
	using System;
	using Elronex.AlphaService.Telemetry.Devices.BaseStations;
	using Elronex.AlphaService.Telemetry.Devices.Handhelds;
	using Elronex.AlphaService.Telemetry.Devices.Peripherals;

	public abstract class TelemetryActivateBeeperRequestBase : ITelemetryActivateBeeper
	{
		public Guid NotificationId { get; set; }
	}

	public class TelemetryActivateBeeperRequestIcm : TelemetryActivateBeeperRequestBase
	{
		public Guid IcmId { get; set; }

		public IcmNotificationType NotificationType { get; set; }
	}

	public class TelemetryActivateBeeperRequestAltair : TelemetryActivateBeeperRequestBase
	{
		public AltairNotificationType NotificationType { get; set; }
	}

	public class TelemetryActivateBeeperRequestBaseStation : TelemetryActivateBeeperRequestBase
	{
		public BaseStationNotificationType NotificationType { get; set; }
	}

	/// <summary>
	/// Shared response shape; of the response types, only the ICM subclass adds a device id.
	/// </summary>
	public abstract class TelemetryActivateBeeperResponseBase : ITelemetryActivateBeeper
	{
		public Guid NotificationId { get; set; }

		public bool CanActivate { get; set; }
	}

	public class TelemetryActivateBeeperResponseIcm : TelemetryActivateBeeperResponseBase
	{
		public Guid IcmId { get; set; }
	}

}
