/*
 * Discovery message carrying a device's state, serial id, description, index and handle; the debug
 * subtype adds a device object that the manager passes on to the factory.
 */
using Elronex.Device.AlphaBase;
using Elronex.ServiceBus;
using System;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public class AlphaBaseDiscoveryStateChanged
    {
        public DiscoveryState DeviceState { get; set; }

        public string SerialId { get; set; }

        public string Description { get; set; }

        public int Index { get; set; }

        public IntPtr Handle { get; set; }
    }

    public class DebugAlphaBaseDiscoveryStateChanged : AlphaBaseDiscoveryStateChanged
    {
        public Elronex.Device.Contracts.IDevice Device { get; set; }
    }
}
