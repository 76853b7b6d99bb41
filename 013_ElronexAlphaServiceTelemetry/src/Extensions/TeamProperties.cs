/*
 * Property-name strings for teams, including a version with its change time and the Icms and
 * Notifications members, each value equal to its identifier.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
	public static class TeamProperties
	{
		public const string Id = "Id";
		public const string Name = "Name";
		public const string Mission = "Mission";
		public const string Order = "Order";
		public const string Location = "Location";
		public const string Description = "Description";
		public const string Version = "Version";
		public const string VersionChangedAt = "VersionChangedAt";
		public const string Icms = "Icms";
		public const string Notifications = "Notifications";
	}
}
