/*
 * Creates AlphaBase instances and their device-side buses; the overloads taking an IDevice build
 * the debug path, wrapping a DebugAlphaBaseServiceBus around the given device.
 */
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.Device.AlphaBase;
using Elronex.Device.Contracts;
using IDevice = Elronex.Device.Contracts.IDevice;
using Elronex.Library;
using Elronex.ServiceBus;
using System;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public class AlphaBaseFactory : IAlphaBaseFactory
    {
        public IAlphaBase Create(string serialNumber, int index, string description, IntPtr handle)
        {
            return new AlphaBase(serialNumber, index, description, handle);
        }

        public IAlphaBase Create(string serialNumber, int index, string description, IntPtr handle, IDevice device)
        {
            return new AlphaBase(serialNumber, index, description, handle, device);
        }

        public IServiceBus CreateDeviceServiceBus(string serialNumber, int index)
        {
            return new AlphaBaseDeviceServiceBus(serialNumber, index);
        }

        public IServiceBus CreateDeviceServiceBus(string serialNumber, int index, IDevice device)
        {
            // The new Guid string becomes the debug bus's message queue name, so each call gets
            // its own queue; the endpoint is the prefix plus serial, e.g. serial X1 gives
            // alphaService.device.alphaBase.X1.
            var id = Guid.NewGuid().ToString();
            var busName = "alphaService.device.alphaBase." + serialNumber;
            var serviceBus = new DebugAlphaBaseServiceBus(busName, id, serialNumber, index, device);
            // Wrapped in AlphaBaseDeviceServiceBus, the same outer type the non-debug overload
            // returns.
            return new AlphaBaseDeviceServiceBus(serialNumber, serviceBus);
        }
    }
}
