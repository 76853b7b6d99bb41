/*
 * Base screen for M1 wizards that work on devices through a Bluetooth module. The constructor
 * registers the M1 message types with the serializer, subscribes to the messenger, sets up and
 * activates the wizard with this screen as its owner, and then creates the Bluetooth helper, which
 * finds modules and devices and reports back through this owner. Device search starts on
 * activation and stops on deactivation. Subclasses talk to a device through SendToDevice, which
 * shows the shell overlay while waiting, turns failed responses into error dialogs and gives the
 * callback either the passed response or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService;
using Elronex.AlphaService.Messages;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using Resources = Elronex.AlphaControl.Properties.Resources;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// Screen of an M1 wizard that works on one M1 device through a Bluetooth module (configuration transfer,
    /// firmware switch): finds the modules and devices as <see cref="BluetoothM1ConfigViewModel"/> does and hosts
    /// the wizard, which reaches the devices through this owner.
    /// </summary>
    public abstract class BluetoothM1WizardViewModelBase<TWizard> : Screen, IDisposable, IHandle<CultureChangeMessage>, IM1WizardOwner
        where TWizard : class, IM1WizardMainViewModel
    {
        protected readonly Logger Logger;
        protected readonly IBluetoothHelper BluetoothHelper;
        /// <summary>
        /// Set to null on Dispose; every later publish goes through ?. and is skipped.
        /// </summary>
        private IEventAggregator _messenger;
        /// <summary>
        /// Keeps show and hide paired, so the shell gets one hide message for each show.
        /// </summary>
        private bool _isOverlayVisible;
        private bool _disposed;

        protected BluetoothM1WizardViewModelBase(IServiceLocator serviceLocator, IBluetoothHelperFactory bluetoothHelperFactory)
        {
            // Makes the M1 Bluetooth request and response types known to the serializer before any
            // message is sent.
            Serializer.Instance.AppendProtoBufsFromAssembly(typeof(M1BluetoothFindDevicesRequest).Assembly);
            Logger = NLogManager.GetLogger(GetType());
            ServiceLocator = serviceLocator;
            _messenger = serviceLocator.Resolve<IEventAggregator>();
            _messenger.Subscribe(this);

            // The wizard gets this screen as its owner before activation, so it can already reach
            // the devices.
            WizardViewModel = serviceLocator.Resolve<TWizard>();
            WizardViewModel.Initialize(this);
            ((IActivate)WizardViewModel).ActivateWith(this);
            // CanNavigateHome depends on the wizard's CanGoBack, so that change is passed on to
            // the view.
            WizardViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName.Equals("CanGoBack"))
                {
                    NotifyOfPropertyChange(() => CanNavigateHome);
                }
            };

            // Created last, with this screen as its owner, after the messenger and the logger are
            // ready.
            BluetoothHelper = bluetoothHelperFactory.GetBluetoothHelper(this, Logger, _messenger);
        }

        public TWizard WizardViewModel { get; }

        public IServiceLocator ServiceLocator { get; }

        public BluetoothDeviceModel SelectedDevice
        {
            // Derived from the devices' IsSelected flags; the setter ignores its value, and Select
            // is the way to change the choice.
            get { return Devices.OfType<BluetoothDeviceModel>().FirstOrDefault(d => d.IsSelected); }
            set { }
        }

        public BluetoothModuleModel ConnectedModule => BluetoothHelper.ConnectedModule;

        public bool HasDevices => BluetoothHelper.HasDevices;

        public IObservableCollection<BlockableDeviceModel> Devices => BluetoothHelper.Devices;

        /// <summary>
        /// Home is offered only while the wizard cannot step back, that is on its first page.
        /// </summary>
        public bool CanNavigateHome => !WizardViewModel.CanGoBack;

        public void Dispose()
        {
            Dispose(true, ref _disposed);
        }

        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            // The overlay is hidden first, while the messenger can still publish the hide message.
            HideOverlay();
            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }
            // Passes true here, while deactivation passes false.
            BluetoothHelper.DisposeIncludingDeviceLocator(true);
        }

        public IEnumerable<IResult> SelectOtherDevice()
        {
            return BluetoothHelper.SelectOtherDevice();
        }

        public void StartLookingForADevice()
        {
            BluetoothHelper.StartLookingForADevice();
        }

        public void StopLookingForADevice()
        {
            BluetoothHelper.StopLookingForADevice();
        }

        public virtual void FindBluetoothDevices()
        {
            BluetoothHelper.FindBluetoothDevices();
        }

        /// <summary>
        /// Left empty; selection goes through Select.
        /// </summary>
        public void SelectionChanged()
        {
        }

        /// <summary>
        /// Called when the device search ends; refreshes the module and home state, then lets the
        /// wizard react.
        /// </summary>
        public virtual void SearchCompleted()
        {
            NotifyOfPropertyChange(() => ConnectedModule);
            NotifyOfPropertyChange(() => CanNavigateHome);
            WizardViewModel.SearchCompleted();
        }

        public void Select(BlockableDeviceModel param)
        {
            // A null or blocked device is ignored, so the current choice stays.
            if (param == null || param.IsBlocked)
            {
                return;
            }

            // Clears every other flag first, so at most one device is selected.
            Devices.ForEach(item => item.IsSelected = false);
            param.IsSelected = true;
            NotifyOfPropertyChange(() => SelectedDevice);
            NotifyOfPropertyChange(() => ConnectedModule);
        }

        public void NavigateHome()
        {
            // Index 0 returns the wizard to its first page.
            WizardViewModel.BackTo(0);
        }

        public void NavigateBack()
        {
            // When the wizard cannot step back any further, the whole screen is left by asking the
            // shell to go back.
            if (!WizardViewModel.Back())
            {
                _messenger?.Publish(new GoBackMessage());
            }
        }

        public void NavigateBackTo(int index)
        {
            WizardViewModel.BackTo(index);
        }

        public void Handle(CultureChangeMessage message)
        {
            // Only the Changed kind refreshes the wizard's bindings.
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                NotifyOfPropertyChange(() => WizardViewModel);
            }
        }

        /// <summary>
        /// Lets the Bluetooth helper raise change events for this screen's properties.
        /// </summary>
        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Searching runs only while the screen is active.
            StartLookingForADevice();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            StopLookingForADevice();
            // Passes false, unlike Dispose.
            BluetoothHelper.DisposeIncludingDeviceLocator(false);
        }

        /// <summary>
        /// Builds the device description the M1 requests carry from the selected Bluetooth device.
        /// </summary>
        protected static M1BluetoothDevice ToM1Device(BluetoothDeviceModel device)
        {
            return new M1BluetoothDevice
            {
                address = device.Address,
                addressAsLong = (ulong)device.AddressAsLong,
                name = device.Name
            };
        }

        /// <summary>
        /// Sends one request through the connected Bluetooth module with the overlay shown; the callback gets
        /// the response when it passed, else the error is shown and it gets null.
        /// </summary>
        protected void SendToDevice<TResponse>(object request, Func<TResponse, OperationStatus> status, Func<TResponse, string> error, Action<TResponse> callback)
            where TResponse : class
        {
            // With no module the callback gets null at once: no overlay and no error dialog.
            if (BluetoothHelper.BluetoothModule == null)
            {
                callback(null);
                return;
            }

            ShowOverlay();
            // Every branch ends with exactly one callback: the response when it passed, otherwise
            // null after an error dialog.
            BluetoothHelper.BluetoothModule.Send<TResponse>(request, (result, exception) =>
            {
                HideOverlay();
                if (exception != null)
                {
                    // A send that fails with an exception shows the exception's message under the
                    // unknown response header.
                    ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                }
                else if (result == null || status(result) == OperationStatus.TimedOut)
                {
                    ShowErrorMessage(Resources.MessageTimeout, string.Empty);
                }
                else if (status(result) == OperationStatus.CouldNotConnect)
                {
                    ShowErrorMessage(Resources.ConnectToDeviceFailedHeader, Resources.M1BluetoothFailedToConnectBody);
                }
                else if (status(result) != OperationStatus.Passed)
                {
                    // Any other failed status shows its own name as the header and the response's
                    // error text as the body.
                    ShowErrorMessage(status(result).ToString(), error(result));
                }
                else
                {
                    callback(result);
                    return;
                }

                callback(null);
            });
        }

        private void ShowErrorMessage(string header, string message)
        {
            // The error dialog coroutine is run right away, not returned to a caller.
            ServiceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(header, message).Execute();
        }

        private void ShowOverlay()
        {
            // A second show without a hide in between sends nothing.
            if (!_isOverlayVisible)
            {
                _messenger?.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
                _isOverlayVisible = true;
            }
        }

        private void HideOverlay()
        {
            if (_isOverlayVisible)
            {
                // The flag is cleared before the publish, so another hide call sends nothing more.
                _isOverlayVisible = false;
                _messenger?.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
            }
        }
    }
}
