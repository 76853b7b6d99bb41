/*
 * Lists base stations reported by a device locator and opens an editor for one of them. Locator
 * callbacks add found devices to Devices as view models, and remove lost ones or update changed
 * ones in place by UsbSerial. Each change is mirrored into FilteredDevices, whose
 * monitored-in-telemetry flags come from stored TelemetrySettings. Accepting a
 * BaseStationEditConductor sends rename messages over a service bus and rewrites the monitored
 * list, then closes the editor and rebuilds the list.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Infrastructure.AlphaService.BaseStation;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Application.ViewModels.BaseStations
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(BaseStationsSelectViewModel))]
    public class BaseStationsSelectViewModel : ViewModelBase,
        IEditShell
    {
        #region Members

        private readonly IServiceLocator _serviceLocator;
        private IBaseStationDeviceLocator _deviceLocator;

        #endregion

        #region Constructor

        [ImportingConstructor]
        public BaseStationsSelectViewModel(IServiceLocator serviceLocator, IBaseStationDeviceLocator deviceLocator)
        {
            _serviceLocator = serviceLocator;
            _deviceLocator = deviceLocator;

            Devices = new BindableCollection<IBaseStationDeviceViewModel>();
            FilteredDevices = new BindableCollection<IBaseStationDeviceViewModel>();

            _deviceLocator.DevicesFound = devices =>
            {
                // Each raw device is wrapped in a BaseStationDeviceModel and a new view model;
                // there is no check for a UsbSerial already in Devices.
                Devices.AddRange(devices.Select(device => new BaseStationDeviceViewModel(new BaseStationDeviceModel(device))));
                UpdateFilteredDevices();
            };

            _deviceLocator.DevicesLost = devices =>
            {
                // Lost devices are matched by UsbSerial, not by instance; ToList materialises the
                // matches before RemoveRange so Devices is not changed while its own query is
                // still being enumerated.
                Devices.RemoveRange(
                    Devices.Where(device => devices.Any(removedDevice => removedDevice.UsbSerial == device.Device.UsbSerial)).ToList());
                UpdateFilteredDevices();
            };

            _deviceLocator.DevicesChange = devices =>
            {
                devices.ToList().ForEach(device =>
                {
                    // A changed device whose UsbSerial has no entry in Devices is ignored.
                    var original = Devices.FirstOrDefault(item => item.Device.UsbSerial == device.UsbSerial);
                    if (original != null)
                    {
                        // The existing view model is updated in place through Copy instead of
                        // being replaced, so the same instance stays in FilteredDevices and in any
                        // open editor.
                        original.Device.Copy(device);
                    }
                });
                UpdateFilteredDevices();
            };
        }

        #endregion

        #region Properties

        public IObservableCollection<IBaseStationDeviceViewModel> Devices { get; private set; }
        /// <summary>
        /// The bound list, kept by UpdateFilteredDevices to the same members and relative order as
        /// Devices, with telemetry flags refreshed on each pass.
        /// </summary>
        public IObservableCollection<IBaseStationDeviceViewModel> FilteredDevices { get; private set; }

        public bool HasDevices { get; private set; }

        public BaseStationDeviceViewModel SelectedDevice { get; set; }

        /// <summary>
        /// The active editor or null; replaced only through ActivateEditViewModel, which disposes
        /// the previous one.
        /// </summary>
        public object EditViewModel { get; private set; }

        #endregion

        #region Disposable

        /// <summary>
        /// The locator is disposed and cleared before the base disposal, and the null check makes
        /// repeated calls dispose it only once.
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

        #endregion

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Discovery begins only once the view has loaded, with the callbacks from the
            // constructor already wired.
            _deviceLocator.Start();
        }

        /// <summary>
        /// Navigation back is requested by publishing GoBackMessage on the event aggregator; this
        /// view model does not close itself.
        /// </summary>
        public void Back()
        {
            _serviceLocator.Resolve<IEventAggregator>().Publish(new GoBackMessage());
        }

        /// <summary>
        /// Every editor switch goes through here: the old editor is disposed if it is IDisposable,
        /// the new one is stored and, if it is an IEditChild, given this shell as its EditShell.
        /// </summary>
        private void ActivateEditViewModel(object viewModel)
        {
            // Returns early only when no editor is active and null is requested, since there is
            // then nothing to dispose or notify.
            if (EditViewModel == viewModel && EditViewModel == null)
            {
                return;
            }

            if (EditViewModel is IDisposable)
            {
                ((IDisposable)EditViewModel).Dispose();
            }

            EditViewModel = viewModel;

            var child = EditViewModel as IEditChild;
            if (child != null)
            {
                child.EditShell = this;
            }

            NotifyOfPropertyChange(() => EditViewModel);
        }

        public void Cancel()
        {
            ActivateEditViewModel(null);
        }

        /// <summary>
        /// ApplyData saves through every child editor; the finally block closes the editor and
        /// rebuilds FilteredDevices even if saving throws, and the exception still propagates.
        /// </summary>
        public void Accept()
        {
            try
            {
                var conductor = EditViewModel as BaseStationEditConductor;
                if (conductor != null)
                {
                    conductor.ApplyData();
                }
            }
            finally
            {
                ActivateEditViewModel(null);
                // Rebuilding here rereads TelemetrySettings, so a monitoring change just written
                // by the editor reaches each device's IsMonitoredInTelemetry, which
                // HasIsMonitoredInTelemetryChanged compares against next time.
                UpdateFilteredDevices();
            }
        }

        public void Select(BaseStationDeviceViewModel param)
        {
            ActivateEditViewModel(new BaseStationEditConductor(_serviceLocator, param));
        }

        public void RefreshDevices()
        {
            _deviceLocator.Refresh();
        }

        #region Filtered Devices

        /// <summary>
        /// Brings FilteredDevices in line with Devices in three passes: drop entries whose
        /// UsbSerial is gone, insert missing instances at their index in Devices, then set
        /// telemetry flags. Example: Devices [A, B, C] and FilteredDevices [A, C, X] with X lost
        /// gives [A, C]; at i = 1 B is missing and 1 &lt; 2, so it goes to index 1, giving [A, B,
        /// C].
        /// </summary>
        private void UpdateFilteredDevices()
        {
            // Remove devices that are no longer found
            foreach (var filteredDevice in FilteredDevices.Where(filteredDevice => Devices.All(device => device.Device.UsbSerial != filteredDevice.Device.UsbSerial)).ToList())
            {
                FilteredDevices.Remove(filteredDevice);
            }

            // Update Monitored alphabases
            var currentSettings = IoC.Get<ISettings>().Read(new TelemetrySettings());

            // Add new devices, prepend if possible to preserve order
            for (var i = 0; i < Devices.Count; i++)
            {
                if (!FilteredDevices.Contains(Devices[i]))
                {
                    // When i is past the end, as for the first device on an empty list, the device
                    // is appended instead.
                    if (i < FilteredDevices.Count)
                    {
                        FilteredDevices.Insert(i, Devices[i]);
                    }
                    else
                    {
                        FilteredDevices.Add(Devices[i]);
                    }
                }
            }

            // Update monitored in telemetry, since it's not databound
            foreach (var device in FilteredDevices)
            {
                // Runs for every entry on every pass, overwriting any flag set elsewhere with the
                // stored list; the match is on UsbSerial.
                device.IsMonitoredInTelemetry = currentSettings.MonitoredAlphabases.Contains(device.Device.UsbSerial);
            }

            HasDevices = FilteredDevices.Any();
            NotifyOfPropertyChange(() => HasDevices);
        }

        #endregion
    }

    /// <summary>
    /// Edits one base station's name, its computer name and whether it is monitored in telemetry.
    /// SetData snapshots the device view model, the change properties compare edited values with
    /// it, CanNavigateAccept needs error-free validation and at least one change, and SaveData
    /// sends only the renames that changed and rewrites settings only if the flag changed.
    /// </summary>
    public class BaseStationEditViewModel : ViewModelBase,
        IBaseStationEditViewModel
    {
        #region Members

        private readonly IServiceLocator _serviceLocator;

        private IBaseStationDeviceViewModel _currentBaseStation;

        private IValidationHelper _validation;

        private Version _firmware;

        private string _baseStationName;
        private string _computerName;
        private bool _isMonitoredInTelemetry;

        #endregion

        #region Constructor

        [ImportingConstructor]
        public BaseStationEditViewModel(IServiceLocator serviceLocator)
        {
            _serviceLocator = serviceLocator;

            InitializeValidation();
        }

        #endregion

        #region INavigationChild Members

        public bool CanNavigateTo
        {
            get { return true; }
        }

        public INavigationConductor Navigator { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Each editable setter also re-raises CanNavigateAccept, so the accept command is
        /// re-evaluated on every edit.
        /// </summary>
        public string BaseStationName
        {
            get { return _baseStationName; }
            set
            {
                _baseStationName = value;
                NotifyOfPropertyChange(() => BaseStationName);
                NotifyOfPropertyChange(() => CanNavigateAccept);
            }
        }

        public string OriginalBaseStationName { get; set; }

        public string ComputerName
        {
            get { return _computerName; }
            set
            {
                _computerName = value;
                NotifyOfPropertyChange(() => ComputerName);
                NotifyOfPropertyChange(() => CanNavigateAccept);
            }
        }

        public bool IsMonitoredInTelemetry
        {
            get { return _isMonitoredInTelemetry; }
            set
            {
                _isMonitoredInTelemetry = value;
                NotifyOfPropertyChange(() => IsMonitoredInTelemetry);
                NotifyOfPropertyChange(() => CanNavigateAccept);
            }
        }

        public string OriginalComputerName { get; set; }

        public string Firmware
        {
            // Formats major and minor with the minor padded to at least two digits: version 2.7
            // shows as 2.07 and 2.123 as 2.123.
            get { return string.Format("{0}.{1:D2}", _firmware.Major, _firmware.Minor); }
            set { _firmware = new Version(value); }
        }

        public string Serial { get; set; }

        #endregion

        #region IDisposable Members

        public override void Dispose(bool disposing, bool disposed)
        {
            TypeExtensions.SafeDispose(ref _validation);
            base.Dispose(disposing, disposed);
        }

        #endregion

        /// <summary>
        /// A service bus is opened only when a rename is pending, with a new GUID correlation id
        /// and the personal network service's queue name; the computer rename is sent before the
        /// base station rename, and the bus is disposed before telemetry settings are written.
        /// </summary>
        public void SaveData()
        {
            if (HasComputerNameChanged || HasBaseStationNameChanged)
            {
                var serviceBusCorrelationId = Guid.NewGuid().ToString();
                var serviceQueueName = _serviceLocator.Resolve<A2.Core.AlphaPersonalNetwork.IAlphaPersonalNetworkService>().ServiceBusMessageQueueName;

                using (var serviceBus = _serviceLocator.Resolve<AlphaService.Contracts.IServiceBusFactory>().Create(serviceBusCorrelationId, serviceQueueName))
                {
                    if (HasComputerNameChanged)
                    {
                        SendPeerRenameMachineMessage(serviceBus);
                    }

                    if (HasBaseStationNameChanged)
                    {
                        SendCommandBaseStationRename(serviceBus);
                    }
                }
            }

            if (HasIsMonitoredInTelemetryChanged)
            {
                UpdateMonitoredBaseStations();
            }
        }

        /// <summary>
        /// The device view model is stored first because AdjustedSerial and the setters'
        /// CanNavigateAccept notifications read it.
        /// </summary>
        public void SetData(IBaseStationDeviceViewModel baseStation)
        {
            _currentBaseStation = baseStation;

            OriginalBaseStationName = AdjustedSerial;
            BaseStationName = _currentBaseStation.Device.Name;

            OriginalComputerName = _currentBaseStation.OriginalComputerName;
            ComputerName = _currentBaseStation.ComputerName;

            IsMonitoredInTelemetry = _currentBaseStation.IsMonitoredInTelemetry;

            Serial = _currentBaseStation.Device.Serial;
            _firmware = _currentBaseStation.Device.FirmwareVersion;

            this.NotifyOfPropertyChange(string.Empty);
        }

        public IBaseStationDeviceViewModel GetData(IBaseStationDeviceViewModel baseStation)
        {
            return baseStation;
        }

        #region IDataErrorInfo Members
        /// <summary>
        /// Each per-field validation query from the view re-raises CanNavigateAccept, then
        /// validates only that field and returns its errors as one string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                NotifyOfPropertyChange(() => CanNavigateAccept);

                _validation.Validate(columnName);
                return _validation.GetErrorsAsString(columnName);
            }
        }

        public string Error
        {
            get
            {
                _validation.Validate();
                return _validation.GetErrorsAsString();
            }
        }
        #endregion

        #region INavigationChild Members

        public void NavigateKeyAccept()
        {
            if (CanNavigateAccept)
            {
                NavigateAccept();
            }
        }

        public bool CanNavigateAccept
        {
            get { return (String.IsNullOrEmpty(Error) && (HasChanges)); }
        }

        #region Private

        private bool HasChanges
        {
            get
            {
                return HasComputerNameChanged ||
                       HasBaseStationNameChanged ||
                       HasIsMonitoredInTelemetryChanged;
            }
        }

        /// <summary>
        /// Treats the device as renamed when its ComputerName differs from OriginalComputerName.
        /// With original PC1 and not renamed: blank or PC1 gives false, Lab gives true. With
        /// original PC1 and currently Lab: blank or PC1 gives true, as a revert, Lab gives false
        /// and Other gives true.
        /// </summary>
        private bool HasComputerNameChanged
        {
            get
            {
                if (_currentBaseStation.ComputerName.Equals(_currentBaseStation.OriginalComputerName))
                {
                    if (string.IsNullOrWhiteSpace(ComputerName))
                    {
                        return false;
                    }

                    return !ComputerName.Equals(_currentBaseStation.OriginalComputerName);
                }

                if (string.IsNullOrWhiteSpace(ComputerName)
                    || ComputerName.Equals(_currentBaseStation.OriginalComputerName))
                {
                    return true;
                }

                return !ComputerName.Equals(_currentBaseStation.ComputerName)
                    && !ComputerName.Equals(_currentBaseStation.OriginalComputerName);
            }
        }

        /// <summary>
        /// Same rule as HasComputerNameChanged with the device Name against AdjustedSerial. With
        /// serial 000123 and Name 123 the station counts as unnamed, so only a non-blank name other
        /// than 123 is a change; with Name Lab, blank or 123 gives true and Lab gives false.
        /// </summary>
        private bool HasBaseStationNameChanged
        {
            get
            {
                var originalSerial = AdjustedSerial;

                if (_currentBaseStation.Device.Name.Equals(originalSerial))
                {
                    if (string.IsNullOrWhiteSpace(BaseStationName))
                    {
                        return false;
                    }

                    return !BaseStationName.Equals(originalSerial);
                }

                if (string.IsNullOrWhiteSpace(BaseStationName)
                    || BaseStationName.Equals(originalSerial))
                {
                    return true;
                }

                return !BaseStationName.Equals(_currentBaseStation.Device.Name)
                    && !BaseStationName.Equals(originalSerial);
            }
        }

        /// <summary>
        /// Strips leading zeros from the serial when the rest equals the device Name: serial 000123
        /// with Name 123 gives 123. Serial A0123 with the same Name stays A0123 because its prefix
        /// A0 is not all zeros, and a Name not found or found at index 0 leaves it unchanged.
        /// </summary>
        private string AdjustedSerial
        {
            get
            {
                var originalSerial = _currentBaseStation.Device.Serial;

                if (!originalSerial.Equals(_currentBaseStation.Device.Name) &&
                     originalSerial.Length > _currentBaseStation.Device.Name.Length)
                {
                    var index = originalSerial.IndexOf(_currentBaseStation.Device.Name);
                    if (index > 0)
                    {
                        if(originalSerial.Substring(0, index).All(x => x.Equals('0')))
                        {
                            originalSerial = originalSerial.Substring(index);
                        }  
                    }
                }

                return originalSerial;
            }
        }

        /// <summary>
        /// Compared with the device view model's flag, which UpdateFilteredDevices resets from
        /// TelemetrySettings after each accept.
        /// </summary>
        private bool HasIsMonitoredInTelemetryChanged
        {
            get { return (IsMonitoredInTelemetry != _currentBaseStation.IsMonitoredInTelemetry); }
        }

        public void NavigateBack()
        {
            Navigator.Back(this);
        }

        public void NavigateAccept()
        {
            if (CanNavigateAccept)
            {
                Navigator.Accept(this);
            }
        }

        #endregion

        #endregion

        #region Coroutines and Events

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            Coroutine.BeginExecute(
                SetFocusRoutine.ByProperty(() => BaseStationName).GetEnumerator(),
                new ActionExecutionContext { View = (DependencyObject)view });
        }

        /// <summary>
        /// On a later activation the view already exists, so focus is set again here; when GetView
        /// returns null, OnViewLoaded sets it instead. Every binding is then refreshed.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            var view = GetView();
            if (view != null)
            {
                Coroutine.BeginExecute(
                    SetFocusRoutine.ByProperty(() => BaseStationName).GetEnumerator(),
                    new ActionExecutionContext { View = (DependencyObject)view });
            }

            this.NotifyOfPropertyChange(string.Empty);
        }

        #endregion

        #region Private

        private void InitializeValidation()
        {
            _validation = this.WithValidations();
        }

        /// <summary>
        /// Reads TelemetrySettings into a new object, removes or adds this station's UsbSerial to
        /// match IsMonitoredInTelemetry, and writes the settings back on every call, even when the
        /// list already matched. The reassignments of IsMonitoredInTelemetry keep its value and
        /// only re-raise notifications.
        /// </summary>
        private void UpdateMonitoredBaseStations()
        {
            // Update the monitored baseStations only if the value changed
            var settingsService = _serviceLocator.Resolve<ISettings>();
            var settings = new TelemetrySettings();
            settingsService.Read(settings);

            if (!IsMonitoredInTelemetry &&
                settings.MonitoredAlphabases.Contains(_currentBaseStation.Device.UsbSerial))
            {
                settings.MonitoredAlphabases.Remove(_currentBaseStation.Device.UsbSerial);
                IsMonitoredInTelemetry = false;
            }
            else if (IsMonitoredInTelemetry &&
                     !settings.MonitoredAlphabases.Contains(_currentBaseStation.Device.UsbSerial))
            {
                settings.MonitoredAlphabases.Add(_currentBaseStation.Device.UsbSerial);
                IsMonitoredInTelemetry = true;
            }

            _serviceLocator.Resolve<ISettings>().Write(settings);
        }

        /// <summary>
        /// Id and device_id come from the device; a blank name or one equal to AdjustedSerial is
        /// sent as null.
        /// </summary>
        private void SendCommandBaseStationRename(ServiceBus.IServiceBus serviceBus)
        {
            var message = new AlphaService.Telemetry.Messages.CommandBaseStationRename
            {
                Id = _currentBaseStation.Device.Id,
                device_id = _currentBaseStation.Device.UsbSerial,
                name = string.IsNullOrWhiteSpace(BaseStationName) || BaseStationName.Equals(AdjustedSerial)
                    ? null : BaseStationName
            };

            serviceBus.Send(message);
        }

        /// <summary>
        /// machine_name is always the station's original computer name, not its current one;
        /// new_name is null for a blank name or one equal to the original.
        /// </summary>
        private void SendPeerRenameMachineMessage(ServiceBus.IServiceBus serviceBus)
        {
            var message = new AlphaService.Networking.PeerRenameMachine
            {
                machine_name = _currentBaseStation.OriginalComputerName,
                new_name = string.IsNullOrWhiteSpace(ComputerName) || ComputerName.Equals(_currentBaseStation.OriginalComputerName)
                    ? null : ComputerName
            };

            serviceBus.Send(message);
            // Records the result on the device view model: the sent name, or this view model's
            // OriginalComputerName when null was sent, so the next change check starts from the
            // new state.
            _currentBaseStation.ComputerName = message.new_name ?? OriginalComputerName;
        }

        #endregion
    }

    /// <summary>
    /// Wraps one BaseStationEditViewModel as its only item, acts as its navigator and forwards
    /// SetData, GetData and SaveData to every item implementing IBaseStationEditViewModel.
    /// </summary>
    public class BaseStationEditConductor : EditChildViewModelBase,
        IBaseStationEditViewModel
    {
        #region Constructor

        /// <summary>
        /// MEF constructor: the child gets no data here, so SetData must be called before its
        /// change checks are read.
        /// </summary>
        [ImportingConstructor]
        public BaseStationEditConductor(IServiceLocator serviceLocator) : base(serviceLocator)
        {
            Items.Add(new BaseStationEditViewModel(serviceLocator));

            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);

            ActivateItem(Items[0]);
        }

        public BaseStationEditConductor(IServiceLocator serviceLocator, BaseStationDeviceViewModel baseStation) : base(serviceLocator)
        {
            Items.Add(new BaseStationEditViewModel(serviceLocator));

            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);

            // Data is set before ActivateItem, so the child's activation refresh and
            // CanNavigateAccept read a populated station.
            SetData(baseStation);

            ActivateItem(Items[0]);
        }

        #endregion

        #region Properties

        public bool IsEditingExistingData
        {
            get { return (true); }
        }

        #endregion

        #region INavigationChild Members

        public bool CanNavigateTo
        {
            get { return true; }
        }

        public INavigationConductor Navigator { get; set; }

        #endregion

        #region ISelectViewModel Members

        public void SetData(IBaseStationDeviceViewModel baseStation)
        {
            Items.OfType<IBaseStationEditViewModel>().ForEach(item => item.SetData(baseStation));
        }

        public IBaseStationDeviceViewModel GetData(IBaseStationDeviceViewModel baseStation)
        {
            Items.OfType<IBaseStationEditViewModel>().ForEach(item => item.GetData(baseStation));

            return baseStation;
        }

        #endregion

        #region IEditViewModel Members

        public void SaveData()
        {
            Items.OfType<IBaseStationEditViewModel>().ForEach(item => item.SaveData());
        }
        #endregion

        /// <summary>
        /// Called by BaseStationsSelectViewModel.Accept; applying is just saving through every
        /// child.
        /// </summary>
        public void ApplyData()
        {
            SaveData();
        }
    }
}
