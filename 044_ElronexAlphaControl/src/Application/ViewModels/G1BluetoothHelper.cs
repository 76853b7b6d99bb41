/*
 * G1 flavour of the Bluetooth helper. It connects to a module through G1BluetoothModuleService,
 * using a service bus factory resolved from the service locator. It discovers remote devices by
 * sending G1 find requests for one or more service names in turn, each request started from the
 * previous one's callback. Results are merged into Devices without duplicate addresses, and the
 * overlay stays up until the last request finishes.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using g1 = Elronex.Device.G1.Bt.Messages;
using Elronex.AlphaControl.Properties;
using Elronex.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels
{
    public class G1BluetoothHelper : BluetoothHelperBase
    {
        public G1BluetoothHelper(
            IBluetoothOwner owner,
            IBlockableDeviceLocatorFactory deviceLocatorFactory,
            Logger logger,
            IEventAggregator messenger)
            : base(owner, ServiceLocator.Instance.Resolve<IG1ServiceBusFactory>(), deviceLocatorFactory, logger, messenger)
        {
        }

        protected override void TryConnectingToDevice(BluetoothModuleModel module, bool promptOnFail)
        {
            // A null module, or a connection attempt still in flight, makes the call a no-op. The
            // flag is cleared only inside the Connect callback.
            if (module != null && !_isConnectingToBluetoothModule)
            {
                _isConnectingToBluetoothModule = true;
                var deviceService = new G1BluetoothModuleService(_serviceBusFactory);

                deviceService.Connect(module, (result, exception) =>
                {
                    if (result == TagWriterConnectResult.Success)
                    {
                        BluetoothModule = deviceService;
                    }
                    else
                    {
                        // A failed service is disposed asynchronously rather than inside its own
                        // callback. The result enum name is shown only when the caller asked for
                        // prompts.
                        Invoke.Async(deviceService.Dispose);
                        if (promptOnFail)
                        {
                            Coroutine.BeginExecute(new MessengerErrorRoutine(result.ToString()).GetEnumerator());
                        }
                    }
                    _isConnectingToBluetoothModule = false;
                });
            }
        }

        public override void FindBluetoothDevices(string ServiceName)
        {
            // Discovery needs a connected module because requests are sent through it.
            if (BluetoothModule == null)
                return;

            // A visible overlay marks a search in progress, so checking and setting it under the
            // lock keeps two searches from starting together.
            lock (_lockObj)
            {
                if (_isOverlayVisible)
                {
                    return;
                }
                ShowOverlay();
            }

            var servicesToSearch = new List<string>();
            // "config" expands into two sequential searches, config then console. Any other value,
            // including null, yields a single search.
            if (ServiceName == "config")
            {
                servicesToSearch.Add("config");
                servicesToSearch.Add("console");
            }
            else
            {
                servicesToSearch.Add(ServiceName);
            }
            // Shared by every step, so a device reported by both the config and console searches
            // is added once.
            HashSet<string> addedAddresses = new HashSet<string>();

            // Called with index 0 to start. Each response handler calls it with index + 1, so with
            // "config" the calls are 0 (config), 1 (console) and 2, which hides the overlay and
            // stops.
            void FindThings(int index)
            {
                if (index >= servicesToSearch.Count)
                {
                    HideOverlay();
                    return;
                }

                var serviceName = servicesToSearch[index];

                // An empty or null name sends a request without serviceName.
                var request = !string.IsNullOrEmpty(serviceName)
                    ? new g1.G1BluetoothFindDevicesRequest { serviceName = serviceName }
                    : new g1.G1BluetoothFindDevicesRequest();

                BluetoothModule.Send<g1.G1BluetoothFindDevicesCompleteResponse>(request, (result, exception) =>
                {
                    // On an exception or a timeout (null result), the overlay is hidden and an
                    // error shown, but the chain below still proceeds to the next service.
                    if (exception != null)
                    {
                        HideOverlay();
                        ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                    }
                    else if (result == null)
                    {
                        HideOverlay();
                        ShowErrorMessage(Resources.MessageTimeout);
                    }
                    else if (result.status == g1.OperationStatus.Success)
                    {
                        // Only a successful first response replaces the previous list and
                        // selection. Later services append to it.
                        if (index == 0)
                        {
                            Devices.Clear();
                            SelectedDevice = null;
                        }

                        foreach (var device in result.devices)
                        {
                            if (addedAddresses.Add(device.address))
                            {
                                // A fresh random guid is generated for each discovered device, and
                                // the unsigned address is cast to long.
                                var foundDevice = new AlphaService.Messages.BluetoothDiscoveredDevice
                                {
                                    address = device.address,
                                    address_as_long = (long)device.addressAsLong,
                                    name = device.name,
                                    guid = Guid.NewGuid().ToByteArray()
                                };
                                // The device is wrapped with the connected module's remote node
                                // and device node, so later operations on it go through this
                                // module.
                                var dev = new BluetoothDeviceModel(new ScbaBluetoothFirmwareDevice(BluetoothModule.RemoteNode, BluetoothModule.Device.Node, foundDevice));
                                Devices.Add(dev);
                            }
                        }

                        _owner.NotifyOfPropertyChange(() => _owner.Devices);
                    }
                    else
                    {
                        ShowErrorMessage(result.status.ToString());
                    }

                    // The owner is notified after every service's response, not only the last one.
                    _owner.SearchCompleted();
                    FindThings(index + 1);
                });
            }

            FindThings(0);
        }
    }
}
