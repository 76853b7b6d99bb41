/*
 * Edits a sector's name as the first step of sector editing. A new sector starts with a generated
 * name that no existing sector uses; SetData replaces it with the loaded sector's name. GetData
 * writes the name back and stamps the sector with the service's system time only when the name
 * actually changed. Validation requires a name and rejects one that matches another sector
 * case-insensitively; its error result gates Next and Accept. SaveData stores the entered name in
 * the combo box content repository, from which SectorNames is loaded.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Domain.Repositories;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Telemetry;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class TelemetrySectorEditViewModel : ViewModelBase, ISectorEditViewModel, INavigationChild, IDataErrorInfo, IDatabaseData
    {
        private IServiceLocator _serviceLocator;
        private ITelemetryService _telemetryService;
        private ISector _currentSector;
        private IValidationHelper _validation;

        public bool CanNavigateTo => true;

        #region Constructor

        [ImportingConstructor]
        public TelemetrySectorEditViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;
            // Sets SectorNames and the generated default name before the validation rules are
            // attached.
            SetComboBoxes();
            _validation = InitializeValidation();
        }

        #endregion

        public bool IsEditingExistingData => _currentSector != null;
        public INavigationConductor Navigator { get; set; }

        #region IncidentSectorName

        /// <summary>
        /// Raises no change notification by itself, which is why SetData notifies for all
        /// properties.
        /// </summary>
        public string SectorName { get; set; }
        public IObservableCollection<string> SectorNames { get; set; }

        #endregion

        #region Dispose overrides

        public override void Dispose(bool disposing, bool disposed)
        {
            _validation.SafeDispose();
            base.Dispose(disposing, disposed);
        }

        #endregion

        #region IDatabaseData implementation

        public void SaveData()
        {
            // The repository comes from IoC and is disposed after the single insert.
            using (IComboBoxContentRepository rep = IoC.Get<IComboBoxContentRepository>())
            {
                rep.IncidentSections.Insert(SectorName);
            }
        }

        #endregion

        #region Data methods

        public void SetData(ISector sector)
        {
            _currentSector = sector;
            if (_currentSector != null)
            {
                // A loaded sector with a null name keeps the generated default.
                SectorName = _currentSector.Name ?? SectorName;
                NotifyOfPropertyChange(string.Empty);
            }
        }

        public ISector GetData()
        {
            return GetData(_currentSector ?? new Sector());
        }

        public ISector GetData(ISector sector)
        {
            var sectorNameChanged = false;

            // An empty or whitespace name leaves the sector untouched. For example, with "North"
            // loaded, entering "North" triggers no Update, while "South" renames the sector and
            // calls Update with SystemTime.
            if (!string.IsNullOrWhiteSpace(SectorName))
            {
                sectorNameChanged = sector.Name != SectorName;

                sector.Name = SectorName;
            }

            if (sectorNameChanged)
            {
                sector.Update(_telemetryService.SystemTime);
            }

            return sector;
        }

        #endregion

        #region IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                // Both button states are re-read whenever a column is validated.
                NotifyOfPropertyChange(() => CanNavigateNext);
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

        #region INavigationChild implementation

        public void NavigateKeyNext()
        {
            // When Accept is possible, Enter accepts; otherwise Next is checked, so only one
            // fires on one key press.
            if (CanNavigateAccept)
            {
                NavigateAccept();
            }
            else if (CanNavigateNext)
            {
                NavigateNext();
            }
        }

        public bool CanNavigateNext => string.IsNullOrEmpty(Error);

        /// <summary>
        /// Accept defaults to the same condition as Next; because it is virtual, derived classes
        /// can change it.
        /// </summary>
        public virtual bool CanNavigateAccept => CanNavigateNext;

        public void NavigateBack()
        {
            Navigator.Back(this);
        }

        public void NavigateNext()
        {
            Navigator.Next(this);
        }

        public void NavigateAccept()
        {
            Navigator.Accept(this);
        }

        #endregion

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            // Once the view is loaded, a coroutine moves keyboard focus to the SectorName field.
            Coroutine.BeginExecute(SetFocusRoutine.ByProperty(() => SectorName).GetEnumerator(), new ActionExecutionContext {View = (DependencyObject) view});
        }

        #region Validation

        protected string ValidateSectorName(string sectorName)
        {
            // The sector being edited is excluded from the check, so renaming "North" to "north"
            // passes; with no current sector, typing "SOUTH" fails when a sector named "south"
            // exists.
            if (!(IsEditingExistingData ? _telemetryService.Sectors.Except(new[] {_currentSector}).ToList() : _telemetryService.Sectors.ToList()).Any(
                sector => string.Equals(sector.Name, sectorName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return string.Format(Resources.TelemetrySectorNameExists, sectorName);
        }

        protected virtual IValidationHelper InitializeValidation()
        {
            // The required-field check and then the uniqueness callback both apply to SectorName.
            return this.WithValidations().ValidateThat<IsRequired, string>(() => SectorName).ValidateWithCallback(() => SectorName, ValidateSectorName);
        }

        #endregion

        #region Carousel

        private string GetNewUniqueSectorName()
        {
            var pattern = Resources.TelemetrySectorDefaultName;

            // A pattern without a placeholder gets one appended after a space, e.g. "Sector"
            // becomes "Sector {0}".
            if (!pattern.Contains("{0}"))
            {
                pattern = $"{pattern.Trim()} {{0}}";
            }

            var patternCounter = 1;
            var sectors = _telemetryService.Sectors.ToList();
            string newSectorName;
            // Counts up from 1 until a name is free; with "Sector 1" and "sector 2" present, the
            // loop yields "Sector 3".
            do
            {
                newSectorName = string.Format(pattern, patternCounter++);
            } while (sectors.Any(sector => newSectorName.Equals(sector.Name, StringComparison.OrdinalIgnoreCase)));

            return newSectorName;
        }

        private void SetComboBoxes()
        {
            using (IComboBoxContentRepository rep = IoC.Get<IComboBoxContentRepository>())
            {
                SectorNames = new BindableCollection<string>(rep.IncidentSections.GetAll());
            }

            SectorName = GetNewUniqueSectorName();
        }

        #endregion
    }
}
