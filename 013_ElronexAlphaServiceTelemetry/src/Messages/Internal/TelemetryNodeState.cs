/*
 * Internal telemetry message that wraps a single TelemetryState value.
 */
namespace Elronex.AlphaService.Telemetry.Messages.Internal
{
	public class TelemetryNodeState : ITelemetryMessage
	{
		public TelemetryState TelemetryState { get; set; }
	}
}
