/*
 * Sector property names from instance getters that each return their own member name; "Teams" and
 * "Icms" name a sector's member collections.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
    public class SectorPropertyNames
    {
        public string Id { get { return "Id"; } }
        public string Name { get { return "Name"; } }
        public string Version { get { return "Version"; } }
        public string VersionChangedAt { get { return "VersionChangedAt"; } }
        public string Teams { get { return "Teams"; } }
        public string Icms { get { return "Icms"; } }
    }
}
