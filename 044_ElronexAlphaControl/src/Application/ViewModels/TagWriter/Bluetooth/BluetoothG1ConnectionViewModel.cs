/*
 * Lists G1 devices found over Bluetooth and downloads the log of the selected device into a log
 * view. On activation it creates the module manager, activates a new connect-to-device child and
 * starts discovery. Discovery, the device list and the module all come from a helper that has this
 * screen as its owner. Read is a coroutine: it optionally asks for a cylinder size, runs the
 * download routine, and opens the log view when new records arrived. Views opened from here get a
 * callback that builds a fresh connection view model through the factory to come back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;

using MIVANOR.Datalog;

using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag;

using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;

using Elronex.AlphaControl.Infrastructure.AlphaService;

using Elronex.AlphaControl.Readers.Services;
using Elronex.AlphaControl.Reports.Domain;

using Elronex.AlphaService.Database;
using Elronex.AlphaService.G1.Bt;
using Elronex.AlphaService.Messages;

using Elronex.Device.G1.Bt.Messages;

using Elronex.Library.Extensions;
using Elronex.Library;

using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    public class BluetoothG1ConnectionViewModel : Conductor<IG1DeviceViewModel>, IDisposable, IOpenLog, IBluetoothOwner
    {
        #region Fields

        /// <summary>
        /// Created for the runtime type, so traces name it.
        /// </summary>
        private readonly Logger Logger;

        private IEventAggregator _messenger;

        private readonly IAppPrincipal _principal;

        private bool _disposed;

        private bool _isOverlayVisible;

        /// <summary>
        /// Created on activation if it is not already present, and passed to SafeDispose on
        /// deactivation.
        /// </summary>
        private G1BluetoothModuleManager _configManager;

        /// <summary>
        /// Kept so that views opened from here can build a new connection view model with the same
        /// factory.
        /// </summary>
        private readonly IBluetoothHelperFactory _bluetoothHelperFactory;

        private readonly IBluetoothHelper _bluetoothHelper;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public BluetoothG1ConnectionViewModel(IAppPrincipal principal, IEventAggregator messenger,
                                          IBluetoothHelperFactory bluetoothHelperFactory)
        {
            // Hands the assembly that holds the G1 Bluetooth request types to the shared
            // serializer, as the config base class also does.
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(G1BluetoothFindDevicesRequest)));

            _principal = principal;
            _bluetoothHelperFactory = bluetoothHelperFactory;
            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            _messenger = messenger;
            _messenger.Subscribe(this);

            _bluetoothHelper = _bluetoothHelperFactory.GetBluetoothHelper(this, Logger, _messenger);
        }

        ~BluetoothG1ConnectionViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, ref _disposed);
        }

        #endregion Constructors

        #region Properties

        public BluetoothDeviceModel SelectedDevice
        {
            // At most one device is normally selected because Select clears the others first; this
            // returns null when none is.
            get { return Devices.OfType<BluetoothDeviceModel>().FirstOrDefault(d => d.IsSelected); } set { }
        }

        public BluetoothModuleModel ConnectedModule { get { return _bluetoothHelper.ConnectedModule; } }

        public bool HasDevices { get { return _bluetoothHelper.HasDevices; } }

        public bool CanNavigateHome { get { return true; } }

        /// <summary>
        /// Only a selection is required here, not a connected module as on the config page.
        /// </summary>
        public bool CanRead 
        {
            get
            {
                return
                    Devices.Any(d => d.IsSelected);
            }
        }

        /// <summary>
        /// Always collapsed, so both related UI elements stay hidden.
        /// </summary>
        public Visibility CanReadDebug
        {
            get { return Visibility.Collapsed; }
        }

        public Visibility CanAnalyze
        {
            get { return Visibility.Collapsed; }
        }

        public IObservableCollection<BlockableDeviceModel> Devices
        {
            get { return _bluetoothHelper.Devices; }
        }

        #endregion

        #region Methods

        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, ref _disposed);
        }

        /// <summary>
        /// Hides any visible overlay, unsubscribes once (a second call finds _messenger null), and
        /// releases the helper's resources including the device locator.
        /// </summary>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            if (_isOverlayVisible) HideOverlay();

            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }

            if (_bluetoothHelper != null)
                _bluetoothHelper.DisposeIncludingDeviceLocator(true);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            if (_configManager == null)
            {
                _configManager = new G1BluetoothModuleManager(ServiceLocator.Instance.Resolve<IG1ServiceBusFactory>());
            }
            // A new child is created on every activation.
            this.ActivateItem(new G1ConnectToDeviceViewModel(this));
            StartLookingForADevice();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            StopLookingForADevice();

            _bluetoothHelper.DisposeIncludingDeviceLocator(false);

            TypeExtensions.SafeDispose(ref _configManager);
        }

        /// <summary>
        /// Clears the flag and publishes the hide message without checking whether the overlay was
        /// shown.
        /// </summary>
        private void HideOverlay()
        {
            _isOverlayVisible = false;
            if (_messenger != null)
                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
        }

        public void FindBluetoothDevices()
        {
            // Searches under the "log" key, whereas the config pages use "config".
            _bluetoothHelper.FindBluetoothDevices("log");
        }

        public void NavigateBack()
        {
            if (_messenger != null)
                _messenger.Publish(new GoBackMessage());
        }

        public void OpenLogFile()
        {
            // The viewer is limited to G1 logs. Its callback returns to a new connection view
            // model, not to this instance.
            var vm = new DatalogFilteredViewModel(new FilteredDatalogSettings {IsG1 = true}, msg => msg.Publish(new ShellSetActiveItem(new BluetoothG1ConnectionViewModelFactory().GetViewModel(_bluetoothHelperFactory))));

            _messenger.Publish(new ShellSetActiveItem(vm));
        }

        public IEnumerable<IResult> Read()
        {
            // With nothing selected the coroutine ends at once, without any dialog.
            if (SelectedDevice == null) yield break;

            BottleSize cylinder = null;
            // A cylinder size is asked for only under NFPA pressure compliance. If the dialog is
            // cancelled, the result is null and the download is skipped.
            if ((ServiceLocator.Instance.Resolve<IGlobalSettingMapper>()).PressureThresholdCompliance.Equals(PressureThresholdCompliance.Nfpa))
            {
                var selectCylinderSizeRoutine = new G1DatalogSelectCylinderSizeDialogRoutine();
                yield return selectCylinderSizeRoutine;
                if (selectCylinderSizeRoutine.Result == null) yield break;
                cylinder = selectCylinderSizeRoutine.Result;
            }

            // Uses the helper's current module and the selected device converted to device data.
            var downloadRoutine = new G1LogDownloadRoutine(_bluetoothHelper.BluetoothModule, SelectedDevice.AsBtDeviceData(), _messenger, cylinder);
            yield return downloadRoutine;

            // The log view opens only when the routine asks for it and at least one new record
            // came back.
            if (downloadRoutine.ShowLog && downloadRoutine.NewRecords.Any())
            {
                var vm = new G1LogViewModel(_messenger, downloadRoutine.NewRecords, _principal, (msg, device) => msg.Publish(new ShellSetActiveItem(new BluetoothG1ConnectionViewModelFactory().GetViewModel(_bluetoothHelperFactory))), new IncidentReportFactory(), _bluetoothHelper.BluetoothModule);
                _messenger.Publish(new ShellSetActiveItem(vm));
            }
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
        }

        public void Select(BlockableDeviceModel param)
        {
            if (param == null || param.IsBlocked) return;

            //Unselect all other devices.
            Devices.ForEach(item => item.IsSelected = false);

            // If param is one of Devices, it was just cleared, so the toggle always leaves it
            // selected.
            param.IsSelected = !param.IsSelected;

            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(()=> CanReadDebug);
        }

        #endregion

        /// <summary>
        /// Refreshes CanRead and CanReadDebug once a device search ends.
        /// </summary>
        public void SearchCompleted()
        {
            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(() => CanReadDebug);
        }

        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange<TProperty>(property);
        }
    }
}
