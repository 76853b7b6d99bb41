/*
 * Property-name strings for base stations, each value equal to its identifier.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
	public static class BaseStationProperties
	{
		public const string Id = "Id";
		public const string Name = "Name";
		public const string State = "State";
		public const string Icms = "Icms";
		public const string Notifications = "Notifications";
	}
}
