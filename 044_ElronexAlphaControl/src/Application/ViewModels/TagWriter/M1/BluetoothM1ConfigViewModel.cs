/*
 * A Caliburn.Micro screen lets the user pick a Bluetooth device and then read, write or reset the
 * overhaul message of an M1 device configuration through a Bluetooth module. A helper from the
 * injected factory owns device discovery, the device list and the connected module, and it calls
 * back into this screen through IBluetoothOwner. Editing commands go to an inner config view
 * model. Read, write and reset each build an M1BluetoothDevice from the selected device and take a
 * lock. Each then sets a busy flag, shows a shell overlay and sends a request whose callback
 * clears the flag, hides the overlay and turns the result status into a dialog. Activation creates
 * a module manager and starts searching; deactivation stops searching and disposes the manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.AlphaService.ScbaServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaService;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using VarintEncodingBase;
using Resources = Elronex.AlphaControl.Properties.Resources;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public class BluetoothM1ConfigViewModel : Screen, IDisposable, IHandle<CultureChangeMessage>, IBluetoothOwner
    {
        /// <summary>
        /// Created per instance from the runtime type, so log lines name the concrete class.
        /// </summary>
        private readonly Logger Logger;

        /// <summary>
        /// Set to null by Dispose, which is why HideOverlay and NavigateBack check it before
        /// publishing.
        /// </summary>
        private IEventAggregator _messenger;
        /// <summary>
        /// Guards _bluetoothWorking; request callbacks take the same lock again to clear that flag.
        /// </summary>
        private readonly object _lockObj = new object();
        private readonly IServiceLocator _serviceLocator;

        private bool _disposed;

        /// <summary>
        /// Records whether a show message has been published, so show and hide messages are sent in
        /// pairs and repeated calls do nothing.
        /// </summary>
        private bool _isOverlayVisible;
        /// <summary>
        /// Created in OnActivate when null, then disposed and set back to null in OnDeactivate.
        /// </summary>
        private M1BluetoothModuleManager _configManager;
        private readonly IBluetoothHelper _bluetoothHelper;


        /// <summary>
        /// True from the moment a request is sent until its callback runs; while set, a further
        /// read, write or reset request returns without doing anything.
        /// </summary>
        private bool _bluetoothWorking;

        [ImportingConstructor]
        public BluetoothM1ConfigViewModel(IServiceLocator serviceLocator, IBluetoothHelperFactory bluetoothHelperFactory)
        {
            Serializer.Instance.AppendProtoBufsFromAssembly(typeof(M1BluetoothFindDevicesRequest).Assembly);

            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            _serviceLocator = serviceLocator;
            _messenger = _serviceLocator.Resolve<IEventAggregator>();
            _messenger.Subscribe(this);


            // The inner view model is activated with this screen's lifecycle. Its CanGoBack and
            // CanWrite changes are relayed as changes of this screen's CanNavigateHome and
            // CanWrite, so buttons bound here are re-evaluated.
            ConfigViewModel = _serviceLocator.Resolve<IM1ConfigMainViewModel>();
            ConfigViewModel.ActivateWith(this);
            ConfigViewModel.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName.Equals("CanGoBack"))
                    {
                        NotifyOfPropertyChange(() => CanNavigateHome);
                    }

                    if (args.PropertyName.Equals("CanWrite"))
                    {
                        NotifyOfPropertyChange(() => CanWrite);
                    }
                };

            // Created last because the helper is handed Logger and _messenger, which must already
            // be set.
            _bluetoothHelper = bluetoothHelperFactory.GetBluetoothHelper(this, Logger, _messenger);
        }

        ~BluetoothM1ConfigViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            // The finalizer runs the same cleanup path as the public Dispose.
            Dispose(false, ref _disposed);
        }

        #region Properties

        public IM1ConfigMainViewModel ConfigViewModel { get; set; }

        public BluetoothDeviceModel SelectedDevice
        {
            // Computed on each read from the first element with IsSelected set. OfType filters to
            // BluetoothDeviceModel, so a selected element of another BlockableDeviceModel type
            // gives null.
            get { return Devices.OfType<BluetoothDeviceModel>().FirstOrDefault(d => d.IsSelected); }
            set { } // Used so that the property change for "SelectedDevice" is not triggered for each list element
        }

        public BluetoothModuleModel ConnectedModule
        {
            get { return _bluetoothHelper.ConnectedModule; }
        }

        public bool HasDevices
        {
            get { return _bluetoothHelper.HasDevices; }
        }

        public bool CanNavigateHome
        {
            // Home navigation is offered only when the inner config view model has no level of its
            // own to go back to.
            get { return !ConfigViewModel.CanGoBack; }
        }

        public bool CanRead
        {
            // Both a selected device and a connected module are required; CanWrite and
            // CanResetOverhaulMessage build on this result.
            get { return SelectedDevice != null && ConnectedModule != null; }
        }

        public bool CanWrite
        {
            get { return CanRead && ConfigViewModel.CanWrite; }
        }

        public bool CanResetOverhaulMessage
        {
            get { return CanRead; }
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

        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            // The overlay is hidden first, while _messenger can still publish the hide message.
            // Then the screen unsubscribes, and the helper is disposed together with its device
            // locator.
            if (_isOverlayVisible)
            {
                HideOverlay();
            }

            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }

            _bluetoothHelper.DisposeIncludingDeviceLocator(true);
        }

        public IEnumerable<IResult> SelectOtherDevice()
        {
            // Returns the helper's coroutine sequence unchanged, so Caliburn runs its results.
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

        public void SearchCompleted()
        {
            // Raises change notifications for every command guard and the connected module, so
            // bound buttons and views re-read state after a search.
            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => CanResetOverhaulMessage);
            NotifyOfPropertyChange(() => CanNavigateHome);
            NotifyOfPropertyChange(() => ConnectedModule);

            UpdateCanWrite();
        }

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            // Only a completed culture change refreshes the bindings; other change types are only
            // logged.
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                // update bindings if language changes
                NotifyOfPropertyChange(() => ConfigViewModel);
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // The manager is created on activation whenever the field is empty; deactivation clears it.
            if (_configManager == null)
            {
                // Resolved through the static ServiceLocator.Instance, not the injected
                // _serviceLocator.
                _configManager =
                    new M1BluetoothModuleManager(ServiceLocator.Instance.Resolve<IM1ServiceBusFactory>());
            }

            // Searching starts on every activation, including a reactivation after OnDeactivate.
            StartLookingForADevice();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // Searching stops before the helper is disposed. It passes false, so the device
            // locator survives deactivation and is disposed only by Dispose.
            StopLookingForADevice();

            _bluetoothHelper.DisposeIncludingDeviceLocator(false);
            _configManager.SafeDispose();
            _configManager = null;
        }

        private void ShowErrorMessage(string message)
        {
            // The dialog appears only while a Bluetooth module exists; unlike the two-argument
            // overload, this one does not start a new device search.
            if (_bluetoothHelper.BluetoothModule != null)
            {
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(message).Execute();
            }
        }

        /// <summary>
        /// Shows the dialog when a module exists. It then always starts a new device search, so a
        /// connection error is followed by a fresh scan.
        /// </summary>
        private void ShowErrorMessage(string header, string message)
        {
            if (_bluetoothHelper.BluetoothModule != null)
            {
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(header, message).Execute();
            }

            _bluetoothHelper.FindBluetoothDevices();
        }

        private void ShowOverlay()
        {
            if (!_isOverlayVisible)
            {
                _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
                _isOverlayVisible = true;
            }
        }

        private void HideOverlay()
        {
            if (_isOverlayVisible)
            {
                // The flag is cleared even when _messenger is already null after Dispose, so a
                // later ShowOverlay can publish again.
                _isOverlayVisible = false;

                if (_messenger != null)
                {
                    _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                }
            }
        }

        private void UpdateCanWrite()
        {
        }

        /// <summary>
        /// Explicit interface implementation through which the helper raises property-change
        /// notifications on this screen.
        /// </summary>
        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }
        
        #endregion

        #region Commands

        #region G1 Device Select Radio Button Command

        public void FindBluetoothDevices()
        {
            _bluetoothHelper.FindBluetoothDevices();
        }

        #region G1 Device Select Radio Button Command

        public void Select(BlockableDeviceModel param)
        {
            // Null or blocked devices are ignored, leaving the current selection as it is.
            if (param == null || param.IsBlocked)
            {
                return;
            }

            // Every element is cleared first. When param belongs to Devices, the toggle below
            // turns false into true, so exactly one device stays selected.
            Devices.ForEach(item => item.IsSelected = false);
            param.IsSelected = !param.IsSelected;

            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => CanResetOverhaulMessage);
            NotifyOfPropertyChange(() => CanNavigateHome);
            NotifyOfPropertyChange(() => ConnectedModule);

            UpdateCanWrite();
        }

        #endregion

        /// <summary>
        ///     Goes back one level.
        /// </summary>
        public void NavigateBack()
        {
            // Back returns false when the inner view model has no level left. Only then is
            // GoBackMessage published to leave this screen.
            if (!ConfigViewModel.Back())
            {
                if (_messenger != null)
                {
                    _messenger.Publish(new GoBackMessage());
                }
            }
        }

        public void Read()
        {
            // SelectedDevice is dereferenced without a null check; the CanRead guard keeps the
            // command disabled when nothing is selected. AddressAsLong is cast to ulong for the
            // request.
            var device = new M1BluetoothDevice
                {
                    address = SelectedDevice.Address,
                    addressAsLong = (ulong)SelectedDevice.AddressAsLong,
                    name = SelectedDevice.Name
                };
           
            ReadConfigAsync(device);
        }

        public void Write()
        {
            if (ConfigViewModel.CanWrite)
            {
                var device = new M1BluetoothDevice
                {
                    address = SelectedDevice.Address,
                    addressAsLong = (ulong)SelectedDevice.AddressAsLong,
                    name = SelectedDevice.Name
                };
                
                // When SetTimeFromPc is false, the SystemTime entered in the config is written;
                // otherwise the PC's current time is used. Both become seconds since the Unix
                // epoch.
                var time = (!ConfigViewModel.Config.SetTimeFromPc)
                    ? new ELRONEX.UtcTimeUnix { time = GetUtcTime(ConfigViewModel.Config.SystemTime) }
                    : new ELRONEX.UtcTimeUnix {time = GetUtcTime(DateTime.Now) };

                // The raw pressure alarm goes as its own argument and ends up in the request's
                // systemPressureAlarm field, separate from the serialized config.
                WriteConfigAsync(ConfigViewModel.Config.ToProto(), time, device, ConfigViewModel.Config.RawSystemPressureAlarm);
            }          
        }

        public void ResetOverhaulMessage()
        {
            // The reset request is built and sent only after the user confirms the warning dialog;
            // cancelling does nothing.
            _serviceLocator.Resolve<ICoRoutineFactory>()
                .ConfirmationDialog(Resources.M1ResetOverhaulMessageConfirmHeader,
                    Resources.M1ResetOverhaulMessageConfirmContent, ConfirmationDialogIcon.Warning)
                .Execute(args =>
                    {
                        if (!args.WasCancelled)
                        {
                            var device = new M1BluetoothDevice
                            {
                                address = SelectedDevice.Address,
                                addressAsLong = (ulong)SelectedDevice.AddressAsLong,
                                name = SelectedDevice.Name
                            };
                           
                            ResetOverhaulMessageAsync(device);
                        }
                    });
        }

        private UInt32 GetUtcTime(DateTime time)
        {
            // Local times are converted to UTC before the epoch is subtracted. Example: 1970-01-01
            // 00:01:40 UTC gives a 100-second span, and the cast returns 100.
            var elapsedTime = time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (UInt32)elapsedTime.TotalSeconds;
        }

        public void Add()
        {
            // Add, Reset, Save and Edit each forward to the inner view model only when its
            // matching guard allows it.
            if (ConfigViewModel.CanAdd)
            {
                ConfigViewModel.Add();
            }
        }

        public void Reset()
        {
            if (ConfigViewModel.CanReset)
            {
                ConfigViewModel.Reset();
            }
        }

        public void Save()
        {
            if (ConfigViewModel.CanSave)
            {
                ConfigViewModel.Save();
            }
        }

        public void Edit()
        {
            if (ConfigViewModel.CanEdit)
            {
                ConfigViewModel.Edit();
            }
        }

        private void ReadConfigAsync(M1BluetoothDevice device)
        {
            lock (_lockObj)
            {
                UpdateCanWrite();
                // Returns silently when there is no module, no device, or a request already in
                // flight. It checks and sets the busy flag under the lock, so two clicks cannot
                // both send.
                if (_bluetoothHelper.BluetoothModule == null || device == null || _bluetoothWorking)
                {
                    return;
                }
                ShowOverlay();

                _bluetoothWorking = true;
                _bluetoothHelper.BluetoothModule.Send<M1BluetoothConfigResponse>(
                    new M1BluetoothConfigRequest {device = device},
                    (result, exception) =>
                    {
                        // The busy flag is cleared before any dialog is shown, so a new request
                        // can start while the user is still reading the result.
                        lock (_lockObj)
                        {
                            _bluetoothWorking = false;
                        }

                        HideOverlay();

                        if (exception != null)
                        {
                            ShowErrorMessage(Resources.MessageUnknownResponseHeader,
                                exception.Message);
                            return;
                        }

                        // A null result is treated the same as a timeout.
                        if (result == null || result.status.AsOperationStatus() == OperationStatus.TimedOut)
                        {
                            ShowErrorMessage(Resources.MessageTimeout);
                            return;
                        }

                        if (result.status.AsOperationStatus() == OperationStatus.Passed)
                        {
                            var systemPressureAlarm = result.systemPressureAlarm;
                            Logger.Info(string.Format("systemPressureAlarm={0}", systemPressureAlarm));
                            // The config bytes from the device are parsed and paired with the
                            // returned pressure alarm. If the inner view model cannot display the
                            // model, the unknown-tag message is shown instead.
                            var configModel =
                                new M1ConfigModel(ELRONEX.Scba.M1.SystemConfiguration.ParseSystemConfiguration(result.serializedConfigProto), systemPressureAlarm);

                            if (ConfigViewModel.CanDisplayConfig(configModel))
                            {
                                ConfigViewModel.DisplayConfig(configModel);
                                UpdateCanWrite();
                            }
                            else
                            {
                                ShowErrorMessage(Resources.G1UnknownTagMessage);
                            }
                        }
                        else if (result.status.AsOperationStatus() == OperationStatus.CouldNotConnect)
                        {
                            // Uses the two-argument overload, so a failed connection also starts a
                            // new device search.
                            ShowErrorMessage(Resources.ConnectToDeviceFailedHeader,
                                Resources.M1BluetoothFailedToConnectBody);
                        }
                        else
                        {
                            // For any other status, the status name becomes the dialog header and
                            // the device's error message the body.
                            ShowErrorMessage(result.status.ToString(), result.errorMessage);
                        }
                    });
            }
        }

        /// <summary>
        /// Writes the specified configuration to an M1 device via its bluetooth module.
        /// </summary>
        /// <param name="configToWrite"> Configuration to write.</param>
        /// <param name="device">Device identifer.</param>
        private void WriteConfigAsync(ELRONEX.Scba.M1.SystemConfiguration configToWrite, ELRONEX.UtcTimeUnix utcTimeUnix, M1BluetoothDevice device, double systemPressureAlarm)
        {
            lock (_lockObj)
            {
                // Same busy and availability check as a read. The flag is set here under the lock,
                // and HandleBluetoothConfigWrite sends without taking the lock itself.
                if (_bluetoothHelper.BluetoothModule == null || device == null || _bluetoothWorking)
                {
                    return;
                }
                ShowOverlay();

                _bluetoothWorking = true;
                // Time bytes are produced only when the time value is set; otherwise null is
                // passed and the request carries no time.
                var dateTimeMessage = utcTimeUnix.HasTime ? utcTimeUnix.GetBytes() : (byte[])null;
                HandleBluetoothConfigWrite(device,configToWrite.GetBytes(), dateTimeMessage, systemPressureAlarm);
            }
        }

        private void ResetOverhaulMessageAsync(M1BluetoothDevice device)
        {
            lock (_lockObj)
            {
                UpdateCanWrite();

                // Same busy and availability check as a read, with the same silent return.
                if (_bluetoothHelper.BluetoothModule == null || device == null || _bluetoothWorking)
                {
                    return;
                }

                ShowOverlay();

                _bluetoothWorking = true;
                _bluetoothHelper.BluetoothModule.Send<M1BluetoothResetServiceTimeResponse>(
                    new M1BluetoothResetServiceTimeRequest { device = device },
                    (result, exception) =>
                    {
                        lock (_lockObj)
                        {
                            _bluetoothWorking = false;
                        }

                        HideOverlay();

                        if (exception != null)
                        {
                            ShowErrorMessage(Resources.MessageUnknownResponseHeader,
                                exception.Message);
                            return;
                        }

                        if (result == null || result.status.AsOperationStatus() == OperationStatus.TimedOut)
                        {
                            ShowErrorMessage(Resources.MessageTimeout);
                            return;
                        }

                        // Only a Passed status produces the success dialog; errors follow the same
                        // mapping as for reads.
                        if (result.status.AsOperationStatus() == OperationStatus.Passed)
                        {
                            _serviceLocator.Resolve<ICoRoutineFactory>()
                                .InfoDialog(Resources.M1ResetOverhaulMessageSuccessfullyMessage).Execute();
                        }
                        else if (result.status.AsOperationStatus() == OperationStatus.CouldNotConnect)
                        {
                            ShowErrorMessage(Resources.ConnectToDeviceFailedHeader,
                                Resources.M1BluetoothFailedToConnectBody);
                        }
                        else
                        {
                            ShowErrorMessage(result.status.ToString(), result.errorMessage);
                        }
                    });
            }
        }

        private DateTime GetDateTime(ELRONEX.UtcTimeUnix time)
        {
            // Inverse of GetUtcTime: a value of 100 gives 1970-01-01 00:01:40 UTC.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(time.time);
        }

        private void HandleBluetoothConfigWrite(M1BluetoothDevice device, byte[] serialziedConfigMessage, byte[] serializedDateTimeMessage,double systemPressureAlarm)
        {
            // Expects the caller to have set _bluetoothWorking, and relies on its callback to
            // clear it.
            var request = new M1BluetoothWriteConfigRequest
                              {
                                  device = device,
                                  serializedConfigProto = serialziedConfigMessage,
                                  hoursUnderPressure = -1, // this value will be ignored, but is required for the request
                                  systemPressureAlarm = systemPressureAlarm
                              };
            // The time field is filled only when serialized time bytes were supplied.
            if (serializedDateTimeMessage != null)
            {                
                request.serializedTimeProto = serializedDateTimeMessage;
            }

            _bluetoothHelper.BluetoothModule.Send<M1BluetoothWriteConfigResponse>(request,
                    (result, exception) =>
                    {
                        lock (_lockObj)
                        {
                            _bluetoothWorking = false;
                        }

                        HideOverlay();

                        // Status handling matches the read and reset callbacks; success shows the
                        // configuration-written dialog.
                        if (exception != null)
                        {
                            ShowErrorMessage(Resources.MessageUnknownResponseHeader,
                                exception.Message);
                            return;
                        }

                        if (result == null || result.status.AsOperationStatus() == OperationStatus.TimedOut)
                        {
                            ShowErrorMessage(Resources.MessageTimeout);
                            return;
                        }

                        if (result.status.AsOperationStatus() == OperationStatus.Passed)
                        {
                            _serviceLocator.Resolve<ICoRoutineFactory>()
                                .InfoDialog(Resources.G1ConfigurationWrittenSuccessfullyMessage)
                                .Execute();
                        }
                        else if (result.status.AsOperationStatus() == OperationStatus.CouldNotConnect)
                        {
                            ShowErrorMessage(Resources.ConnectToDeviceFailedHeader,
                                Resources.M1BluetoothFailedToConnectBody);
                        }
                        else
                        {
                            ShowErrorMessage(result.status.ToString(), result.errorMessage);
                        }
                    });
        }
        #endregion

        #endregion
    }
}
