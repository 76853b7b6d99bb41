/*
 * Base station property names as instance getters, each returning a string equal to its own member
 * name, so callers need an instance.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
    public class BaseStationPropertyNames
    {
        public string Id { get { return "Id"; } }
        public string Name { get { return "Name"; } }
        public string State { get { return "State"; } }
        public string Icms { get { return "Icms"; } }
        public string Notifications { get { return "Notifications"; } }
    }
}
