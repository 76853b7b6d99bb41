/*
 * Telemetry message class holding a private string id property.
 */
namespace Elronex.AlphaService.Telemetry.Messages
{
	using global::System.ComponentModel;
	using global::ProtoBuf;

	public class IBaseMessage : ITelemetryMessage
	{
		string id { get; set; }
	}
}
