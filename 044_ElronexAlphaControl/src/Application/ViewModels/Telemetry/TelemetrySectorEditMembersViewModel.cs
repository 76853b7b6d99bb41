/*
 * Lists every team known to the telemetry service for the team selection step of sector editing.
 * Each team is wrapped in a SelectableTeam that carries the name of its current sector and a tick
 * flag. The list is a CollectionViewSource grouped by sector name, sorted by a synthetic sort key
 * and then by team name, and filtered by FilterText. SetData rebuilds the list so that teams
 * already in the given sector start ticked. GetSelectedTeams reads the ticks back for the
 * conductor, and AddAdditionalTeam appends a team created elsewhere as already selected.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Windows.Data;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Telemetry;
using Elronex.Library;
using System.Collections.ObjectModel;
using System.Linq;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class TelemetrySectorEditMembersViewModel : ViewModelBase, ISectorEditViewModel, INavigationChild, IDataErrorInfo
    {
        private IServiceLocator _serviceLocator;
        private ITelemetryService _telemetryService;
        private CollectionViewSource _teams;
        private string _filterText;
        private ISector _currentSector;
        private IValidationHelper _validation;

        /// <summary>
        /// The page can be reached only while the service holds at least one team.
        /// </summary>
        public bool CanNavigateTo => _telemetryService.TeamCount > 0;

        /// <summary>
        /// Row wrapper: IsSelected holds the tick state, SectorName is the group header, and
        /// SortableSectorName only decides the order of the groups.
        /// </summary>
        public class SelectableTeam
        {
            private string _sectorName;

            public SelectableTeam(ITeam team, string sectorName)
            {
                Team = team;
                _sectorName = sectorName;
            }

            public string Name => Team.Name;

            public string SectorName => _sectorName;

            public bool IsSelected { get; set; }

            public string SortableSectorName { get; set; }

            public ITeam Team { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        #region Constructor

        [ImportingConstructor]
        public TelemetrySectorEditMembersViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;

            SetupTeamList();
            InitializeValidation();
        }

        #endregion

        public bool IsEditingExistingData => _currentSector != null;
        public INavigationConductor Navigator { get; set; }

        #region IncidentPersons - Entries

        /// <summary>
        /// SetupTeamList replaces _teams, so a view bound earlier keeps showing the old list until
        /// a property change is raised, which SetData does.
        /// </summary>
        public ICollectionView Teams => _teams.View;

        /// <summary>
        /// property that is databound to the ComboBox
        /// This must be a public property separated from the SelectedItem
        /// for Caliburn.Micro to set the necessary properties to enable/disable
        /// NavigateNext and NavigateAccept buttons.
        /// </summary>
        public SelectableTeam FakeSelectedItem { get; set; }

        /// <summary>
        /// Refreshes the filter 
        /// </summary>
        public string FilterText
        {
            get { return _filterText; }
            set
            {
                _filterText = value;
                // Refresh re-runs the filter lambda on every row.
                _teams.View.Refresh();
            }
        }

        #endregion

        #region INavigation overrides

        public bool CanNavigateNext => string.IsNullOrEmpty(Error);

        #endregion

        #region IncidentPersons - Navigation

        public override void Dispose(bool disposing, bool disposed)
        {
            _validation.SafeDispose();

            base.Dispose(disposing, disposed);
        }

        public IEnumerable<ITeam> GetSelectedTeams()
        {
            // Reads from Source rather than the filtered view, so ticked teams hidden by the
            // current filter are still returned.
            return ((System.Collections.IEnumerable)_teams.Source).Cast<SelectableTeam>().Where(t => t.IsSelected).Select(t => t.Team);
        }

        #endregion

        /// <summary>
        /// Adds an additional team to the list and sets it to selected
        /// </summary>
        /// <param name="newTeam"></param>
        /// <param name="sectorName"></param>
        public void AddAdditionalTeam(ITeam newTeam, string sectorName)
        {
            ((ObservableCollection<SelectableTeam>) _teams.Source).Add(new SelectableTeam(newTeam, sectorName) { IsSelected = true, SortableSectorName = "1111 A"} );
        }

        /// <summary>
        /// A null sector neither rebuilds the list nor clears existing ticks; a non-null one
        /// rebuilds it and raises a change for all properties.
        /// </summary>
        public void SetData(ISector sector)
        {
            _currentSector = sector;
            if (_currentSector != null)
            {
                SetupTeamList();
                NotifyOfPropertyChange(string.Empty);
            }
        }

        public ISector GetData()
        {
            return GetData(_currentSector ?? new Sector());
        }

        /// <summary>
        /// Returns the sector unchanged, because team membership is handed to the service
        /// separately through GetSelectedTeams.
        /// </summary>
        public ISector GetData(ISector sector)
        {
            return sector;
        }

        #region INavigationChild implementation

        public void NavigateBack()
        {
            Navigator.Back(this);
        }

        public void NavigateNext()
        {
            Navigator.Accept(this);
        }

        /// <summary>
        /// Moves the conductor to the next page instead of accepting.
        /// </summary>
        public void NavigateNewPerson()
        {
            Navigator.Next(this);
        }
        #endregion

        #region Layouting

        private void SetupTeamList()
        {
            _teams = new CollectionViewSource();
            // Sort keys put unassigned teams ("1111 X ") ahead of assigned ones ("2222 X " plus
            // the sector name, e.g. "2222 X North"). The "1111 A" key used by AddAdditionalTeam
            // sorts before both. Teams are compared with the current sector by reference.
            _teams.Source = new ObservableCollection<SelectableTeam>(_telemetryService.Teams.ToList().Select(team =>
            {
                var sector = _telemetryService.GetSectorOfTeam(team);
                return new SelectableTeam(team, sector == null ? Resources.TelemetrySectorNameUnassigned : sector.Name)
                {
                    IsSelected = sector != null && sector == _currentSector,
                    SortableSectorName = sector == null ? "1111 X " : "2222 X " + sector.Name
                };
            }));
            // Groups follow the displayed sector name, while their order comes from the first sort
            // description.
            _teams.GroupDescriptions.Add(new PropertyGroupDescription("SectorName"));
            _teams.SortDescriptions.Add(new SortDescription("SortableSectorName", ListSortDirection.Ascending));
            _teams.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            _teams.Filter += (sender, args) =>
            {
                // A blank filter shows every row; otherwise the match is a case-insensitive
                // substring test on the upper-cased name, e.g. "lph" matches "Alpha".
                args.Accepted = string.IsNullOrWhiteSpace(FilterText) || ((SelectableTeam) args.Item).Name.ToUpper().Contains(FilterText.ToUpper());
            };
        }

        #endregion

        #region Validation

        private void InitializeValidation()
        {
            _validation = this.WithValidations();
        }

        #endregion

        #region IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                // Each time a binding asks for a column's errors, the change notification lets the
                // Next button re-read its state.
                NotifyOfPropertyChange(() => CanNavigateNext);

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

    }
}
