/*
 * Keeps a device locator's list of Bluetooth devices in step with availability responses that
 * nodes send over the service bus. Each concrete handler sends its own request type and subscribes
 * to the matching response. When a response arrives, the handler compares the devices the locator
 * already holds for the sending node with the devices the node reports. Unknown ones are wrapped
 * by Transform and added, absent ones are removed, and those whose Id matches but whose state
 * differs are updated in place and reported as changed. Register must run before any response is
 * handled, because every handler reads _locator directly.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
public abstract class BlueetoothModuleHandler : IBlockableDeviceHandler
{
    /// <summary>
    /// Shared by every response handler; it is null until Register is called and again after
    /// Unregister.
    /// </summary>
    protected IBlockableDeviceLocator _locator;
    public abstract void SubscribeServiceBus(IServiceBus serviceBus);
    public abstract void Send(IServiceBus serviceBus);

    public void Register(IBlockableDeviceLocator locator)
    {
        _locator = locator;
    }

    /// <summary>
    /// Clears the locator whatever argument is passed, so a later response would dereference null.
    /// </summary>
    public void Unregister(IBlockableDeviceLocator locator)
    {
        _locator = null;
    }

    /// <summary>
    /// Turns reported devices into locator entries; the base version builds ScbaBluetoothModule
    /// objects. ToList materializes them once, so the locator does not receive a lazy query.
    /// </summary>
    protected virtual IEnumerable<IBluetoothDevice> Transform(string networkNodeName, string nodeName,
        IEnumerable<BluetoothDiscoveredDevice> newDevices)
    {
        return newDevices.Select(device => new ScbaBluetoothModule(networkNodeName, nodeName, device)).ToList();
    }
}

#region G1 - BT Module

public class G1BluetoothModuleHandler : BlueetoothModuleHandler
{
    public override void SubscribeServiceBus(IServiceBus serviceBus)
    {
        serviceBus.Subscribe<AvailableG1BluetoothModuleResponse>(HandleAvailableBluetoothDeviceResponse);
    }

    public override void Send(IServiceBus serviceBus)
    {
        serviceBus.Send(new AvailableG1BluetoothModuleRequest());
    }

    /// <summary>
    /// Reconciles one node's reported module list with the locator, in the order add, remove,
    /// change. For example, if known devices A and B sit at node N and N reports B with a new block
    /// state plus C, then C is added, A is removed, and B is copied and reported as changed.
    /// </summary>
    private void HandleAvailableBluetoothDeviceResponse(IMessageArgs args, AvailableG1BluetoothModuleResponse message)
    {
        // Only devices whose Node equals the response source are considered, so devices held for
        // other nodes are never removed or changed here. ToList snapshots them before the locator
        // is modified below.
        List<IScbaBluetoothModule> knownDevices = _locator.KnownDevices.OfType<IScbaBluetoothModule>()
            .Where(device => device.Node == args.Source).ToList();

        // A reported device counts as new when no known device at this node has its Id.
        List<BluetoothDiscoveredDevice> newDevices = message.devices
            .Where(deviceAtNode => !knownDevices.Any(knownDevice => knownDevice.Id == deviceAtNode.Id)).ToList();

        // A known device counts as discontinued when the node no longer reports its Id.
        List<IScbaBluetoothModule> discontinuedDevices = knownDevices.Where(knownDevice =>
            !message.devices.Any(deviceAtHost => knownDevice.Id == deviceAtHost.Id)).ToList();

        // Pairs every known device with every reported one, keeping pairs with equal Id that the
        // known device's Equals does not consider equal, which is what the device defines as a
        // change.
        List<(IScbaBluetoothModule KnownDevice, BluetoothDiscoveredDevice NodeDevice)> updatedDevices = knownDevices
            .SelectMany(kd => message.devices, (kd, nd) => (kd, nd))
            .Where(a => a.kd.Id.Equals(a.nd.Id) && !a.kd.Equals(a.nd)).Select(a => (a.kd, a.nd)).ToList();

        if (newDevices.Any())
        {
            _locator.AddDevices(Transform(args.Sender, args.Source, newDevices));
        }

        if (discontinuedDevices.Any())
        {
            _locator.RemoveDevices(discontinuedDevices);
        }

        // Copy mutates the known instances before ChangeDevices, so the locator is handed the same
        // objects already holding the new values.
        if (updatedDevices.Any())
        {
            updatedDevices.ForEach(item => { item.KnownDevice.Copy(item.NodeDevice); });
            _locator.ChangeDevices(updatedDevices.Select(item => item.KnownDevice));
        }
    }
}

#endregion

#region M1 - BT Module

public class M1BluetoothModuleHandler : BlueetoothModuleHandler
{
    public override void SubscribeServiceBus(IServiceBus serviceBus)
    {
        serviceBus.Subscribe<AvailableM1BluetoothModuleResponse>(HandleAvailableBluetoothDeviceResponse);
    }

    public override void Send(IServiceBus serviceBus)
    {
        serviceBus.Send(new AvailableM1BluetoothModuleRequest());
    }

    /// <summary>
    /// Same reconciliation as the G1 module handler, driven by the M1 response.
    /// </summary>
    private void HandleAvailableBluetoothDeviceResponse(IMessageArgs args, AvailableM1BluetoothModuleResponse message)
    {
        List<IScbaBluetoothModule> knownDevices = _locator.KnownDevices.OfType<IScbaBluetoothModule>()
            .Where(device => device.Node == args.Source).ToList();

        List<BluetoothDiscoveredDevice> newDevices = message.devices
            .Where(deviceAtNode => !knownDevices.Any(knownDevice => knownDevice.Id == deviceAtNode.Id)).ToList();

        List<IScbaBluetoothModule> discontinuedDevices = knownDevices.Where(knownDevice =>
            !message.devices.Any(deviceAtHost => knownDevice.Id == deviceAtHost.Id)).ToList();

        List<(IScbaBluetoothModule KnownDevice, BluetoothDiscoveredDevice NodeDevice)> updatedDevices = knownDevices
            .SelectMany(kd => message.devices, (kd, nd) => (kd, nd))
            .Where(a => a.kd.Id.Equals(a.nd.Id) && !a.kd.Equals(a.nd)).Select(a => (a.kd, a.nd)).ToList();

        if (newDevices.Any())
        {
            _locator.AddDevices(Transform(args.Sender, args.Source, newDevices));
        }

        if (discontinuedDevices.Any())
        {
            _locator.RemoveDevices(discontinuedDevices);
        }

        if (updatedDevices.Any())
        {
            updatedDevices.ForEach(item => { item.KnownDevice.Copy(item.NodeDevice); });
            _locator.ChangeDevices(updatedDevices.Select(item => item.KnownDevice));
        }
    }
}

#endregion

#region G1 - BT Firmware

public class G1BluetoothFirmwareHandler : BlueetoothModuleHandler
{
    public override void SubscribeServiceBus(IServiceBus serviceBus)
    {
        serviceBus.Subscribe<AvailableG1BluetoothFirmwareDevicesResponse>(HandleAvailableBluetoothDeviceResponse);
    }

    public override void Send(IServiceBus serviceBus)
    {
        serviceBus.Send(new AvailableG1BluetoothFirmwareDevicesRequest());
    }

    /// <summary>
    /// Firmware responses become ScbaBluetoothFirmwareDevice objects instead of modules, so the
    /// OfType filter below finds them on the next response.
    /// </summary>
    protected override IEnumerable<IBluetoothDevice> Transform(string networkNodeName, string nodeName,
        IEnumerable<BluetoothDiscoveredDevice> newDevices)
    {
        return newDevices.Select(device => new ScbaBluetoothFirmwareDevice(networkNodeName, nodeName, device)).ToList();
    }

    private void HandleAvailableBluetoothDeviceResponse(IMessageArgs args,
        AvailableG1BluetoothFirmwareDevicesResponse message)
    {
        // Filters on the firmware device interface, so module entries from the same node are
        // neither removed nor changed by this handler.
        List<IScbaBluetoothFirmwareDevice> knownDevices = _locator.KnownDevices.OfType<IScbaBluetoothFirmwareDevice>()
            .Where(device => device.Node == args.Source).ToList();

        List<BluetoothDiscoveredDevice> newDevices = message.devices
            .Where(deviceAtNode => !knownDevices.Any(knownDevice => knownDevice.Id == deviceAtNode.Id)).ToList();

        List<IScbaBluetoothFirmwareDevice> discontinuedDevices = knownDevices.Where(knownDevice =>
            !message.devices.Any(deviceAtHost => knownDevice.Id == deviceAtHost.Id)).ToList();

        List<(IScbaBluetoothFirmwareDevice KnownDevice, BluetoothDiscoveredDevice NodeDevice)> updatedDevices =
            knownDevices
                .SelectMany(kd => message.devices, (kd, nd) => (kd, nd))
                .Where(a => a.kd.Id.Equals(a.nd.Id) && !a.kd.Equals(a.nd))
                .Select(a => (a.kd, a.nd)).ToList();

        if (newDevices.Any())
        {
            _locator.AddDevices(Transform(args.Sender, args.Source, newDevices));
        }

        if (discontinuedDevices.Any())
        {
            _locator.RemoveDevices(discontinuedDevices);
        }

        if (updatedDevices.Any())
        {
            updatedDevices.ForEach(item => { item.KnownDevice.Copy(item.NodeDevice); });

            _locator.ChangeDevices(updatedDevices.Select(item => item.KnownDevice));
        }
    }
}

#endregion
}
