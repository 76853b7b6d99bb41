/*
 * Team property names from instance getters, each returning its own member name as a string.
 * "Version" and "VersionChangedAt" repeat the sector names of the same spelling. "Icms" and
 * "Notifications" name the team's nested collections.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
    public class TeamPropertyNames
    {
        public string Id { get { return "Id"; } }
        public string Name { get { return "Name"; } }
        public string Mission { get { return "Mission"; } }
        public string Order { get { return "Order"; } }
        public string Location { get { return "Location"; } }
        public string Description { get { return "Description"; } }
        public string Version { get { return "Version"; } }
        public string VersionChangedAt { get { return "VersionChangedAt"; } }
        public string Icms { get { return "Icms"; } }
        public string Notifications { get { return "Notifications"; } }
    }
}
