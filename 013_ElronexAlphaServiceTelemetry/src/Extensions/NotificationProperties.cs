/*
 * Name strings for the six INotification properties; each value equals its constant and the
 * property it names, so renames must be made in both places.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
	public static class NotificationProperties
	{
		public const string Id = "Id";
		public const string Severity = "Severity";
		public const string CreatedAt = "CreatedAt";
		public const string ConfirmedAt = "ConfirmedAt";
		public const string ConfirmedBy = "ConfirmedBy";
		public const string IsLocal = "IsLocal";
	}
}
