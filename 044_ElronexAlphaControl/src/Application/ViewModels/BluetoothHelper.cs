/*
 * Tracks Bluetooth modules and CAN bus adapters reported by a device locator, auto-connects to the
 * first unblocked module, and keeps a shared device list in step with what is found, changed and
 * lost. StartLookingForADevice creates the locator lazily and hooks its found, change and lost
 * events. DevicesFound and DevicesChange attempt a connection whenever no module is held. The
 * BluetoothModule setter is where the Disconnected handler is rewired, the selection is cleared
 * and Bluetooth peripherals are stripped from Devices. FindBluetoothDevices asks the connected
 * module for nearby peripherals under an overlay and refills Devices with them. A disconnect
 * disposes the module, tells the user and restarts the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device.G1.Bt.Messages;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// Helper class used to help handle bluetooth modules that join the
    /// network.
    /// </summary>
    public class BluetoothHelper : IDisposable
    {
        #region Fields (7)

        /// <summary>
        /// Created lazily in StartLookingForADevice and set back to null in StopLookingForADevice;
        /// both methods guard it with a lock on the factory.
        /// </summary>
        private IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        private IG1BluetoothModuleDeviceService _bluetoothModuleDevice;
        /// <summary>
        /// Set while a Connect call is outstanding so that another found or change event cannot
        /// start a parallel connection; the Connect callback clears it whatever the result.
        /// </summary>
        private bool _isConnectingToBluetoothModule;
        private IServiceBusFactory _serviceBusFactory;
        private readonly IEventAggregator _messenger;
        /// <summary>
        /// True between a show-overlay message published by FindBluetoothDevices and the matching
        /// hide.
        /// </summary>
        private bool _isOverlayVisible;
        private IBluetoothOwner _owner;
        protected readonly Logger Logger;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="BluetoothHelper" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="serviceBusFactory">An instance of <see cref="IServiceBusFactory"/>.</param>
        /// <param name="deviceLocatorFactory">An instance of <see cref="IBlockableDeviceLocatorFactory"/>.</param>
        /// <param name="logger">An instance of <see cref="Logger"/>.</param>
        /// <param name="messenger">An instance of <see cref="IEventAggregator"/>.</param>
        /// <param name="devices">An instance of <see cref="IObservableCollection{BlockableDeviceModel}"/>.</param>
        public BluetoothHelper(
            IBluetoothOwner owner,
            IServiceBusFactory serviceBusFactory,
            IBlockableDeviceLocatorFactory deviceLocatorFactory,
            Logger logger,
            IEventAggregator messenger,
            IObservableCollection<BlockableDeviceModel> devices)
        {
            _serviceBusFactory = serviceBusFactory;
            _deviceLocatorFactory = deviceLocatorFactory;
            _owner = owner;
            _messenger = messenger;
            Logger = logger;

            // The caller's collection is changed in place, so the caller sees every add, remove
            // and clear done here.
            Devices = devices;
        }

        #endregion Constructors

        #region Properties (5)

        /// <summary>
        /// Gets an instance of <see cref="IG1BluetoothModuleDeviceService"/> representing the connected
        /// Bluetooth peripheral.
        /// </summary>
        public IG1BluetoothModuleDeviceService BluetoothModule
        {
            get { return _bluetoothModuleDevice; }
            set
            {
                // Unhook the old module first, otherwise a module that has been replaced or
                // disposed could still raise Disconnected into this helper.
                if (_bluetoothModuleDevice != null)
                {
                    _bluetoothModuleDevice.Disconnected -= OnBluetoothModuleDisconnected;
                }

                _bluetoothModuleDevice = value;

                if (_bluetoothModuleDevice != null)
                {
                    _bluetoothModuleDevice.Disconnected += OnBluetoothModuleDisconnected;
                }

                // Bluetooth peripheral models are built from the current module's nodes, so they
                // are dropped on every module change while CAN models are kept; for example [CAN
                // A, BT x, BT y] becomes [CAN A].
                SelectedDevice = null;

                var canDevices = Devices.OfType<CanBusDeviceModel>().ToList();
                Devices.Clear();
                Devices.AddRange(canDevices);

                // Runs for null as well, so the owner refreshes ConnectedModule on both connect
                // and disconnect.
                _owner.NotifyOfPropertyChange(() => _owner.ConnectedModule);
            }
        }

        private BluetoothDeviceModel selectedBluetoothDevice;
        /// <summary>
        /// Gets or sets the selected device.
        /// </summary>
        public BluetoothDeviceModel SelectedDevice
        {
            get
            {
                return selectedBluetoothDevice;
            }
            set
            {
                selectedBluetoothDevice = value;
                // The owner is notified on every assignment, even when the value is unchanged,
                // including the null set by the BluetoothModule setter.
                _owner.SelectionChanged();
            }
        }

        /// <summary>
        /// Returns the currently connected module.
        /// </summary>
        /// <value>An instance of <see cref="BluetoothModuleModel"/> or <see langword="null"/>.</value>
        public BluetoothModuleModel ConnectedModule
        {
            // Null whenever no module is connected.
            get { return BluetoothModule == null ? null : BluetoothModule.Device; }
        }

        /// <summary>
        /// Gets the devices.
        /// </summary>
        public IObservableCollection<BlockableDeviceModel> Devices { get; set; }

        /// <summary>
        /// Gets a boolean value indicating whether the helper instance has any devices found.
        /// </summary>
        public bool HasDevices { get; set; }

        #endregion Properties

        #region Methods (11)

        // Public Methods (8)

        /// <summary>
        /// Disposes the specified dispose device locator.
        /// </summary>
        /// <param name="disposeDeviceLocator"> if set to <c>true</c> [dispose device locator].</param>
        public void Dispose(bool disposeDeviceLocator)
        {
            if (disposeDeviceLocator)
            {
                // The locator is released only when asked; the parameterless Dispose passes true.
                TypeExtensions.SafeDispose(ref _deviceLocator);
            }

            if (BluetoothModule != null)
            {
                // Dispose the module first, then clear it through the setter, which unhooks
                // Disconnected and trims Devices.
                BluetoothModule.Dispose();
                BluetoothModule = null;
            }
        }

        /// <summary>
        /// Devices the lost.
        /// </summary>
        /// <param name="blockableDevices">The blockable devices.</param>
        public void DevicesLost(IEnumerable<IBlockableDevice> blockableDevices)
        {
            // Only CAN bus devices are matched, by Id, against existing models; other lost device
            // kinds and Ids with no matching model are ignored.
            blockableDevices.ToList().ForEach(device =>
            {
                BlockableDeviceModel deviceLost = null;
                var canBusDevice = device as IG1CanBusDevice;

                if (canBusDevice != null)
                {
                    deviceLost = Devices.OfType<CanBusDeviceModel>().FirstOrDefault(item => item.Id == canBusDevice.Id);
                }

                if (deviceLost != null)
                {
                    Devices.Remove(deviceLost);
                }
            });
        }

        private void DevicesFound(IEnumerable<IBlockableDevice> blockableDevices)
        {
            // Wraps each reported Bluetooth module in a model so its IsBlocked state can be
            // checked.
            var moduleModels = new List<BluetoothModuleModel>(blockableDevices.Where(t => t is IScbaBluetoothModule).Select(t => new BluetoothModuleModel(t as IScbaBluetoothModule)));

            // FirstOrDefault gives null when every module is blocked, and TryConnectingToDevice
            // then does nothing; no prompt is shown because this connection was not requested by
            // the user.
            if (BluetoothModule == null)
            {
                // If we are not connected, then try to select one
                TryConnectingToDevice(moduleModels.FirstOrDefault(b => !b.IsBlocked), false);
            }

            // CAN devices are added as new models here; matching against existing entries by Id
            // happens only in DevicesChange and DevicesLost.
            var canBusModels = new List<CanBusDeviceModel>(blockableDevices.Where(t => t is IG1CanBusDevice).Select(t => new CanBusDeviceModel(t as IG1CanBusDevice)));

            Devices.AddRange(canBusModels);
        }

        private void DevicesChange(IEnumerable<IBlockableDevice> blockableDevices)
        {
            var moduleModels = new List<BluetoothModuleModel>(blockableDevices.Where(t => t is IScbaBluetoothModule).Select(t => new BluetoothModuleModel(t as IScbaBluetoothModule)));

            if (BluetoothModule == null)
            {
                // If we are not connected, then try to select one
                TryConnectingToDevice(moduleModels.FirstOrDefault(b => !b.IsBlocked), false);
            }

            // Existing CAN models are refreshed in place; a changed device with no matching model
            // is not added.
            blockableDevices.ToList().ForEach(device =>
            {
                BlockableDeviceModel deviceChanged = null;
                var canBusDevice = device as IG1CanBusDevice;

                if (canBusDevice != null)
                {
                    deviceChanged = Devices.OfType<CanBusDeviceModel>().FirstOrDefault(item => item.Id == canBusDevice.Id);
                }

                if (deviceChanged != null)
                {
                    // Updating the existing instance keeps bindings to it and the current
                    // selection intact.
                    deviceChanged.Copy(device);
                }
            });
        }

        /// <summary>
        /// Tries to connect to a bluetooth module.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="promptOnFail">if set to <c>true</c> [prompt on fail].</param>
        private void TryConnectingToDevice(BluetoothModuleModel module, bool promptOnFail)
        {
            // A null module or a connect already in flight makes this call a silent no-op.
            if (module != null && !_isConnectingToBluetoothModule)
            {
                _isConnectingToBluetoothModule = true;
                // A new service is created for each attempt and kept only if the connection
                // succeeds.
                var deviceService = new G1BluetoothModuleService(_serviceBusFactory);
                deviceService.Connect(module, (result, exception) =>
                {
                    if (result == TagWriterConnectResult.Success)
                    {
                        // Going through the setter hooks Disconnected and resets the selection and
                        // device list.
                        BluetoothModule = deviceService;
                    }
                    else
                    {
                        // The failed service is disposed through Invoke.Async rather than directly
                        // inside its own Connect callback.
                        Invoke.Async(deviceService.Dispose);
                        if (promptOnFail)
                        {
                            // The result's enum name becomes the error text; this is shown only
                            // for user-driven attempts such as SelectOtherDevice.
                            Coroutine.BeginExecute(new MessengerErrorRoutine(result.ToString()).GetEnumerator());
                        }
                    }

                    // Cleared after either outcome so that a later found or change event can
                    // retry.
                    _isConnectingToBluetoothModule = false;
                });
            }
        }

        /// <summary>
        /// Starts the looking for devices for.
        /// </summary>
        public void StartLookingForADevice()
        {
            // The lock serializes start and stop. The locator is created and subscribed once per
            // start-after-stop, and repeated Start calls reuse it without subscribing again.
            lock (_deviceLocatorFactory)
            {
                if (_deviceLocator == null)
                {
                    _deviceLocator = _deviceLocatorFactory.Get();
                    _deviceLocator.DevicesChange += DevicesChange;
                    _deviceLocator.DevicesFound += DevicesFound;
                    _deviceLocator.DevicesLost += DevicesLost;
                }

                _deviceLocator.Start();
                Logger.Trace("Starting looking for Bluetooth modules and can adapters");
            }
        }

        /// <summary>
        /// Stops the looking for a device.
        /// </summary>
        public void StopLookingForADevice()
        {
            lock (_deviceLocatorFactory)
            {
                if (_deviceLocator != null)
                {
                    // After stop and dispose, the next StartLookingForADevice builds and
                    // subscribes a fresh locator.
                    _deviceLocator.Stop();
                    _deviceLocator.Dispose();
                    _deviceLocator = null;
                    Logger.Trace("Stopped looking for Bluetooth modules and can adapters");
                }
            }
        }

        /// <summary>
        /// Called when [bluetooth module disconnected].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnBluetoothModuleDisconnected(object sender, EventArgs eventArgs)
        {
            {
                // Captured before clearing because the setter replaces the field.
                var module = BluetoothModule;

                // The setter unhooks this handler, so the same module cannot deliver a second
                // Disconnected here.
                BluetoothModule = null;

                if (module != null)
                {
                    module.Dispose();
                }

                // Closes an overlay left open by a search the disconnect interrupted.
                if (_isOverlayVisible)
                {
                    HideOverlay();
                }

                // The message is shown only when a module was actually held, so a late or repeated
                // event prompts nothing.
                if (module != null)
                {
                    Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.BluetoothModuleDisconnected, string.Empty).GetEnumerator());
                }

                // Restarting the search lets DevicesFound or DevicesChange auto-connect to a
                // module again.
                StartLookingForADevice();
            }
        }

        private void ShowOverlay()
        {
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            _isOverlayVisible = true;
        }

        private void HideOverlay()
        {
            _isOverlayVisible = false;
            // Hiding tolerates a null messenger; the flag is cleared first either way.
            if (_messenger != null)
            {
                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
            }
        }

        private void ShowErrorMessage(string message)
        {
            // Errors are dropped once no module is held, so a search callback that arrives after a
            // disconnect adds nothing on top of the disconnect message.
            if (BluetoothModule != null)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(message).GetEnumerator());
            }
        }

        private void ShowErrorMessage(string header, string message)
        {
            if (BluetoothModule != null)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(header, message).GetEnumerator());
            }
        }

        /// <summary>
        /// Finds the bluetooth devices.
        /// </summary>
        public void FindBluetoothDevices()
        {
            // Without a module nothing happens, and the owner's SearchCompleted is not called.
            if (BluetoothModule != null)
            {
                // The check and the show run under one lock, so two concurrent calls cannot both
                // start a search; the second returns while the overlay is up.
                lock (this)
                {
                    if (_isOverlayVisible)
                    {
                        return;
                    }

                    ShowOverlay();
                }

                // The callback hides the overlay first on every outcome.
                BluetoothModule.Send(new G1BluetoothFindDevicesRequest(), (G1BluetoothFindDevicesCompleteResponse result, Exception exception) =>
                {
                    HideOverlay();
                    if (exception != null)
                    {
                        ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                        return;
                    }

                    // A null response with no exception is reported as a timeout.
                    if (result == null)
                    {
                        ShowErrorMessage(Resources.MessageTimeout);
                    }
                    else if (result.status == Elronex.Device.G1.Bt.Messages.OperationStatus.Success)
                    {
                        // CAN entries are kept, while earlier Bluetooth results and the selection
                        // are dropped before the new results are added.
                        var canbusModels = Devices.OfType<CanBusDeviceModel>().ToList();

                        Devices.Clear();
                        Devices.AddRange(canbusModels);

                        SelectedDevice = null;

                        foreach (var device in result.devices)
                        {
                            // Each discovered device gets a fresh random guid, so the same
                            // peripheral carries a different guid after each search; the unsigned
                            // address is cast to long.
                            var discoveredDevice = new BluetoothDiscoveredDevice
                            {
                                address = device.address,
                                address_as_long = (long)device.addressAsLong,
                                name = device.name,
                                guid = Guid.NewGuid().ToByteArray()
                            };

                            var model = new BluetoothDeviceModel(new ScbaBluetoothFirmwareDevice(BluetoothModule.RemoteNode, BluetoothModule.Device.Node, discoveredDevice));
                            Devices.Add(model);
                        }

                        // SearchCompleted is reached on success, timeout and failure status, but
                        // not after an exception, which returns early.
                        _owner.NotifyOfPropertyChange(() => _owner.Devices);
                    }
                    else
                    {
                        ShowErrorMessage(result.status.ToString());
                    }

                    _owner.SearchCompleted();
                });
            }
        }

        /// <summary>
        /// Selects the other bluetooth module.
        /// </summary>
        public IEnumerable<IResult> SelectOtherDevice()
        {
            // The routine gets its own locator from the factory, separate from _deviceLocator,
            // plus the current module's device or null.
            var coroutine =
                new Coroutines.SelectOtherBlockableDeviceRoutine(
                    this._deviceLocatorFactory.Get(),
                    this._messenger,
                    this._bluetoothModuleDevice != null ? this._bluetoothModuleDevice.Device : null,
                    SelectBlockableDeviceViewModel.BlockableDeviceType.Bluetooth);

            // Execution resumes here only after the selection routine completes.
            yield return coroutine;

            // The current module is released even when nothing is chosen; in that case
            // TryConnectingToDevice gets null and nothing replaces it.
            if (this._bluetoothModuleDevice != null)
            {
                var module = this._bluetoothModuleDevice;
                // Going through the setter unhooks the Disconnected handler and resets the
                // selection and device list.
                this.BluetoothModule = null;
                // Disposed after the setter has unhooked Disconnected, so no disconnect message or
                // search restart follows.
                module.Dispose();
            }

            // The as-cast yields null for a non-Bluetooth choice, which is then ignored;
            // promptOnFail is true so a failed connect is reported.
            this.TryConnectingToDevice(coroutine.SelectedDevice as BluetoothModuleModel, true);
        }

        /// <summary>
        /// IDisposable implementation.
        /// </summary>
        public void Dispose()
        {
            // Releases both the locator and any connected module.
            Dispose(true);
        }

        #endregion Methods
    }
}
