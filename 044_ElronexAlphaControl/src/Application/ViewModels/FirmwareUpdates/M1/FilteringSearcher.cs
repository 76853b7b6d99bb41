/*
 * Walks the devices found by a Bluetooth search one at a time, asking each for its extended device
 * info and recording those whose region code the consumer accepts in the consumer's
 * BluetoothDevices dictionary. Requests run strictly in sequence: each reply callback calls
 * GetInfo again with the same stack, so the next request is sent only after the previous one
 * finishes or fails. When the stack is empty, devices that got no dictionary entry are removed
 * from the shared Devices collection, the consumer is told Done, and the overlay shown at the
 * start is hidden. CheckServiceMode is a separate one-shot request that reports only success or
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public class FilteringSearcher
    {
        /// <summary>
        /// Resolved through the service locator on every access rather than held in a field.
        /// </summary>
        private IEventAggregator Messenger { get { return _serviceLocator.Resolve<IEventAggregator>(); } }
        public IObservableCollection<BlockableDeviceModel> Devices
        {
            get { return _bluetoothHelper.Devices; }
        }

        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly IServiceLocator _serviceLocator;
        private readonly NLog.Logger _logger;
        private readonly IFilteringSearchConsumer _consumer;

        public FilteringSearcher(IBluetoothHelper bluetoothHelper, IServiceLocator serviceLocator, NLog.Logger logger,
                                 IFilteringSearchConsumer consumer)
        {
            _bluetoothHelper = bluetoothHelper;
            _serviceLocator = serviceLocator;
            _logger = logger;
            _consumer = consumer;
        }

        /// <summary>
        /// Matches by AddressAsLong, not by reference, so any listed device without an entry (no
        /// reply, failed status or rejected region code) counts as bad. Bad devices are collected
        /// first and removed after the loop, so Devices is not changed while it is being walked.
        /// Cast throws InvalidCastException if Devices holds an item that is not a
        /// BluetoothDeviceModel.
        /// </summary>
        private void CheckForBadDevices()
        {
            List<BluetoothDeviceModel> badDevices = new List<BluetoothDeviceModel>();
            Devices.Cast<BluetoothDeviceModel>().ForEach(d =>
                {
                    if (_consumer.BluetoothDevices.Keys.Any(b => b.AddressAsLong == d.AddressAsLong) == false)
                    {
                        _logger.Warn("adding device " + d.Name + " to bad devices");
                        badDevices.Add(d);
                    }
                });
            if (badDevices.Any())
            {
                _logger.Error(string.Format("removing {0} bad device[s]", badDevices.Count));
                Devices.RemoveRange(badDevices);
            }
            _logger.Warn(string.Format("Devices: {0}; badDevices: {1} => BluetoothDevices: {2}", Devices.Count, badDevices.Count, _consumer.BluetoothDevices.Count));
        }

        /// <summary>
        /// The stack is the only progress state and is shared by the whole chain. Each call pops
        /// one device and sends one request, and the callback recurses. For example, with three
        /// devices there are three requests, and a fourth call finds the stack empty and runs the
        /// finishing steps.
        /// </summary>
        private void GetInfo(Stack<BluetoothDeviceModel> deviceStack)
        {
            if (deviceStack.IsEmpty())
            {
                CheckForBadDevices();
                _consumer.Done();
                Messenger.Publish(new Messages.ShellOverlayHideMessage(Messages.ShellOverlay.Content));
                return;
            }
            BluetoothDeviceModel deviceModel = deviceStack.Pop();
            var m1Device = new M1BluetoothDevice
            {
                address = deviceModel.Address,
                addressAsLong = (ulong)deviceModel.AddressAsLong,
                name = deviceModel.Name
            };
            _logger.Info("Send M1BluetoothDeviceInfoExtendedRequest for " + m1Device.name);
            _bluetoothHelper.BluetoothModule.Send<M1BluetoothDeviceInfoExtendedResponse>(
                new M1BluetoothDeviceInfoExtendedRequest { device = m1Device, requestedDeviceInfo = M1BluetoothDeviceInfoExtendedRequest.RequestedDeviceInfo.OnlyExtendedDeviceInfo },
                (result, exception) =>
                    {
                        string msg = string.Empty;
                        // Extended info is parsed only for a successful reply that actually
                        // carries the serialized data; both failure branches below just build a
                        // log message.
                        if (result != null && result.status == OperationStatus.Success && result.HasSerializedExtendedDeviceInfoProto)
                        {
                            ELRONEX.Scba.M1.ExtendedDeviceInfo extendedDeviceInfo = ELRONEX.Scba.M1.ExtendedDeviceInfo.ParseExtendedDeviceInfo(result.serializedExtendedDeviceInfoProto);
                            msg = string.Format("Receive M1BluetoothDeviceInfoExtendedResponse for {0} => {1}", m1Device.name, extendedDeviceInfo.regionCode);
                            if (_consumer.CheckRegioncode(extendedDeviceInfo))
                            {
                                // Dictionary.Add throws if the key is already present;
                                // HandleSearchCompleted clears the dictionary before each pass.
                                _consumer.BluetoothDevices.Add(deviceModel, extendedDeviceInfo);
                                _logger.Info(string.Format("added {0}:{1} to _bluetoothDevices => {2}", extendedDeviceInfo.regionCode, deviceModel.Name, _consumer.BluetoothDevices.Count));
                            }
                            else
                            {
                                _logger.Info(string.Format("skipped {0}:{1}", extendedDeviceInfo.regionCode, deviceModel.Name));
                            }
                        }
                        else if (result == null)
                        {
                            msg = string.Format("no result for {0}: {1}", m1Device.name, exception != null ? exception.Message : "no response");
                        }
                        else
                        {
                            msg = string.Format("no result for {0}: status={1}, HasSerializedExtendedDeviceInfoProto={2}", m1Device.name, result.status, result.HasSerializedExtendedDeviceInfoProto);
                        }
                        _logger.Warn(msg);
                        // Continues whatever the outcome, so one failing device does not stall the
                        // chain and the finishing steps still run.
                        GetInfo(deviceStack);
                    });

        }

        /// <summary>
        /// Snapshots Devices into a stack before any request is sent. The overlay shown here is
        /// hidden only by the final GetInfo call; with no devices, that happens at once.
        /// </summary>
        public void HandleSearchCompleted()
        {
            _consumer.BluetoothDevices.Clear();
            // The Stack constructor pushes items in enumeration order, so devices are queried from
            // the last to the first.
            var deviceStack = new Stack<BluetoothDeviceModel>(Devices.Cast<BluetoothDeviceModel>());
            Messenger.Publish(new Messages.ShellOverlayShowMessage(Messages.ShellOverlay.Content));
            GetInfo(deviceStack);
        }

        /// <summary>
        /// A null device returns without ever calling findCompleted. Only plain device info is
        /// requested, and the reply content is not inspected: the callback gets true only when
        /// there is no exception, a result exists and its status is Success.
        /// </summary>
        public void CheckServiceMode(BluetoothDeviceModel deviceModel, Action<bool> findCompleted)
        {
            if (deviceModel == null)
            {
                return;
            }
            var device = new M1BluetoothDevice
            {
                address = deviceModel.Address,
                addressAsLong = (ulong)deviceModel.AddressAsLong,
                name = deviceModel.Name
            };
            _logger.Info("Send M1BluetoothDeviceInfoExtendedRequest for " + device.name);
            _bluetoothHelper.BluetoothModule.Send<M1BluetoothDeviceInfoExtendedResponse>(
                new M1BluetoothDeviceInfoExtendedRequest { device = device, requestedDeviceInfo = M1BluetoothDeviceInfoExtendedRequest.RequestedDeviceInfo.OnlyDeviceInfo },
                (result, exception) => findCompleted(exception == null && result != null && result.status == OperationStatus.Success));
        }
    }
}
