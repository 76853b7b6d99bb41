/*
 * Machine names and device type for the local node; only the human-readable name can be changed.
 */
using Elronex.AlphaService.Networking;

namespace Elronex.A2.Core.AlphaPersonalNetwork
{
    public interface IAlphaPersonalNetworkSettings
    {
        string MachineName { get; }
        string HumanReadableMachineName { get; set; }
        DeviceType DeviceType { get; }
    }
}
