/*
 * Lists the tag writer devices reported by a device locator and lets the user connect to one. The
 * constructor registers protobuf types from three assemblies with the shared serializer and takes
 * a locator from the factory. It then wires three callbacks: found devices are wrapped and added,
 * lost ones are removed by SerialId, and changed ones are copied into their existing models. Each
 * callback finishes with UpdateFilteredDevices, which syncs the bound FilteredDevices and hides
 * blocked devices unless CanShowBlockedDevices is set. The locator starts on view load and is
 * disposed with the view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaService.Messages;
using Elronex.Device.G1.Bt.Messages;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Device.TagWriter.Messages.Device;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(TagWriterSelectViewModel))]
    public class TagWriterSelectViewModel : ViewModelBase
    {
        private readonly ITagWriterDeviceViewModelFactory _deviceViewModelFactory;
        private readonly IEventAggregator _messenger;
        private IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        private bool _canShowBlockedDevices;

        /// <summary>
        /// True only when the injected factory is an AlphaLinkViewModelFactory. It gates
        /// CanOpenLogFile.
        /// </summary>
        private bool IsAlphaLink => _deviceViewModelFactory is AlphaLinkViewModelFactory;

        [ImportingConstructor]
        public TagWriterSelectViewModel(IEventAggregator messenger,
                                        IBlockableDeviceLocatorFactory deviceLocatorFactory,
                                        ITagWriterDeviceViewModelFactory deviceViewModelFactory)
        {
            // The registration runs before the locator is created or started.
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(IAlphaTag)));
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(G1TagDataRequest)));
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(G1BluetoothStateChanged)));

            _messenger = messenger;
            _deviceLocatorFactory = deviceLocatorFactory;
            _deviceLocator = _deviceLocatorFactory.Get();
            _deviceViewModelFactory = deviceViewModelFactory;
            Devices = new BindableCollection<BlockableDeviceModel>();
            FilteredDevices = new BindableCollection<BlockableDeviceModel>();

            // Devices that are not IAlphaTagWriterDevice are filtered out as nulls and never
            // shown.
            _deviceLocator.DevicesFound = devices =>
            {
                Devices.AddRange(devices
                    .Select(device =>
                    {
                        var tagWriterDevice = device as IAlphaTagWriterDevice;
                        if (tagWriterDevice != null)
                        {
                            return new AlphaTagWriterDeviceModel(tagWriterDevice);
                        }
                        return (BlockableDeviceModel)null;
                    })
                    .Where(item => item != null));
                UpdateFilteredDevices();
            };

            // Matches are made on SerialId. ToList materialises the matches before RemoveRange
            // changes Devices.
            _deviceLocator.DevicesLost = devices =>
            {
                Devices.RemoveRange(Devices
                    .OfType<AlphaTagWriterDeviceModel>()
                    .Where(device => devices
                        .OfType<IAlphaTagWriterDevice>()
                        .Any(removedDevice => removedDevice.SerialId == device.SerialId))
                    .ToList());
                UpdateFilteredDevices();
            };

            // Reported devices with no matching model by SerialId are ignored, so this callback
            // never adds new entries.
            _deviceLocator.DevicesChange = devices =>
            {
                devices.ToList().ForEach(device =>
                {
                    BlockableDeviceModel model = null;
                    var tagWriterDevice = device as IAlphaTagWriterDevice;
                    if (tagWriterDevice != null)
                    {
                        model = Devices
                            .OfType<AlphaTagWriterDeviceModel>()
                            .FirstOrDefault(item => item.SerialId == tagWriterDevice.SerialId);
                    }
                    if (model != null)
                    {
                        model.Copy(device);
                    }
                });
                UpdateFilteredDevices();
            };
        }

        public IObservableCollection<BlockableDeviceModel> Devices { get; private set; }

        public IObservableCollection<BlockableDeviceModel> FilteredDevices { get; private set; }

        /// <summary>
        /// Reflects FilteredDevices rather than Devices, so it is false when every found device is
        /// blocked and hidden. It is set only by UpdateFilteredDevices.
        /// </summary>
        public bool HasDevices { get; private set; }

        public BlockableDeviceModel SelectedDevice { get; set; }

        /// <summary>
        /// Changing this refilters at once, adding or removing blocked devices from the visible
        /// list.
        /// </summary>
        public bool CanShowBlockedDevices
        {
            get => _canShowBlockedDevices;
            set
            {
                _canShowBlockedDevices = value;
                NotifyOfPropertyChange(() => CanShowBlockedDevices);
                UpdateFilteredDevices();
            }
        }

        public bool CanOpenLogFile => IsAlphaLink;

        /// <summary>
        /// The locator is nulled after disposal, so a second Dispose skips it.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            if (_deviceLocator != null)
            {
                _deviceLocator.Dispose();
                _deviceLocator = null;
            }
            base.Dispose(disposing, disposed);
        }

        /// <summary>
        /// Starting here, rather than in the constructor, means the three callbacks are already
        /// wired before any device report arrives.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            _deviceLocator.Start();
        }

        public void Back()
        {
            _messenger.Publish(new GoBackMessage());
        }

        /// <summary>
        /// The go-back action builds a fresh select view model with an AlphaLinkViewModelFactory,
        /// the same locator factory and the aggregator from IoC.
        /// </summary>
        public void OpenLogFile()
        {
            var datalogViewModel = new DatalogFilteredViewModel(new FilteredDatalogSettings(), msg =>
            {
                msg.Publish(new ShellSetActiveItem(new TagWriterSelectViewModel(IoC.Get<IEventAggregator>(), _deviceLocatorFactory, new AlphaLinkViewModelFactory())));
            });
            _messenger.Publish(new ShellSetActiveItem(datalogViewModel));
        }

        /// <summary>
        /// The parameter is stored even when it is null or blocked, but those cases end here
        /// without connecting.
        /// </summary>
        public void Select(BlockableDeviceModel param)
        {
            SelectedDevice = param;
            if (SelectedDevice == null || SelectedDevice.IsBlocked)
                return;

            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));

            var tagWriterDevice = SelectedDevice as AlphaTagWriterDeviceModel;
            if (tagWriterDevice != null)
            {
                var deviceService = IoC.Get<IAlphaTagWriterDeviceService>();
                deviceService.Connect(tagWriterDevice, (result, exception) =>
                {
                    // The overlay is hidden for every connect result before the result is
                    // inspected.
                    _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                    if (result == TagWriterConnectResult.Success)
                    {
                        throw new Exception("Kaputt");
                    }
                    // For a non-success result, the result name is shown as the error and the
                    // service is disposed asynchronously.
                    Coroutine.BeginExecute(new MessengerErrorRoutine(result.ToString()).GetEnumerator());
                    Invoke.Async(deviceService.Dispose);
                });
            }
        }

        public void RefreshDevices()
        {
            _deviceLocator.Refresh();
        }

        /// <summary>
        /// Works in three passes: remove entries no longer in Devices, remove blocked ones if they
        /// are hidden, then insert missing devices at their Devices index.
        /// </summary>
        private void UpdateFilteredDevices()
        {
            // Uses IdEquals to match entries, whereas the insert pass below uses Contains with
            // default equality.
            foreach (var removed in FilteredDevices.Where(filteredDevice => Devices.All(device => !device.IdEquals(filteredDevice))).ToList())
            {
                FilteredDevices.Remove(removed);
            }

            if (!CanShowBlockedDevices)
            {
                foreach (var blocked in FilteredDevices.Where(device => device.IsBlocked).ToList())
                {
                    FilteredDevices.Remove(blocked);
                }
            }

            for (int index = 0; index < Devices.Count; index++)
            {
                var device = Devices[index];
                if (FilteredDevices.Contains(device))
                    continue;
                if (device.IsBlocked && !CanShowBlockedDevices)
                    continue;

                // The insert keeps the order close to Devices. With Devices [A, B, C] and filtered
                // [A, C], B is at index 1, which is less than 2, so it is inserted at 1, giving
                // [A, B, C]. When hidden blocked devices shift the indices past the end, the
                // device is appended instead.
                if (index < FilteredDevices.Count)
                {
                    FilteredDevices.Insert(index, device);
                }
                else
                {
                    FilteredDevices.Add(device);
                }
            }

            HasDevices = FilteredDevices.Any();
            NotifyOfPropertyChange(() => HasDevices);
        }
    }
}
