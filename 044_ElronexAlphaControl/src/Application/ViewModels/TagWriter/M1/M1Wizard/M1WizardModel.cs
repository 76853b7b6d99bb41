/*
 * Hosts a multi-step wizard whose main step model T comes from the service locator. That model is
 * initialised with this object as its owner and is activated whenever this screen activates.
 * Device discovery, the device list and the connected module are delegated to a Bluetooth helper
 * obtained from a factory, and the helper reports back through the owner interfaces. Activation
 * creates a module manager and starts searching; deactivation stops searching and disposes the
 * helper (keeping its device locator) and the manager. CanNavigateHome is derived from the step
 * model's CanGoBack and is re-raised whenever that property changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaService.M1.Bt;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard
{
    public class M1WizardModel<T> : Screen, IM1WizardOwner, IBluetoothOwner, IDisposable where T : IM1WizardMainViewModel
    {
        /// <summary>
        /// Obtained for the runtime type, so subclasses log under their own type name.
        /// </summary>
        protected readonly Logger Logger;
        /// <summary>
        /// Not readonly because Dispose sets it to null after unsubscribing; HideOverlay and
        /// NavigateHome check for null before publishing.
        /// </summary>
        protected IEventAggregator _messenger;
        protected readonly IServiceLocator _serviceLocator;
        protected internal readonly IBluetoothHelper _bluetoothHelper;
        protected bool _disposed = false;
        /// <summary>
        /// Remembers whether a show message has gone out without a matching hide, so each
        /// transition is published only once and Dispose can hide an overlay that is still up.
        /// </summary>
        private bool _isOverlayVisible;
        /// <summary>
        /// Created on activation when null and disposed on every deactivation, so each activation
        /// cycle can work with its own manager.
        /// </summary>
        private M1BluetoothModuleManager _configManager;

        public M1WizardModel(IServiceLocator serviceLocator, IBluetoothHelperFactory bluetoothHelperFactory)
        {
            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);
            _serviceLocator = serviceLocator;
            _messenger = _serviceLocator.Resolve<IEventAggregator>();
            _messenger.Subscribe(this);

            // The step model is resolved and given this owner before the Bluetooth helper exists,
            // so Initialize must not rely on the helper.
            ConfigViewModel = _serviceLocator.Resolve<T>();
            ConfigViewModel.Initialize(this);
            ConfigViewModel.ActivateWith(this);

            _bluetoothHelper = bluetoothHelperFactory.GetBluetoothHelper(this, Logger, _messenger);
            // CanNavigateHome has no field of its own, so the step model's CanGoBack changes are
            // relayed as CanNavigateHome notifications.
            ConfigViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName.Equals("CanGoBack"))
                {
                    NotifyOfPropertyChange(() => CanNavigateHome);
                }
            };
        }

        ~M1WizardModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            // The finalizer passes false for disposing, while the public Dispose passes true.
            Dispose(false, ref _disposed);
        }

        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, ref _disposed);
        }


        /// <summary>
        /// The overlay is hidden first because HideOverlay publishes through the messenger, which
        /// is unsubscribed and set to null right after.
        /// </summary>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            if (_isOverlayVisible)
            {
                HideOverlay();
            }

            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }
            // True also disposes the helper's device locator, unlike OnDeactivate, which passes
            // false.
            _bluetoothHelper.DisposeIncludingDeviceLocator(true);
        }

        public IM1WizardMainViewModel ConfigViewModel { get; set; }

        public IServiceLocator ServiceLocator
        {
            get { return _serviceLocator; }
        }

        public bool HasDevices
        {
            get { return _bluetoothHelper.HasDevices; }
        }
        public IObservableCollection<BlockableDeviceModel> Devices
        {
            get { return _bluetoothHelper.Devices; }
        }

        public BluetoothDeviceModel SelectedDevice
        {
            // Returns the first selected entry among the Bluetooth devices, skipping other device
            // kinds, or null when none is selected.
            get { return Devices.OfType<BluetoothDeviceModel>().FirstOrDefault(d => d.IsSelected); }
            set { }
        }

        public BluetoothModuleModel ConnectedModule
        {
            get { return _bluetoothHelper.ConnectedModule; }
        }

        public bool CanNavigateHome
        {
            // True when the step model cannot step back, which means the wizard is on its first
            // step.
            get { return !ConfigViewModel.CanGoBack; }
        }

        public IEnumerable<IResult> SelectOtherDevice()
        {
            return _bluetoothHelper.SelectOtherDevice();
        }

        public void StartLookingForADevice()
        {
            _bluetoothHelper.StartLookingForADevice();
        }

        public void StopLookingForADevice()
        {
            _bluetoothHelper.StopLookingForADevice();
        }

        public void SelectionChanged()
        {
            UpdateSelected();
        }

        public void SearchCompleted()
        {
            NotifyOfPropertyChange(() => CanNavigateHome);
            NotifyOfPropertyChange(() => ConnectedModule);
            ConfigViewModel.SearchCompleted();
        }

        public void ShowErrorMessage(string message)
        {
            // Nothing is shown unless the helper currently holds a Bluetooth module.
            if (_bluetoothHelper.BluetoothModule != null)
            {
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(message).Execute();
            }
        }

        protected void ShowErrorMessage(string header, string message)
        {
            if (_bluetoothHelper.BluetoothModule != null)
            {
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(header, message).Execute();
            }
            // Unlike the public overload, this restarts the device search every time, whether or
            // not a dialog was shown.
            _bluetoothHelper.FindBluetoothDevices();
        }

        protected void ShowOverlay()
        {
            if (!_isOverlayVisible)
            {
                _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
                _isOverlayVisible = true;
            }
        }

        protected void HideOverlay()
        {
            if (_isOverlayVisible)
            {
                // The flag is cleared before the null check, so the overlay counts as hidden even
                // when the messenger is already gone after Dispose.
                _isOverlayVisible = false;
                if (_messenger != null)
                {
                    _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                }
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            if (_configManager == null)
            {
                _configManager = new M1BluetoothModuleManager(ServiceLocator.Resolve<IM1ServiceBusFactory>());
            }
            StartLookingForADevice();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            StopLookingForADevice();
            // False keeps the device locator alive for the next activation; Dispose passes true.
            _bluetoothHelper.DisposeIncludingDeviceLocator(false);
            TypeExtensions.SafeDispose(ref _configManager);
        }

        public void FindBluetoothDevices()
        {
            _bluetoothHelper.FindBluetoothDevices();
        }

        public void Select(BlockableDeviceModel param)
        {
            // Null and blocked devices cannot be selected.
            if (param == null || param.IsBlocked)
            {
                return;
            }

            // Clearing every entry first keeps at most one device selected.
            Devices.ForEach(item => item.IsSelected = false);

            // For a device in Devices the flag was just cleared, so the toggle always ends up
            // true: clicking an already selected device leaves it selected.
            param.IsSelected = !param.IsSelected;
            NotifyOfPropertyChange(() => CanNavigateHome);
            NotifyOfPropertyChange(() => ConnectedModule);
            UpdateSelected();
        }

        /// <summary>
        /// Hook for subclasses, called after a click in Select and when the helper reports a
        /// selection change.
        /// </summary>
        protected virtual void UpdateSelected()
        {
        }

        public void NavigateBack()
        {
            // Back returns false when there is no earlier step, and the wizard is then left
            // entirely.
            if (!ConfigViewModel.Back())
            {
                NavigateHome();
            }
        }

        public void NavigateHome()
        {
            // The null-conditional covers calls made after Dispose has cleared the messenger.
            _messenger?.Publish(new GoBackMessage());
        }

        public void NavigateBackTo(int index)
        {
            Logger.Info($"NavigateBackTo {index}");
            ConfigViewModel.BackTo(index);
        }

        /// <summary>
        /// The explicit implementation lets the helper raise change notifications for this screen's
        /// properties, such as HasDevices and Devices, through Screen's own method.
        /// </summary>
        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(property);
        }
    }
}
