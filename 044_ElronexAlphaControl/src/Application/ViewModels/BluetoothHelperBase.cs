/*
 * Base for the helpers that find a Bluetooth module, connect to it and track which remote device
 * is selected for an owner view model. A device locator is created by StartLookingForADevice and
 * reports devices through DevicesFound and DevicesChange; while no module is connected, the first
 * unblocked module it reports is passed to the subclass's TryConnectingToDevice. The subclass
 * stores a successful connection in BluetoothModule, whose setter subscribes to its Disconnected
 * event. A disconnect clears the module, hides any overlay and restarts the search, so the cycle
 * repeats. _isOverlayVisible and _lockObj are shared with subclasses to keep more than one search
 * from running at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.M1.Services;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.Library;
using NLog;
using m1 = Elronex.Device.M1.Bt.Messages;
using g1 = Elronex.Device.G1.Bt.Messages;
using Elronex.AlphaControl.Properties;
using Elronex.Extensions;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.Messages;

namespace Elronex.AlphaControl.Application.ViewModels
{

    public abstract class BluetoothHelperBase : IBluetoothHelper
    {
        private IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        private IBluetoothModuleDeviceService _bluetoothModuleDevice;

        protected bool _isConnectingToBluetoothModule;
        protected readonly IServiceBusFactory _serviceBusFactory;
        private readonly IEventAggregator _messenger;
        protected bool _isOverlayVisible;

        protected readonly IBluetoothOwner _owner;
        protected readonly Logger Logger;
        protected readonly object _lockObj = new object();

        private BluetoothDeviceModel _selectedBluetoothDevice;

        protected BluetoothHelperBase(
            IBluetoothOwner owner,
            IServiceBusFactory serviceBusFactory,
            IBlockableDeviceLocatorFactory deviceLocatorFactory,
            Logger logger,
            IEventAggregator messenger)
        {
            this._serviceBusFactory = serviceBusFactory;
            this._deviceLocatorFactory = deviceLocatorFactory;
            this._owner = owner;
            this._messenger = messenger;

            this.Logger = logger;

            Devices = new BindableCollection<BlockableDeviceModel>();
        }

        /// <summary>
        /// Implementations receive null when no unblocked module was found, and must store a
        /// successful connection in BluetoothModule so its disconnect is observed.
        /// </summary>
        protected abstract void TryConnectingToDevice(BluetoothModuleModel module, bool promptOnFail);

        public IBluetoothModuleDeviceService BluetoothModule
        {
            get
            {
                return _bluetoothModuleDevice;
            }
            // The old module is unsubscribed before being replaced, so a module that was swapped
            // out cannot fire OnBluetoothModuleDisconnected later. Every assignment, including
            // null, also clears the selection and notifies the owner.
            set
            {
                if (_bluetoothModuleDevice != null)
                {
                    _bluetoothModuleDevice.Disconnected -= this.OnBluetoothModuleDisconnected;
                }

                _bluetoothModuleDevice = value;

                if (_bluetoothModuleDevice != null)
                {
                    _bluetoothModuleDevice.Disconnected += this.OnBluetoothModuleDisconnected;
                }

                this.SelectedDevice = null;

                _owner.NotifyOfPropertyChange(() => _owner.ConnectedModule);
            }
        }

        public BluetoothDeviceModel SelectedDevice
        {
            get
            {
                return _selectedBluetoothDevice;
            }
            set
            {
                // The owner is told on every assignment, even when the same value is set again.
                _selectedBluetoothDevice = value;
                _owner.SelectionChanged();
            }
        }

        public BluetoothModuleModel ConnectedModule
        {
            get
            {
                return this.BluetoothModule != null ? this.BluetoothModule.Device : null;
            }
        }

        public IObservableCollection<BlockableDeviceModel> Devices { get; set; }

        public bool HasDevices { get; set; }

        /// <summary>
        /// Dispose passes true. Callers that want to keep searching after dropping the module pass
        /// false, which keeps the locator and its subscriptions.
        /// </summary>
        public void DisposeIncludingDeviceLocator(bool disposeDeviceLocator)
        {
            if (disposeDeviceLocator)
            {
                TypeExtensions.SafeDispose(ref _deviceLocator);
            }

            if (BluetoothModule != null)
            {
                BluetoothModule.Dispose();
                // Assigning through the property also unsubscribes the Disconnected handler and
                // clears SelectedDevice.
                BluetoothModule = null;
            }
        }

        public void DevicesLost(IEnumerable<IBlockableDevice> blockableDevices)
        {
        }

        /// <summary>
        /// Non-module devices are filtered out. A connection is attempted only while none exists,
        /// and FirstOrDefault yields null if every module is blocked.
        /// </summary>
        private void DevicesFound(IEnumerable<IBlockableDevice> blockableDevices)
        {
            var devices = new List<BluetoothModuleModel>(
                blockableDevices.Where(t => t is IScbaBluetoothModule)
                .Select(t => new BluetoothModuleModel(t as IScbaBluetoothModule))
            );

            if (BluetoothModule == null)
            {
                TryConnectingToDevice(devices.FirstOrDefault(b => !b.IsBlocked), false);
            }
        }

        private void DevicesChange(IEnumerable<IBlockableDevice> blockableDevices)
        {
            var devices = new List<BluetoothModuleModel>(
                blockableDevices.Where(t => t is IScbaBluetoothModule)
                .Select(t => new BluetoothModuleModel(t as IScbaBluetoothModule))
            );

            if (BluetoothModule == null)
            {
                TryConnectingToDevice(devices.FirstOrDefault(b => !b.IsBlocked), false);
            }
        }

        #region Device Finding

        public abstract void FindBluetoothDevices(string ServiceName);

        /// <summary>
        /// The lock on the factory makes creation and start atomic with StopLookingForADevice.
        /// Handlers are attached only when a new locator is created, while Start runs on every
        /// call.
        /// </summary>
        public void StartLookingForADevice()
        {
            lock (_deviceLocatorFactory)
            {
                if (_deviceLocator == null)
                {
                    _deviceLocator = _deviceLocatorFactory.Get();
                    _deviceLocator.DevicesChange += this.DevicesChange;
                    _deviceLocator.DevicesFound += this.DevicesFound;
                    _deviceLocator.DevicesLost += this.DevicesLost;

                }

                _deviceLocator.Start();
                Logger.Trace("Starting looking for Bluetooth modules and can adapters");
            }
        }

        public void StopLookingForADevice()
        {
            lock (_deviceLocatorFactory)
            {
                if (_deviceLocator != null)
                {
                    _deviceLocator.Stop();
                    _deviceLocator.Dispose();
                    // Clearing the field makes the next StartLookingForADevice build a fresh
                    // locator and attach handlers again.
                    _deviceLocator = null;

                    Logger.Trace("Stopped looking for Bluetooth modules and can adapters");
                }
            }
        }

        #endregion

        private void OnBluetoothModuleDisconnected(object sender, EventArgs eventArgs)
        {
            // The module is captured before the property is cleared, because clearing it detaches
            // this handler and resets the selection.
            var module = BluetoothModule;
            BluetoothModule = null;

            // ReSharper disable once UseNullPropagation
            if (module != null)
            {
                module.Dispose();
            }

            if (_isOverlayVisible)
            {
                HideOverlay();
            }

            // The disconnect error is shown only if a module was actually connected when the event
            // arrived.
            if (module != null)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.BluetoothModuleDisconnected, string.Empty).GetEnumerator());
            }

            // Searching resumes so that DevicesFound or DevicesChange can reconnect to the next
            // available module.
            StartLookingForADevice();
        }

        protected void ShowOverlay()
        {
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            _isOverlayVisible = true;
        }

        protected void HideOverlay()
        {
            _isOverlayVisible = false;

            if (_messenger != null)
                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
        }

        protected void ShowErrorMessage(string message)
        {
            // Errors are suppressed once the module is gone, for example after a disconnect has
            // already reported its own error.
            if (this.BluetoothModule != null)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(message).GetEnumerator());
            }
        }

        protected void ShowErrorMessage(string header, string message)
        {
            if (this.BluetoothModule != null)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(header, message).GetEnumerator());
            }
        }

        public void FindBluetoothDevices()
        {
            this.FindBluetoothDevices(null);
        }

        /// <summary>
        /// This runs as a coroutine. After the selection routine completes, the current module is
        /// detached and disposed, and only then is a connection tried to the chosen device. A
        /// failure prompts the user, and a selection that is not a BluetoothModuleModel arrives as
        /// null.
        /// </summary>
        public IEnumerable<IResult> SelectOtherDevice()
        {
            var routine = new SelectOtherBlockableDeviceRoutine(_deviceLocatorFactory.Get(),
                                                                _messenger,
                                                                _bluetoothModuleDevice != null ? _bluetoothModuleDevice.Device : null,
                                                                SelectBlockableDeviceViewModel.BlockableDeviceType.Bluetooth);

            yield return routine;

            if (_bluetoothModuleDevice != null)
            {
                var device = _bluetoothModuleDevice;
                BluetoothModule = null;
                device.Dispose();
            }

            TryConnectingToDevice(routine.SelectedDevice as BluetoothModuleModel, true);
        }

        public void Dispose()
        {
            this.DisposeIncludingDeviceLocator(true);
        }
    }
}
