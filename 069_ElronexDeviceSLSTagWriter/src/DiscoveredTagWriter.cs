/*
 * Records one discovered port: its name, firmware version text and opened device.
 */
using Elronex.Device.Contracts;

namespace Elronex.Device.SLS.TagWriter
{
    public class DiscoveredTagWriter
    {
        public string VersionString { get; set; }
        public string PortName { get; set; }
        public IDevice Device { get; set; }
    }
}
