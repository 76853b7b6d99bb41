/*
 * Field-less telemetry message; receivers can act on its type alone.
 */
namespace Elronex.AlphaService.Telemetry.Messages.Internal
{
	public class TelemetryBroadcastTelemetryState : ITelemetryMessage { }
}
