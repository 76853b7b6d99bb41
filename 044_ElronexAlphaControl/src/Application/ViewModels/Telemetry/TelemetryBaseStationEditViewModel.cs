/*
 * Edits the display names of one base station and of the computer it runs on, and turns them into
 * rename commands on the telemetry service bus. SetData loads the base station and compares the
 * current names with the originals, leaving an edit field empty when no custom name is set.
 * SaveData later sends the two renames. Validation comes from the helper created in the
 * constructor and surfaces through IDataErrorInfo, which also gates the accept actions. Navigation
 * goes through the Navigator set by the owning conductor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using Elronex.AlphaControl.Application.Navigation;
using Elronex.AlphaControl.Domain.Navigation;
using Resources = Elronex.AlphaControl.Properties.Resources;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryBaseStationEditViewModel : ViewModelBase, IBaseStationEditViewModel, INavigationChild, IDataErrorInfo, IDatabaseData
    {
        private IServiceLocator _serviceLocator;
        private ITelemetryService _telemetryService;
        private AlphaService.Telemetry.Devices.IBaseStation _currentBaseStation;

        private IValidationHelper _validation;

        [ImportingConstructor]
        public TelemetryBaseStationEditViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;

            InitializeValidation();
        }

        #region IDataErrorInfo

        /// <summary>
        /// Each per-property validation also raises a change for CanNavigateAccept, so the accept
        /// command is re-evaluated whenever a bound field is checked.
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
        #endregion IDataErrorInfo

        public bool CanNavigateTo
        {
            get { return true; }
        }

        public INavigationConductor Navigator { get; set; }

        public string BaseStationName { get; set; }

        public string OriginalBaseStationName { get; set; }

        public string ComputerName { get; set; }

        public string OriginalComputerName { get; set; }

        public string Serial { get; set; }

        public Version Firmware { get; set; }

        #region Dispose Pattern

        public override void Dispose(bool disposing, bool disposed)
        {
            TypeExtensions.SafeDispose(ref _validation);
            base.Dispose(disposing, disposed);
        }

        #endregion Dispose Pattern

        #region IBaseStationEditViewModel Members

        public void SaveData()
        {
            // A fresh GUID suffix gives every save its own endpoint name. The bus is disposed as
            // soon as both messages are sent.
            string clientId = ServiceBusEndPointNameHelper.Concat(new string[] { ServiceBusEndPointNames.Telemetry, Guid.NewGuid().ToString() });

            using (IServiceBus sb = _telemetryService.CreateServiceBus(clientId))
            {
                // A blank or whitespace computer name is sent as null rather than as the typed
                // text.
                var renameComputer = new PeerRenameMachine()
                                         {
                                             machine_name = OriginalComputerName,
                                             new_name = string.IsNullOrWhiteSpace(ComputerName) ? null : ComputerName
                                         };
                sb.Send(renameComputer);

                // Virtual base stations are addressed by their machine name. All others are
                // addressed by OriginalBaseStationName, which SetData sets to the USB serial
                // number or to the default manual name.
                var virtualBaseStation = _currentBaseStation as AlphaService.Telemetry.Devices.BaseStations.IVirtualBaseStation;
                var renameBaseStation  = new CommandBaseStationRename()
                                             {
                                                 Id = _currentBaseStation.Id,
                                                 device_id = virtualBaseStation == null ? OriginalBaseStationName : virtualBaseStation.MachineName,
                                                 name = string.IsNullOrWhiteSpace(BaseStationName) ? null : BaseStationName
                                             };
                sb.Send(renameBaseStation);
            }
        }

        public void SetData(AlphaService.Telemetry.Devices.IBaseStation baseStation, string originalComputerName, string currentComputerName, string currentBaseStationName)
        {
            _currentBaseStation = baseStation;

            var alphaBase = baseStation as AlphaService.Telemetry.Devices.BaseStations.IAlphaBase;
            OriginalBaseStationName = alphaBase == null
                ? Resources.DefaultManualBaseStationName
                : alphaBase.UsbSerialNumber;
            // A name equal to the original is shown as empty. For example, with UsbSerialNumber
            // "A1" and current name "A1" the field is null; with current name "Lab" it holds
            // "Lab".
            BaseStationName = (OriginalBaseStationName == currentBaseStationName) ? null : currentBaseStationName;

            OriginalComputerName = originalComputerName;
            ComputerName = (originalComputerName == currentComputerName) ? null : currentComputerName;

            Serial = alphaBase?.SerialNumber;
            // Only the major and minor parts of the firmware version are kept. Stations that are
            // not alpha bases get no serial and no firmware.
            Firmware = alphaBase == null ? null : new Version(alphaBase.FirmwareVersion.Major, alphaBase.FirmwareVersion.Minor);

            // An empty property name signals that all properties changed, which refreshes the
            // whole form.
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Nothing is written back here; the names leave this view model only through SaveData.
        /// </summary>
        public AlphaService.Telemetry.Devices.IBaseStation GetData(AlphaService.Telemetry.Devices.IBaseStation baseStation)
        {
            return baseStation;
        }

        #endregion IBaseStationEditViewModel Members

        #region NavigateKeyAccept

        public void NavigateKeyAccept()
        {
            if (CanNavigateAccept)
            {
                NavigateAccept();
            }
        }

        /// <summary>
        /// Runs full validation through Error on every read, and any error text disables accepting.
        /// </summary>
        public bool CanNavigateAccept => string.IsNullOrEmpty(Error);

        #endregion

        #region NavigateBack

        public void NavigateBack()
        {
            Navigator.Back(this);
        }

        #endregion

        #region NavigateAccept

        public void NavigateAccept()
        {
            if (CanNavigateAccept)
            {
                Navigator.Accept(this);
            }
        }

        #endregion

        #region IShellChild Members

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            // Moves focus to the base station name field once the view exists. The view must be a
            // DependencyObject, or the cast throws.
            Coroutine.BeginExecute(SetFocusRoutine.ByProperty(() => BaseStationName).GetEnumerator(), new ActionExecutionContext() { View = (DependencyObject)view }, null);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            object view = GetView();
            if (view != null)
            {
                // OnViewLoaded covers the first display; this covers reactivation when the view is
                // already loaded.
                Coroutine.BeginExecute(SetFocusRoutine.ByProperty(() => BaseStationName).GetEnumerator(), new ActionExecutionContext() { View = (DependencyObject)view }, null);
            }

            NotifyOfPropertyChange(string.Empty);
        }

        #endregion

        #region Validation

        private void InitializeValidation()
        {
            _validation = this.WithValidations();
        }

        #endregion Validation
    }
}
