/*
 * Internal telemetry message that carries one ICM Guid.
 */
namespace Elronex.AlphaService.Telemetry.Messages.Internal
{
	using System;

	public class TelemetryIcmStatusReceived : ITelemetryMessage
	{
		public Guid IcmId { get; set; }
	}
}
