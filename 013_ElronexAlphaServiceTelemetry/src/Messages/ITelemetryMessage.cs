namespace Elronex.AlphaService.Telemetry.Messages
{
	/// <summary>
	/// Marks every message of the telemetry assembly; buses forward and serializers register by it.
	/// </summary>
	public interface ITelemetryMessage
	{
	}
}

namespace Elronex.AlphaService.Telemetry.Messages.Internal
{
	using System;

	/// <summary>
	/// Beeper requests and responses, matched by the notification they are for.
	/// </summary>
	public interface ITelemetryActivateBeeper : ITelemetryMessage
	{
		Guid NotificationId { get; }
	}
}
