/*
 * Describes a device that can be blocked, recording who blocked it, its node and network node, and
 * when it was found. It also declares a handler that registers locators and works with a service
 * bus.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    using System;

    using Elronex.ServiceBus;

    public interface IBlockableDevice
    {
        bool IsBlocked { get; set; }

        string BlockedBy { get; set; }

        string Node { get; set; }

        string NetworkNode { get; set; }

        DateTime Discovered { get; set; }
    }

    public interface IBlockableDeviceHandler
    {
        void Register(IBlockableDeviceLocator locator);

        void Unregister(IBlockableDeviceLocator locator);

        void SubscribeServiceBus(IServiceBus serviceBus);

        void Send(IServiceBus serviceBus);
    }
}
