/*
 * Property-name strings for sectors: id, name, version, version change time, Teams and Icms.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
	public static class SectorProperties
	{
		public const string Id = "Id";
		public const string Name = "Name";
		public const string Version = "Version";
		public const string VersionChangedAt = "VersionChangedAt";
		public const string Teams = "Teams";
		public const string Icms = "Icms";
	}
}
