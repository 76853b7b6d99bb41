/*
 * Internal telemetry message that carries a single Vcn integer.
 */
namespace Elronex.AlphaService.Telemetry.Messages.Internal
{
	public class MessageIcmDelete : ITelemetryMessage
	{
		public int Vcn { get; set; }
	}
}
