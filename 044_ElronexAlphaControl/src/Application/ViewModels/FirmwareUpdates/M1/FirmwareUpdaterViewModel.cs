/*
 * View model for updating device firmware over Bluetooth; it owns a Bluetooth helper, a
 * NewerFirmwareChecker and a FilteringSearcher, and passes itself to each as owner or consumer.
 * Activation starts device discovery, and when the helper reports the search complete, the
 * searcher fills BluetoothDevices with extended info per device. The user picks a device and a
 * firmware package, which is stored on the edit shell rather than here. ApplyFirmware then builds
 * an updater from the chosen devices' dictionary entries, runs it and starts a new search.
 * Deactivation disposes the helper without its device locator; Dispose disposes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.M1;
using Elronex.AlphaControl.Application.ViewModels.M1.Devices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
using Elronex.AlphaControl.Properties;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using System.Globalization;
using Elronex.AlphaControl.Application.Coroutines;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public class FirmwareUpdaterViewModel : EditChildViewModelBase,
                                            IFirmwareUpdateChildViewModel,
                                            IHandle<Messages.CultureChangeMessage>,
                                            IBluetoothOwner,
                                            INewerFirmwareCheckConsumer,
                                            IFilteringSearchConsumer
    {
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly IEventAggregator _messenger;
        private readonly IM1FirmwareServiceFactory _firmwareServiceFactory;
        private readonly IFirmwareManager _firmwareManager;
        private readonly NewerFirmwareChecker _newerFirmwareChecker;
        private readonly FilteringSearcher _filteringSearcher;

        /// <summary>
        /// Filled by FilteringSearcher and cleared both by FindBluetoothDevices and at the start of
        /// each filtering pass; ApplyFirmware looks up target devices' extended info here.
        /// </summary>
        private readonly Dictionary<IBluetoothDeviceModel, ELRONEX.Scba.M1.ExtendedDeviceInfo> _bluetoothDevices;
        public Dictionary<IBluetoothDeviceModel, ELRONEX.Scba.M1.ExtendedDeviceInfo> BluetoothDevices { get { return _bluetoothDevices; } }

        public FirmwareUpdaterViewModel(IServiceLocator serviceLocator, IFirmwareManager firmwareManager, IBluetoothHelperFactory bluetoothHelperFactory, IEventAggregator messenger)
            : base(serviceLocator)
        {
            _bluetoothDevices = new Dictionary<IBluetoothDeviceModel, ELRONEX.Scba.M1.ExtendedDeviceInfo>();
            DisplayName = Resources.M1FirmwareUpdateHeader;
            _firmwareManager = firmwareManager;
            IM1ServiceBusFactory serviceBusFactory = _serviceLocator.Resolve<IM1ServiceBusFactory>();
            _firmwareServiceFactory = new M1FirmwareServiceFactory(serviceBusFactory);
            _messenger = messenger;
            // The helper gets this object as its IBluetoothOwner, which is how SearchCompleted and
            // the property-change forwarding below are reached.
            _bluetoothHelper = bluetoothHelperFactory.GetBluetoothHelper(this, Logger, messenger);
            _newerFirmwareChecker = new NewerFirmwareChecker(_firmwareManager, _serviceLocator, Logger, this);
            _filteringSearcher = new FilteringSearcher(_bluetoothHelper, _serviceLocator, Logger, this);
        }

        public bool TimingDebug { get { return false; } }
        public bool TimingAdmin { get { return false; } }
        public BluetoothModuleModel ConnectedModule { get { return _bluetoothHelper.ConnectedModule; } }
        public IObservableCollection<BlockableDeviceModel> Devices { get { return _bluetoothHelper.Devices; } }
        public bool HasDevices { get { return _bluetoothHelper.HasDevices; } }
        /// <summary>
        /// Backed by the edit shell through a direct cast, which throws InvalidCastException if
        /// EditShell is not an IFirmwareUpdateShellNavigator. The setter also raises
        /// CanApplyFirmware because that value depends on this one.
        /// </summary>
        public FirmwarePackageModel SelectedUpdate
        {
            get { return ((IFirmwareUpdateShellNavigator)EditShell).SelectedUpdate; }
            set
            {
                ((IFirmwareUpdateShellNavigator)EditShell).SelectedUpdate = value;
                NotifyOfPropertyChange(() => SelectedUpdate);
                NotifyOfPropertyChange(() => CanApplyFirmware);
            }
        }

        /// <summary>
        /// True only when a package is chosen and at least one device is selected; Select,
        /// SearchCompleted, OnActivate and the SelectedUpdate setter raise its change notification
        /// because they alter its inputs.
        /// </summary>
        public bool CanApplyFirmware
        {
            get { return SelectedUpdate != null && Devices.Any(i => i.IsSelected); }
        }

        public BluetoothDeviceModel SelectedDevice
        {
            get { return _bluetoothHelper.SelectedDevice; }
            set { _bluetoothHelper.SelectedDevice = value; }
        }
        #region Overrides of EditChildViewModelBase

        /// <summary>
        /// Passes true to also dispose the device locator, unlike OnDeactivate, which passes false.
        /// </summary>
        public override void Dispose(bool disposing, ref bool disposed)
        {
            _bluetoothHelper.DisposeIncludingDeviceLocator(true);
            base.Dispose(disposing, ref disposed);
        }

        #endregion

        #region Implementation of IBluetoothOwner

        /// <summary>
        /// Explicit implementation that lets the helper raise change notifications through this
        /// view model's base class.
        /// </summary>
        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }

        public void StartLookingForADevice()
        {
            _bluetoothHelper.StartLookingForADevice();
        }

        public void StopLookingForADevice()
        {
            _bluetoothHelper.StopLookingForADevice();
        }

        public void FindBluetoothDevices()
        {
            // Cleared before the new search so stale extended info cannot be matched to a fresh
            // device list.
            BluetoothDevices.Clear();
            _bluetoothHelper.FindBluetoothDevices();
        }

        public void SearchCompleted()
        {
            NotifyOfPropertyChange(() => CanApplyFirmware);
            // Starts the sequential info requests; BluetoothDevices stays incomplete until that
            // chain ends.
            _filteringSearcher.HandleSearchCompleted();
        }

        #endregion

        #region Implementation of IFilteringSearchConsumer

        public void Done()
        {
        }

        /// <summary>
        /// Accepts every device, so here the searcher removes only devices that gave no usable
        /// reply.
        /// </summary>
        public bool CheckRegioncode(ELRONEX.Scba.M1.ExtendedDeviceInfo deviceInfo)
        {
            Logger.Info(String.Format("Allow any region code - don't care for found value {0}", deviceInfo.regionCode));
            return true;
        }

        #endregion

        public void CheckForNewerFirmware()
        {
            _newerFirmwareChecker.CheckForNewerFirmware();
        }

        /// <summary>
        /// Coroutine that first yields the file-open routine and continues only if it reports a
        /// result. A null package leaves SelectedUpdate unchanged. The failed flag exists because
        /// C# forbids yield return inside a try block that has a catch clause, so the error message
        /// is yielded after the block.
        /// </summary>
        public IEnumerable<IResult> AddFirmwareFile()
        {
            var exec = new OpenM1FirmwareRoutine(_serviceLocator);
            yield return exec;
            if (exec.Result)
            {
                bool failed = false;
                try
                {
                    var package = _firmwareManager.AddPackage(exec.FileName);
                    if (package != null)
                    {
                        SelectedUpdate = new FirmwarePackageModel { FirmwarePackage = package };
                    }
                }
                catch (Exception)
                {
                    failed = true;
                }
                if (failed)
                {
                    yield return new MessengerErrorRoutine(Resources.M1FirmwareImportFailed);
                }
            }
        }

        public void SelectOtherFirmwareWizard()
        {
            Logger.Info("SelectOtherFirmwareWizard");
            var vm = EditShell as IFirmwareUpdateShellNavigator;
            if (vm != null)
            {
                vm.ShowSelectFirmwareVersion();
            }
        }

        /// <summary>
        /// Blocked or null items are ignored. Selecting a device deselects every other selected
        /// Bluetooth device, so at most one Bluetooth device is selected at a time; deselecting
        /// leaves the others alone. Example: with A selected, clicking B selects B and clears A;
        /// clicking B again leaves nothing selected.
        /// </summary>
        public void Select(BlockableDeviceModel param)
        {
            if (param == null || param.IsBlocked) return;
            param.IsSelected = !param.IsSelected;

            BlockableDeviceModel[] selected = Devices.Except(new[] { param }).Where(x => x.IsSelected && x is IBluetoothDeviceModel).ToArray();
            if (param.IsSelected)
            {
                selected.ForEach(x => x.IsSelected = false);
            }
            NotifyOfPropertyChange(() => CanApplyFirmware);
        }

        public void SelectionChanged()
        {
        }

        #region Executing and Deactivating

        protected override void OnActivate()
        {
            base.OnActivate();
            NotifyOfPropertyChange(() => SelectedUpdate);
            NotifyOfPropertyChange(() => CanApplyFirmware);
            // Searching starts on every activation and stops in OnDeactivate.
            StartLookingForADevice();
            // Subscribing enables the culture-change handler below until OnDeactivate
            // unsubscribes.
            _messenger.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            StopLookingForADevice();
            _bluetoothHelper.DisposeIncludingDeviceLocator(false);
            _messenger.Unsubscribe(this);
        }

        #endregion

        /// <summary>
        /// Holding Shift and Ctrl on the same side (both left or both right) switches from an
        /// application-only update to a full one, which first requires a Yes in a warning
        /// confirmation. A left Shift with a right Ctrl does not count.
        /// </summary>
        public IEnumerable<IResult> ApplyFirmware()
        {
            List<BlockableDeviceModel> targetDevices = Devices.Where(item => item.IsSelected).ToList();
            if (!targetDevices.Any())
            {
                yield break;
            }

            bool updateOnlyApplication = true;
            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                updateOnlyApplication = false;
            }
            else if (Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl))
            {
                updateOnlyApplication = false;
            }
            if (!updateOnlyApplication)
            {
                var confirmation = new MessengerConfirmationRoutine(Resources.MessageM1FirmwareUploadConfirmAllHeader, Resources.MessageM1FirmwareUploadConfirmAllContent);
                confirmation.Icon = ConfirmationDialogIcon.Warning;
                yield return confirmation;
                if (confirmation.Result != MessageBoxResult.Yes) yield break;
            }
            // The caller runs the yielded routine to completion before discovery is restarted and
            // the device list and info are rebuilt.
            yield return ApplyFirmware(SelectedUpdate.FirmwarePackage, targetDevices, updateOnlyApplication);
            StartLookingForADevice();
            FindBluetoothDevices();
        }

        /// <summary>
        /// Returns null when there is no package or no target. Only IBluetoothDeviceModel targets
        /// reach the updater, each paired with its entry from BluetoothDevices; a target without an
        /// entry is left out. With no Bluetooth targets, the routine is still built, around a null
        /// updater.
        /// </summary>
        private IResult ApplyFirmware(IFirmwarePackage package, IEnumerable<BlockableDeviceModel> targetDevices, bool updateOnlyApplication)
        {
            if (package == null || targetDevices == null || !targetDevices.Any())
            {
                return null;
            }

            IEnumerable<IBluetoothDeviceModel> bluetoothDevices = targetDevices.OfType<IBluetoothDeviceModel>();
            IM1FirmwareUpdateService fwUpdater = null;
            if (bluetoothDevices.Any())
            {
                var btDevices = new Dictionary<IBluetoothDeviceModel, ELRONEX.Scba.M1.ExtendedDeviceInfo>();
                // Contains uses the keys' default equality to match the selected targets against
                // the dictionary.
                BluetoothDevices.Where(x => bluetoothDevices.Contains(x.Key)).ForEach(y => btDevices.Add(y.Key, y.Value));
                fwUpdater = _firmwareServiceFactory.CreateBluetoothFirmwareUpdater(btDevices, package, updateOnlyApplication);
            }
            // Discovery is stopped before the update routine is handed back to run.
            StopLookingForADevice();

            return new M1FirmwareProgramRoutine(fwUpdater);
        }

        public IEnumerable<IResult> SelectOtherDevice()
        {
            return _bluetoothHelper.SelectOtherDevice();
        }

        #region Implementation of IHandle<CultureChangeMessage>

        /// <summary>
        /// Switches the selected package to the new culture only on a Changed notification, but
        /// always refreshes SelectedUpdate so bound text updates.
        /// </summary>
        public void Handle(Messages.CultureChangeMessage message)
        {
            if (SelectedUpdate != null && message.Change == Messages.CultureChangeMessage.ChangeType.Changed)
            {
                SelectedUpdate.FirmwarePackage.SwitchCulture(CultureInfo.CurrentCulture);
            }
            NotifyOfPropertyChange(() => SelectedUpdate);
        }

        #endregion
    }
}
