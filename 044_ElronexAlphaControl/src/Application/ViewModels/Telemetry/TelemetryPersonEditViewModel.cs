using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Basic;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Repositories;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;
using Elronex.ServiceBus;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// ICM edit or create screen showing firefighter names, colors, etc
    /// </summary>
    public class TelemetryPersonEditViewModel : ViewModelBase, IDataErrorInfo, IDatabaseData, ITelemetryPersonEditViewModel
    {
        IList<IcmAddableDevices> _additionalDevices = new List<IcmAddableDevices>();
        IServiceLocator _serviceLocator;
        ITelemetryService _telemetryService;
        IIcm _currentIcm;
        PressureScale _pressureUnits;
        CylinderModel _selectedCylinderType;
        IValidationHelper _validation;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryPersonEditViewModel"/> class when called via MEF composition
        /// </summary>
        /// <param name="serviceLocator">A service locator</param>
        /// <param name="telemetryService">Telemetry service where the Personal Attribute Device (PAD) information will be added.</param>
        [ImportingConstructor]
        public TelemetryPersonEditViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;

            // Pressure units must be loaded before the cylinder list is built, because each
            // CylinderModel copies them.
            LoadSettings();
            SetComboBoxes();

            CylinderTypes = GetCylinderTypes();
            InitializeValidation();
        }

        IObservableCollection<CylinderModel> GetCylinderTypes()
        {
            // With US compliance, only NFPA and NIOSH cylinders are offered. Every other setting
            // offers EN cylinders only.
            var allowedBottleStandards = _serviceLocator.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance == PressureThresholdCompliance.Nfpa
                ? new[] {BottleStandard.NFPA, BottleStandard.NIOSH}
                : new[] {BottleStandard.EN};

            var resultCollection = new BindableCollection<CylinderModel>();

            using (var databaseRepository = _serviceLocator.Resolve<IDatabaseRepositoryFactory>().CreateDatabaseRepository<BottleSetting>(true, true, true))
            {
                // Default cylinders are listed first, then the rest alphabetically. OnActivate
                // relies on this order when it picks CylinderTypes[0] as the preset for a new
                // entry.
                databaseRepository.Select(item => allowedBottleStandards.Contains(item.BottleStandardID))
                    .OrderByDescending(record => record.IsDefault)
                    .ThenBy(record => record.Description)
                    .ForEach(record =>
                        resultCollection.Add(new CylinderModel(BottleSettingMapper.ToCylinder(record))
                        {
                            PressureUnits = _pressureUnits
                        }));
            }

            return resultCollection;
        }

        /// <summary>
        /// Gets a value indicating whether the screen is being used for an existing ICM, or as new data
        /// </summary>
        public bool IsEditingExistingData
        {
            get { return _currentIcm != null; }
        }

        /// <summary>
        /// Gets a value indicating whether navigation to another screen is allowed
        /// </summary>
        public bool CanNavigateTo
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the conductor that is navigating this screen
        /// </summary>
        public INavigationConductor Navigator { get; set; }

        /// <summary>
        /// Gets or sets the name of the firefighter
        /// </summary>
        public string FirefighterName { get; set; }

        /// <summary>
        /// Gets or sets the names of the firefighter
        /// </summary>
        public IObservableCollection<string> FirefighterNames { get; set; }

        /// <summary>
        /// Gets or sets the team name to which this ICM belongs
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// Gets the list of teams which are active
        /// </summary>
        public ICollection<string> TeamNames { get; set; }

        /// <summary>
        /// Gets the current pressure units
        /// </summary>
        public PressureScale PressureUnits
        {
            get { return _pressureUnits; }
        }

        /// <summary>
        /// Gets or sets the cylinder type
        /// </summary>
        public CylinderModel SelectedCylinderType
        {
            get { return _selectedCylinderType; }
            set
            {
                _selectedCylinderType = value;
                NotifyOfPropertyChange(() => SelectedCylinderType);
                if (_selectedCylinderType == null) return;
                if (!CurrentPressure.HasValue) return;
                // The cylinder maximum is converted into the current display units, because
                // CurrentPressure is held in those units and not in psi.
                var pressurePsi = Pressure.FromPsi(_selectedCylinderType.MaxPressure.Psi).To(_pressureUnits);
                if (CurrentPressure <= pressurePsi) return;
                // If the just-selected cylinder has a max pressure less than the currently-set CurrentPressure, changed CurrentPressure to the max
                CurrentPressure = (int)Math.Round(Pressure.FromPsi(_selectedCylinderType.MaxPressure.Psi).To(_pressureUnits));
                NotifyOfPropertyChange(() => CurrentPressure);
            }
        }

        /// <summary>
        /// Gets or sets the list of cylinder types
        /// </summary>
        public IObservableCollection<CylinderModel> CylinderTypes { get; set; }

        /// <summary>
        /// Gets or sets the current pressure
        /// </summary>
        public int? CurrentPressure { get; set; }

        /// <summary>
        /// Gets or sets the name of the sector the ICM should belong to
        /// </summary>
        public string SectorName { get; set; }

        /// <summary>
        /// Gets the list of Sector names which are active
        /// </summary>
        public IObservableCollection<string> SectorNames { get; set;}

        /// <summary>
        /// Gets or sets the additional ICMs that are currently being tracked
        /// </summary>
        public Func<IEnumerable<IIcm>> GetAdditionalIcms { get; set; }

        /// <summary>
        /// Disposes of this instance, called by the framework
        /// </summary>
        /// <param name="disposing">If true this instance is being disposed, not actaully destructed</param>
        /// <param name="disposed">True if the instance has previously been disposed</param>
        public override void Dispose(bool disposing, bool disposed)
        {
            // SafeDispose receives the field by reference, so the validator is disposed and its
            // reference is cleared.
            TypeExtensions.SafeDispose(ref _validation);
            base.Dispose(disposing, disposed);
        }

        /// <summary>
        /// Saves any additional data to the database
        /// </summary>
        public void SaveData()
        {
            // A snapshot of the ICMs is taken, so the loop is not affected by the service's
            // collection changing while it runs.
            var saveIcms = _telemetryService.Icms.ToList();
            using (var repository = _serviceLocator.Resolve<IComboBoxContentRepository>())
            {
                foreach (var icm in saveIcms)
                {
                    if (string.IsNullOrWhiteSpace(icm.FirefighterName)) continue;
                    // Names are trimmed and compared case-insensitively, so stored suggestions
                    // stay free of case and whitespace duplicates.
                    if (!FirefighterNames.Any(ffn => icm.FirefighterName.Trim().Equals(ffn, StringComparison.OrdinalIgnoreCase)))
                    {
                        FirefighterNames.Add(icm.FirefighterName.Trim());
                        repository.FirefighterNames.Insert(icm.FirefighterName.Trim());      
                    }
                }
            }
        }

        /// <summary>
        /// Initializes this instance with the given ICM
        /// </summary>
        /// <param name="icm">The ICM who's cylinder information should be edited</param>
        public void SetData(IIcm icm)
        {
            // For a single-argument call, the sector is looked up from the service, because an
            // empty sector name triggers that lookup in the overload.
            SetData(icm, icm?.TeamName, string.Empty);
        }

        /// <summary>
        /// Initializes the UI
        /// </summary>
        /// <param name="icm">the current ICM</param>
        /// <param name="teamName">teamname</param>
        /// <param name="sectorName">sectorname</param>
        public void SetData(IIcm icm, string teamName, string sectorName)
        {
            _currentIcm = icm;
            TeamName = teamName;
            if (_currentIcm != null)
            {
                FirefighterName = _currentIcm.FirefighterName;

                var cylinder = _currentIcm.Peripherals.FirstOfTypeOrNull<ICylinder>();
                // An existing cylinder is matched to a catalogue entry by comparing max, alarm and
                // delta pressure within 0.001 psi. Names are ignored, so two catalogue entries
                // with identical pressures resolve to the first one in list order.
                SelectedCylinderType = cylinder == null ? null : CylinderTypes.FirstOrDefault(c => Math.Abs(c.MaxPressure.Psi - cylinder.MaxPressure.Psi) < 0.001 && Math.Abs(c.AlarmPressure.Psi - cylinder.AlarmPressure.Psi) < 0.001 && Math.Abs(c.DeltaPressure.Psi - cylinder.DeltaPressure.Psi) < 0.001);
                // The cylinder matches no catalogue entry, so a placeholder model built from the
                // cylinder itself is appended and selected. This keeps the combo box showing
                // something. The entry stays in CylinderTypes for the life of this screen.
                if (cylinder != null && SelectedCylinderType == null)
                {
                    var cylinderModel = new CylinderModel(cylinder)
                    {
                        Name = Resources.TelemetryCylinderUnknown
                    };
                    CylinderTypes.Add(cylinderModel);
                    SelectedCylinderType = cylinderModel;
                }
                // Pressure is stored in psi and shown rounded to whole display units. A round trip
                // through this screen can therefore shift the stored psi slightly and trigger a
                // pressure update.
                CurrentPressure = cylinder == null ? default(int?) : (int)Math.Round(Pressure.FromPsi(cylinder.CurrentPressure.Psi).To(_pressureUnits));

                // With no sector given, the sector currently holding this ICM's id is used, or
                // null if there is none.
                SectorName = string.IsNullOrEmpty(sectorName)
                    ? _telemetryService.Sectors.FirstOrDefault(sector => sector.Devices.Contains(icm.Id))?.Name
                    : sectorName;  

                // The device selection is rebuilt from the ICM, so toggles made on an earlier ICM
                // do not carry over.
                _additionalDevices.Clear();
                foreach (IcmAddableDevices device in Enum.GetValues(typeof(IcmAddableDevices)))
                    if (_currentIcm.HasIcmAddableDevice(device).HasValue)
                        _additionalDevices.Add(device);
            }

            InitializeValidation();
            // An empty property name tells bindings that every property has changed, so all fields
            // refresh at once.
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Gets the ICM when called by code
        /// </summary>
        /// <returns>The data from the GUI</returns>
        public IIcm GetData()
        {
            // With no ICM loaded, a new virtual ICM is filled in and returned. Nothing is sent to
            // the service for it.
            return GetData(_currentIcm ?? new VirtualIcm());
        }

        /// <summary>
        /// Gets the ICM that was being edited, updated with the new data
        /// </summary>
        /// <param name="icm">The ICM instance to update</param>
        /// <returns>The ICM, post-update</returns>
        public IIcm GetData(IIcm icm)
        {
            icm.FirefighterName = FirefighterName;
            icm.TeamName = TeamName;

            var cylinder = icm.Peripherals.FirstOfTypeOrNull<ICylinder>();
            if (SelectedCylinderType != null)
            {
                var newCylinder = cylinder ?? SelectedCylinderType.CreateCylinder();
                // The old psi value is captured before it is overwritten. The pressure command
                // below is sent only when the value actually changes.
                double oldPressure = newCylinder.CurrentPressure.Psi;
                newCylinder.CurrentPressure.Psi = CurrentPressure.HasValue ? Pressure.From(_pressureUnits, CurrentPressure.Value).Psi : SelectedCylinderType.MaxPressure.Psi;

                //update cylinder
                if (cylinder == null && newCylinder is IVirtualCylinder)
                {
                    // A new ICM is not yet known to the service, so the cylinder is attached
                    // locally. For a tracked ICM the change goes through the service bus instead,
                    // and the cylinder is not added to icm.Peripherals here.
                    if (_currentIcm == null)
                    {
                        icm.Peripherals.Add(newCylinder);
                    }
                    else
                    {
                        using (IServiceBus sendBus = _telemetryService.CreateServiceBus("personEdit"))
                        {
                            sendBus.Send(new CommandIcmChangeCylinder()
                            {
                                Id = icm.Id,
                                cylinder = ((VirtualCylinder)newCylinder).ToProtoBuf(),
                            });
                        }
                    }
                }

                //update pressure
                if (oldPressure != newCylinder.CurrentPressure.Psi)
                {
                    using (IServiceBus sendBus = _telemetryService.CreateServiceBus("personEdit"))
                    {
                        sendBus.Send(new CommandIcmChangePressure
                        {
                            Id = icm.Id,
                            current_pressure_psi = newCylinder.CurrentPressure.Psi,
                        });
                    }
                }
            }

            // Every enum value is set on the ICM, added or removed. A device cleared on this
            // screen is therefore removed even if it was attached elsewhere.
            foreach (IcmAddableDevices device in Enum.GetValues(typeof(IcmAddableDevices)))
                if (_additionalDevices.Contains(device))
                    icm.AddDevice(device);
                else
                    icm.RemoveDevice(device);

            return icm;
        }

        /// <summary>
        /// Assigns the ICM to the given sector
        /// </summary>
        /// <param name="icm">ICM to add to the given sector</param>
        public void ApplySector(IIcm icm)
        {
            ISector sector = _telemetryService.GetSectorOfIcm(icm);
            // Null or whitespace SectorName means "no sector". When the ICM has no sector either,
            // nothing is done.
            if ((sector == null) && (String.IsNullOrWhiteSpace(SectorName)))
                return; // nothing changed
            // Sector names compare case-insensitively, so a change only in letter case is not
            // treated as a move.
            if ((sector != null) && (sector.Name.Equals(SectorName, StringComparison.OrdinalIgnoreCase)))
                return; // nothing changed

            // clear the current sector of this icm
            using (_telemetryService.WriteLock.Acquire())
            {
                if ((sector != null) && (sector.Devices.Contains(icm.Id)))
                    sector.RemoveIcm(icm);

                // add the icm to the selected sector
                if (!String.IsNullOrWhiteSpace(SectorName))
                {
                    // An existing sector with a case-insensitively equal name is reused. Only when
                    // none exists is a new one created. Its members are the current ICMs plus this
                    // one.
                    sector = _telemetryService.Sectors.FirstOrDefault(sector1 => sector1.Name.Equals(SectorName, StringComparison.OrdinalIgnoreCase))
                        ?? new AlphaService.Telemetry.Sector { Name = SectorName };
                    _telemetryService.AddOrUpdateSector(sector, (_telemetryService.GetIcmsOfSector(sector)).Concat(new[] { icm }));
                }
            }
        }

        /// <summary>
        /// Gets the validation error of the given columne name
        /// </summary>
        /// <param name="columnName">The name of the column whose error should be fetched</param>
        /// <returns>The error if any, or null</returns>
        public string this[string columnName]
        {
            get
            {
                // This runs on every per-field validation request, so the accept button's state
                // follows each edit.
                NotifyOfPropertyChange(()=>CanNavigateAccept);
                _validation.Validate(columnName);
                return _validation.GetErrorsAsString(columnName);
            }
        }

        /// <summary>
        /// Gets the validation errors for the entire screen
        /// </summary>
        public string Error
        {
            get
            {
                _validation.Validate();
                return _validation.GetErrorsAsString();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the team control is enabled
        /// </summary>
        public bool IsTeamNameEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether the cylinder type list is enabled
        /// </summary>
        public bool IsCylinderTypeEnabled
        {
            get
            {
                // A new entry can always choose a cylinder. An existing ICM normally keeps its
                // cylinder type.
                if (!IsEditingExistingData)
                    return true;

                // If this is an AlphaScout in search mode with no cylinder, they may add a cylinder
                IAlphaScout scout = _currentIcm as IAlphaScout;
                if (scout != null && scout.Function == TelemetryStateIcmFunction.COMPANION && !scout.Peripherals.OfType<ICylinder>().Any())
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current pressure control is enabled
        /// </summary>
        public bool IsCurrentPressureEnabled
        {
            get
            {
                if (_currentIcm == null)
                    return true;
                if (_currentIcm is IVirtualIcm)
                    return true;
                // With the link lost, the last known pressure may be corrected by hand.
                if (_currentIcm.HasLostLink)
                    return true; // The display of "Last known" pressure is better than zero, apparently

                IAlphaScout scout = _currentIcm as IAlphaScout;
                if (scout != null && scout.Function == TelemetryStateIcmFunction.COMPANION)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the sector control is enabled
        /// </summary>
        public bool IsSectorEnabled { get; set; }

        #region Extra ICM devices

        /// <summary>
        /// Gets or sets a value indicating whether the firefighter is equipped with an escape bottle
        /// </summary>
        public bool EscapeIsChecked
        {
            get { return _additionalDevices.Contains(IcmAddableDevices.Escape); }
            set
            {
                if (value)
                    AddAdditionalDevice(IcmAddableDevices.Escape);
                else
                    RemoveAdditionalDevice(IcmAddableDevices.Escape);
                NotifyOfPropertyChange(() => EscapeIsChecked);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the checked is equipped with a thermal imaging camera
        /// </summary>
        public bool TicIsChecked
        {
            get { return _additionalDevices.Contains(IcmAddableDevices.Tic); }
            set
            {
                if (value)
                    AddAdditionalDevice(IcmAddableDevices.Tic);
                else
                    RemoveAdditionalDevice(IcmAddableDevices.Tic);
                NotifyOfPropertyChange(() => TicIsChecked);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this ICM is being used as a portable ICM
        /// </summary>
        public bool PortableIsChecked
        {
            get { return _additionalDevices.Contains(IcmAddableDevices.Portable); }
            set
            {
                if (value)
                    AddAdditionalDevice(IcmAddableDevices.Portable);
                else
                    RemoveAdditionalDevice(IcmAddableDevices.Portable);
                NotifyOfPropertyChange(() => PortableIsChecked);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the second footlights are used
        /// </summary>
        public bool SecondManIsChecked
        {
            get { return _additionalDevices.Contains(IcmAddableDevices.Secondman); }
            set
            {
                if (value)
                    AddAdditionalDevice(IcmAddableDevices.Secondman);
                else
                    RemoveAdditionalDevice(IcmAddableDevices.Secondman);
                NotifyOfPropertyChange(() => SecondManIsChecked);
            }
        }
        #endregion

        #region Navigation
        /// <summary>
        /// Navigation respects Keyboard Hot Keys.
        /// Method called via NavigationPageCommands.
        /// </summary>
        public void NavigateKeyAccept()
        {
            if (CanNavigateAccept)
                NavigateAccept();
        }

        /// <summary>
        /// Gets whether the page can be accepted.
        /// </summary>
        public bool CanNavigateAccept
        {
            get { return string.IsNullOrEmpty(Error); }
        }

        /// <summary>
        ///     Validation for CurrentPressure.
        /// </summary>
        /// <param name="value">current pressure</param>
        /// <returns>An error message, or null</returns>
        public string ValidateCurrentPressure(int? value)
        {
            if (SelectedCylinderType == null)
                return null;

            // The upper limit is the cylinder maximum plus a fixed 1421 psi allowance. It is
            // converted to the display units and rounded before the comparison, so the limit and
            // the shown message always match.
            double maxCylinderPsi = SelectedCylinderType.MaxPressure.Psi + 1421d;

            // A null pressure passes this check. GetData then treats null as a full cylinder at
            // the selected maximum pressure.
            if (CurrentPressure.HasValue && (CurrentPressure < 0 || CurrentPressure > Math.Round(Pressure.FromPsi(maxCylinderPsi).To(_pressureUnits))))
            {
                return string.Format(Resources.ValidationErrorNumericRange, 0, Math.Round(Pressure.FromPsi(maxCylinderPsi).To(_pressureUnits)));
            }

            return null;
        }

        /// <summary>
        /// Navigates back via conductor
        /// </summary>
        public void NavigateBack()
        {
            Navigator.Back(this);
        }

        /// <summary>
        /// Makes the next page active via conductor
        /// </summary>
        public void NavigateAccept()
        {
            if (CanNavigateAccept)
                Navigator.Accept(this);
        }
        #endregion

        #region Validation

        /// <summary>
        /// Validates the firefighter name before manual change of the name.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>An error message, or null</returns>
        protected string ValidateFirefighterName(string value)
        {
            // Empty names pass here. Whether a name is required is decided separately in
            // InitializeValidation.
            if (string.IsNullOrWhiteSpace(value)) return null;

            // The ICM being edited is excluded, so keeping its own name is not reported as a
            // duplicate. Additional ICMs supplied by the caller also count toward uniqueness.
            var icmsToCheck = IsEditingExistingData ? _telemetryService.Icms.Except(new[] { _currentIcm }).ToList() : _telemetryService.Icms.ToList();

            if (GetAdditionalIcms != null)
                icmsToCheck.AddRange(IsEditingExistingData ? GetAdditionalIcms().Except(new[] {_currentIcm}) : GetAdditionalIcms());

            // Match is case-insensitive, so names that differ only in letter case count as
            // duplicates. It compares the FirefighterName property rather than the value argument,
            // so the two must agree when the validator runs.
            return !icmsToCheck.Any(icm => FirefighterName.Equals(icm.FirefighterName, StringComparison.OrdinalIgnoreCase)) ? null : string.Format(Resources.TelemetryNameExists, FirefighterName);
        }
        #endregion
            

        /// <summary>
        /// Called when view is going to be shown, positions cursor in first textfield
        /// </summary>
        /// <param name="view">The view to show</param>
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            Coroutine.BeginExecute(SetFocusRoutine.ByProperty(() => FirefighterName).GetEnumerator(), new ActionExecutionContext { View = (DependencyObject)view }, null);
        }

        /// <summary>
        /// Called when this screen becomes active
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            if (this.GetView() != null)
            {
                Coroutine.BeginExecute(SetFocusRoutine.ByProperty(() => FirefighterName).GetEnumerator(), new ActionExecutionContext { View = (DependencyObject)this.GetView() }, null);
            }
            
            // A new entry gets a fresh unique name, the first cylinder type and no added devices
            // each time it is activated. The name is regenerated because the ICM list may have
            // changed since construction.
            if (_currentIcm == null)
            {
                _additionalDevices.Clear();
                FirefighterName = GetNewUniquePersonName();
                if (CylinderTypes.Any())
                    SelectedCylinderType = CylinderTypes[0];
                // The pressure is cleared after the cylinder is chosen. The SelectedCylinderType
                // setter may already have set a clamped value, and this resets it.
                CurrentPressure = default(int?);

            }

            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Called when this screen becomes inactive
        /// </summary>
        /// <param name="close"></param>
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (_currentIcm != null)
            {
                // Leaving the screen drops the edited ICM, so the next activation starts as a new
                // entry, which also clears the device selection.
                SetData(null, null, null);
            }
        }

        bool HasAdditionalDevice(IcmAddableDevices device)
        {
            return _currentIcm != null && _currentIcm.HasIcmAddableDevice(device).HasValue;
        }

        void AddAdditionalDevice(IcmAddableDevices device)
        {
            if (!_additionalDevices.Contains(device))
                _additionalDevices.Add(device);
        }

        void RemoveAdditionalDevice(IcmAddableDevices device)
        {
            if (_additionalDevices.Contains(device))
                _additionalDevices.Remove(device);
        }

        void LoadSettings()
        {
            _pressureUnits = _serviceLocator.Resolve<IGlobalSettingMapper>().PressureScale;
        }

        void SetComboBoxes()
        {
            TeamNames = _telemetryService.MonitoringFilter.ApplyLegacyOnly(null, true).Select(team => team.Name).ToList();

            using (var repository = _serviceLocator.Resolve<IComboBoxContentRepository>())
            {
                FirefighterNames = new BindableCollection<string>(repository.FirefighterNames.GetAll());
                SectorNames = new BindableCollection<string>(repository.IncidentSections.GetAll());
            }
            FirefighterName = GetNewUniquePersonName();
        }

        string GetNewUniquePersonName()
        {
            var defaultName = Resources.TelemetryPersonDefaultName;
            // If the resource string has no {0} placeholder, one is appended, so the counter
            // always shows in the generated name.
            if (!defaultName.Contains(@"{0}"))
            {
                defaultName = defaultName.Trim() + @" {0}"; // temporary solution if format-token is not first ({1}) or is the only format-token
            }

            var allIcms = _telemetryService.Icms.ToList();
            if (GetAdditionalIcms != null)
                allIcms.AddRange(GetAdditionalIcms());

            // Counting starts at 1 and stops at the first formatted name that no ICM uses,
            // ignoring letter case.
            var counter = 1;
            string newPersonName;
            do
            {
                newPersonName = string.Format(defaultName, counter++);
            } while (allIcms.Any(icm => newPersonName.Equals(icm.FirefighterName, StringComparison.OrdinalIgnoreCase)));

            return newPersonName;
        }

        void InitializeValidation()
        {
            // Validation is rebuilt whenever the edited ICM changes, because the required-name
            // rule depends on the ICM type.
            _validation = this.WithValidations()
                .ValidateWithCallback(() => FirefighterName, ValidateFirefighterName)
                .ValidateWithCallback(() => CurrentPressure, ValidateCurrentPressure);

            // Alpha Scouts may be saved without a firefighter name. All other ICMs require one.
            if (!(_currentIcm is IAlphaScout))
                _validation.ValidateThat<IsRequired, string>(() => FirefighterName);
        }

        void IViewModelBase.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }
    }
}
