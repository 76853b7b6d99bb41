/*
 * Keeps the locator's SLS tag writer devices in step with the writers that a node reports. Send
 * posts an SLS request. The subscribed callback compares the devices known for the responding node
 * with the reply by serial id. It adds unknown ones, removes vanished ones, and copies new details
 * into changed ones. Register must run before any response is handled, because the callback reads
 * the shared locator field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public class SlsWriterHandler : IBlockableDeviceHandler
    {
        IBlockableDeviceLocator _locator;
        public void Register(IBlockableDeviceLocator locator) { _locator = locator; }
        public void Unregister(IBlockableDeviceLocator locator) { _locator = null; }
        public void SubscribeServiceBus(IServiceBus serviceBus)
        {
            serviceBus.Subscribe<AvailableSLSTagWriterResponse>((args, message) =>
            {
                var knownDevices = _locator.KnownDevices
                    .OfType<ISlsTagWriterDevice>()
                    .Where(device => device.Node == args.Source)
                    .ToList();

                var newDevices = message
                    .devices
                    .Where(deviceAtNode => !knownDevices.Any(knownDevice => knownDevice.SerialId.ToString() == deviceAtNode.serial_id))
                    .ToList();

                var removeDevices = knownDevices
                    .Where(knownDevice => !message
                            .devices
                            .Any(deviceAtHost => knownDevice.SerialId.ToString() == deviceAtHost.serial_id))
                    .ToList();

                // Example: known serials {1,2} and reported {2,3} make 3 new and 1 removed. The
                // pair for 2 is kept only if Equals says the known device differs from the
                // reported one.
                var changedDevices = knownDevices
                    .SelectMany(kd => message.devices, (kd, nd) => new { kd, nd })
                    .Where(a => (a.kd.SerialId.ToString().Equals(a.nd.serial_id)) && !a.kd.Equals(a.nd))
                    .Select(a => new { KnownDevice = a.kd, NodeDevice = a.nd })
                    .ToList();

                // Add, remove and change run in this order, and each locator call happens only for
                // a non-empty list.
                if (newDevices.Any())
                {
                    _locator.AddDevices(Transform(args.Sender, args.Source, newDevices));
                }

                if (removeDevices.Any())
                {
                    _locator.RemoveDevices(removeDevices);
                }

                if (changedDevices.Any())
                {
                    changedDevices.ForEach(item =>
                    {
                        item.KnownDevice.Copy(item.NodeDevice);
                    });

                    _locator.ChangeDevices(changedDevices.Select(item => item.KnownDevice));
                }
            });
        }

        public void Send(IServiceBus serviceBus) 
        {
            // Only posts the request; the locator is changed later, inside the response callback.
            serviceBus.Send(new AvailableSLSTagWriterRequest());
        }

        private IEnumerable<ITagWriterDevice> Transform(string networkNodeName, string nodeName, IEnumerable<AvailableSLSTagWriterResponse.SLSTagWriterDevice> newDevices)
        {
            return newDevices.Select(device => new SlsTagWriterDevice(networkNodeName, nodeName, device)).ToList();
        }
    }
}
