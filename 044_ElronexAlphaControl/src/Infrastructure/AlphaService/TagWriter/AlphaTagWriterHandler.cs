/*
 * Keeps the locator's tag writer devices in step with the AvailableTagWriterResponse messages that
 * arrive on the service bus. Register must supply the locator before any response is handled,
 * because the handler reads it directly. SubscribeServiceBus hooks up the handler, and Send puts
 * an AvailableTagWriterRequest on the bus. Each response is reconciled only against the devices
 * already known for the replying node. It is split into added, removed and changed sets keyed by
 * serial id, and each set that is not empty is passed to the locator.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public class AlphaTagWriterHandler : IBlockableDeviceHandler
    {
        private IBlockableDeviceLocator _locator;

        public void Register(IBlockableDeviceLocator locator)
        {
            _locator = locator;
        }

        public void Unregister(IBlockableDeviceLocator locator)
        {
            _locator = null;
        }

        public void SubscribeServiceBus(IServiceBus serviceBus)
        {
            serviceBus.Subscribe<AvailableTagWriterResponse>(HandleAvailableAlphaTagWriterResponse);
        }

        public void Send(IServiceBus serviceBus)
        {
            serviceBus.Send(new AvailableTagWriterRequest());
        }

        private IEnumerable<ITagWriterDevice> Transform(string networkNodeName, string nodeName, IEnumerable<AvailableTagWriterResponse.TagWriterDevice> newDevices)
        {
            return newDevices.Select(device => new AlphaTagWriterDevice(networkNodeName, nodeName, device)).ToList();
        }

        private void HandleAvailableAlphaTagWriterResponse(IMessageArgs args, AvailableTagWriterResponse message)
        {
            // Filtering by args.Source means a reply from one node never removes or changes
            // devices that belong to another node.
            var knownDevices = _locator.KnownDevices.OfType<IAlphaTagWriterDevice>().Where(device => device.Node == args.Source).ToList();

            // Example: known serials A and B with reported A and C give C as new, B as removed,
            // and A is checked for changes.
            var newDevices = message.devices.Where(deviceAtNode => !knownDevices.Any(knownDevice => knownDevice.SerialId == deviceAtNode.serial_id)).ToList();

            var removedDevices = knownDevices.Where(knownDevice => !message.devices.Any(deviceAtHost => knownDevice.SerialId == deviceAtHost.serial_id)).ToList();

            // Cross-joins known and reported devices and keeps the pairs whose serials match but
            // whose content the known device's Equals reports as different.
            var changedDevices = (from kd in knownDevices from nd in message.devices select new { kd, nd }).Where(a => a.kd.SerialId.Equals(a.nd.serial_id) && !a.kd.Equals(a.nd)).Select(a => new { KnownDevice = a.kd, NodeDevice = a.nd }).ToList();

            if (newDevices.Any())
            {
                // New devices take args.Sender as their network node and args.Source as their node
                // name.
                _locator.AddDevices(Transform(args.Sender, args.Source, newDevices));
            }

            if (removedDevices.Any())
            {
                _locator.RemoveDevices(removedDevices);
            }

            if (changedDevices.Any())
            {
                // Known instances are updated in place from the message before being reported, so
                // the locator receives the objects it already holds.
                changedDevices.ForEach(item => item.KnownDevice.Copy(item.NodeDevice));
                _locator.ChangeDevices(changedDevices.Select(item => item.KnownDevice));
            }
        }
    }
}
