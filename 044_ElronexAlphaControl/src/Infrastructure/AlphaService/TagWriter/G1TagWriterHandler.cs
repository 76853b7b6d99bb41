/*
 * Keeps the locator's list of G1 tag writer devices in step with the writers that a node reports.
 * Send posts a request. When a response arrives, the subscribed callback takes the devices already
 * known for the responding node, adds reported ones that are not yet known, removes known ones
 * that are no longer reported, and refreshes those whose details differ, matching them by Guid.
 * Register must run before any response is handled, because the callback reads the shared locator
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public class G1TagWriterHandler : IBlockableDeviceHandler
    {
        IBlockableDeviceLocator _locator;
        public void Register(IBlockableDeviceLocator locator) { _locator = locator; }
        public void Unregister(IBlockableDeviceLocator locator) { _locator = null; }
        public void SubscribeServiceBus(IServiceBus serviceBus)
        {
            serviceBus.Subscribe<AvailableG1TagWriterResponse>((args, message) =>
            {
                // Only devices of the responding node are reconciled, so a response from one node
                // never removes another node's devices.
                var knownDevices = _locator.KnownDevices
                    .OfType<IG1TagWriterDevice>()
                    .Where(device => device.Node == args.Source)
                    .ToList();

                var newDevices = message
                    .devices
                    .Where(deviceAtNode => !knownDevices.Any(knownDevice => knownDevice.Id == new Guid(deviceAtNode.guid)))
                    .ToList();

                var removeDevices = knownDevices
                    .Where(knownDevice => !message
                            .devices
                            .Any(deviceAtHost => knownDevice.Id == new Guid(deviceAtHost.guid)))
                    .ToList();

                // Pairs every known device with every reported one. A pair is kept only when the
                // ids match and Equals reports that the known device differs from the reported
                // data.
                var changedDevices = knownDevices
                    .SelectMany(kd => message.devices, (kd, nd) => new { kd, nd })
                    .Where(a => (a.kd.Id.Equals(new Guid(a.nd.guid))) && !a.kd.Equals(a.nd))
                    .Select(a => new { KnownDevice = a.kd, NodeDevice = a.nd })
                    .ToList();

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
                        // Copy updates the known instances in place, and those same objects are
                        // then handed to ChangeDevices.
                        item.KnownDevice.Copy(item.NodeDevice);
                    });

                    _locator.ChangeDevices(changedDevices.Select(item => item.KnownDevice));
                }
            });
        }

        public void Send(IServiceBus serviceBus)
        {
            serviceBus.Send(new AvailableG1TagWriterRequest());
        }

        private IEnumerable<ITagWriterDevice> Transform(string networkNodeName, string nodeName, IEnumerable<AvailableG1TagWriterResponse.G1TagWriterDevice> newDevices)
        {
            return newDevices.Select(device => new G1TagWriterDevice(networkNodeName, nodeName, device)).ToList();
        }
    }
}
