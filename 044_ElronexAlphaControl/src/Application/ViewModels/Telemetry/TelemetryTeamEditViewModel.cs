/*
 * Edits a single team's fields: name, mission, order, location, description and sector. The
 * constructor fills the combo box lists from the combo box repository, proposes a team name not
 * used by any existing team, and sets up validation. SetData copies an existing team into the
 * properties. GetData writes them back under a version lock and stamps the system time only when a
 * value changed. ApplySector moves the team between sectors. The IDataErrorInfo members run the
 * validation that decides whether Next and Accept are available.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.Library;
using Elronex.AlphaControl.Properties;
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Domain.Repositories;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// With a NonShared policy, MEF creates a new instance for every import, so each edit gets its
    /// own state.
    /// </summary>
    [Export(typeof (TelemetryTeamEditViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TelemetryTeamEditViewModel : ViewModelBase, IDataErrorInfo, IDatabaseData, ITelemetryTeamEditViewModel
    {
        private IServiceLocator _serviceLocator;
        private readonly ITelemetryService _telemetryService;
        private ITeam _currentTeam;
        private IValidationHelper _validation;
        private string _mission;
        private string _teamName;

        /// <summary>
        /// Created by MEF, this editor always allows moving on to the member editing step.
        /// </summary>
        [ImportingConstructor]
        public TelemetryTeamEditViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService) : this(serviceLocator, telemetryService, true) { }

        public TelemetryTeamEditViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService, bool isEditingTeamMembersEnabled)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;
            // The lists and the default name come first; assigning the name goes through the
            // TeamName setter, which publishes a name-changed message.
            SetComboBoxes();
            _validation = InitializeValidation();
            IsEditingTeamMembersEnabled = isEditingTeamMembersEnabled;
        }

        public bool IsEditingExistingData { get { return _currentTeam != null; } }

        public bool CanNavigateTo { get { return true; } }

        public INavigationConductor Navigator { get; set; }

        public bool IsEditingTeamMembersEnabled { get; private set; }

        /// <summary>
        /// Resolved on every access, not cached.
        /// </summary>
        IEventAggregator Messenger { get { return _serviceLocator.Resolve<IEventAggregator>(); } }

        public string TeamName
        {
            get { return _teamName; }
            set
            {
                // Publishes only for a non-null name that differs from the stored one. For
                // example, changing "Team 1" to "Team 2" publishes, setting "Team 2" again does
                // not, and null is stored without a message. The setter itself raises no property
                // change.
                if (value != null && !value.Equals(_teamName))
                {
                    Messenger.Publish(new Messages.TelemetryTeamEditNameChanged { Name = value });
                }
                _teamName = value;
            }
        }
        public IObservableCollection<string> TeamNames { get; set; }

        public string Mission
        {
            get { return _mission; }
            set
            {
                // All four mission flags are derived from Mission, so each one is re-notified
                // whenever Mission changes.
                if (_mission != value)
                {
                    _mission = value;
                    NotifyOfPropertyChange(() => IsMissionSearchAndRescue);
                    NotifyOfPropertyChange(() => IsMissionFireFighting);
                    NotifyOfPropertyChange(() => IsMissionSafetyTeam);
                    NotifyOfPropertyChange(() => IsMissionChemicalProtectionSuit);
                }
            }
        }

        /// <summary>
        /// Each flag compares Mission with its own fixed string, so at most one flag is true.
        /// Setting a flag true selects its string. Setting it false clears Mission only when that
        /// flag is the selected one; if another flag is selected, nothing changes.
        /// </summary>
        public bool IsMissionSearchAndRescue
        {
            get { return Mission == "{00000000-0000-0000-0000-000000000001}"; }
            set
            {
                if (!value && IsMissionSearchAndRescue)
                    Mission = null;
                else if (value)
                    Mission = "{00000000-0000-0000-0000-000000000001}";
            }
        }


        public bool IsMissionFireFighting
        {
            get { return Mission == "{00000000-0000-0000-0000-000000000002}"; }
            set
            {
                if (!value && IsMissionFireFighting)
                    Mission = null;
                else if (value)
                    Mission = "{00000000-0000-0000-0000-000000000002}";
            }
        }

        public bool IsMissionSafetyTeam
        {
            get { return Mission == "{00000000-0000-0000-0000-000000000003}"; }
            set
            {
                if (!value && IsMissionSafetyTeam)
                    Mission = null;
                else if (value)
                    Mission = "{00000000-0000-0000-0000-000000000003}";
            }
        }
        public bool IsMissionChemicalProtectionSuit
        {
            get { return Mission == "{00000000-0000-0000-0000-000000000004}"; }
            set
            {
                if (!value && IsMissionChemicalProtectionSuit)
                    Mission = null;
                else if (value)
                    Mission = "{00000000-0000-0000-0000-000000000004}";
            }
        }

        public string Order { get; set; }

        public IObservableCollection<string> Orders { get; set; }

        public string SectorName { get; set; }

        public IObservableCollection<string> SectorNames { get; set; }

        public string Location { get; set; }

        public IObservableCollection<string> Locations { get; set; }

        public string Description { get; set; }

        public override void Dispose(bool disposing, bool disposed)
        {
            // Disposes the validation helper through a ref, before the base disposal.
            TypeExtensions.SafeDispose(ref _validation);
            base.Dispose(disposing, disposed);
        }

        /// <summary>
        /// Stores the entered team name, order and location as future combo box entries; the sector
        /// name is not stored here.
        /// </summary>
        public void SaveData()
        {
            using (var cbcr = _serviceLocator.Resolve<IComboBoxContentRepository>())
            {
                cbcr.TeamNames.Insert(TeamName);
                cbcr.Orders.Insert(Order);
                cbcr.Locations.Insert(Location);
            }
        }

        /// <summary>
        /// A null team only clears _currentTeam and leaves all fields as they are.
        /// </summary>
        public void SetData(ITeam team)
        {
            _currentTeam = team;
            if (_currentTeam != null)
            {
                // A team without a name keeps the proposed or typed name.
                TeamName = _currentTeam.Name ?? TeamName;
                Mission = _currentTeam.Mission;
                Order = _currentTeam.Order;
                Description = _currentTeam.Description;
                Location = _currentTeam.Location;
                // The sector is found by membership of the team's Id, not by name.
                var teamSector = _telemetryService.Sectors.FirstOrDefault(sector => sector.Teams.Contains(team.Id));
                SectorName = teamSector == null ? null : teamSector.Name;
                // An empty property name raises a change for all bindings at once, because the
                // setters above do not notify.
                NotifyOfPropertyChange(string.Empty);
            }
        }

        public ITeam GetData()
        {
            var team = _currentTeam;
            if (team == null) team = new Team();
            return GetData(team);
        }

        public ITeam GetData(ITeam team)
        {
            // The team is version-locked while it is edited. If any field differed, it is unlocked
            // with an update stamped with SystemTime; otherwise it is only unlocked. For example,
            // if only Order differs, the version is updated.
            bool changed = false;
            team.LockVersion();
            try
            {
                // A blank name never overwrites the team's name and does not count as a change.
                if (!string.IsNullOrWhiteSpace(TeamName))
                {
                    changed = team.Name != TeamName;
                    team.Name = TeamName;
                }
                changed |= team.Mission != Mission;
                team.Mission = Mission;
                changed |= team.Order != Order;
                team.Order = Order;
                changed |= team.Description != Description;
                team.Description = Description;
                changed |= team.Location != Location;
                team.Location = Location;
            }
            finally
            {
                if (changed) team.UnlockVersionAndUpdate(_telemetryService.SystemTime);
                else team.UnlockVersion();
            }
            return team;
        }

        public void ApplySector(ITeam team)
        {
            var teamSector = _telemetryService.GetSectorOfTeam(team);
            // Nothing to do when the team has no sector and none is entered, or when the names
            // match ignoring case.
            if (teamSector == null && string.IsNullOrWhiteSpace(SectorName))
                return;
            if (teamSector != null && teamSector.Name.Equals(SectorName, StringComparison.OrdinalIgnoreCase))
                return;
            using (_telemetryService.WriteLock.Acquire())
            {
                // The team is taken out of its old sector before it is added to the new one.
                if (teamSector != null && teamSector.Teams.Contains(team.Id))
                    teamSector.RemoveTeam(team);
                if (!string.IsNullOrWhiteSpace(SectorName))
                {
                    // An existing sector with the same name, ignoring case, is reused; otherwise a
                    // new one is created. The team is then added to the sector's current teams.
                    teamSector = _telemetryService.Sectors.FirstOrDefault(sector => sector.Name.Equals(SectorName, StringComparison.OrdinalIgnoreCase)) ?? new Sector { Name = SectorName };
                    _telemetryService.AddOrUpdateSector(teamSector, _telemetryService.GetTeamsOfSector(teamSector).Concat(new[] { team }), null);
                }
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Every validation query re-notifies both navigation guards, so the buttons follow
                // the current errors.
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

        /// <summary>
        /// Accept runs first when it is allowed; otherwise Next is checked and run when allowed.
        /// </summary>
        public void NavigateKeyNext()
        {
            if (CanNavigateAccept) NavigateAccept();
            else if (CanNavigateNext) NavigateNext();
        }

        /// <summary>
        /// Next is possible only when member editing is enabled and nothing fails validation.
        /// </summary>
        public bool CanNavigateNext { get { if (!IsEditingTeamMembersEnabled) return false; return String.IsNullOrEmpty(Error); } }

        /// <summary>
        /// Accept additionally requires an existing team, so a new team must go through Next.
        /// </summary>
        public virtual bool CanNavigateAccept { get { return IsEditingExistingData && String.IsNullOrEmpty(Error); } }

        public void NavigateBack() { Navigator.Back(this); }
        public void NavigateNext() { Navigator.Next(this); }
        public void NavigateAccept() { Navigator.Accept(this); }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Moves the keyboard focus to the team name field once the view has loaded.
            Coroutine.BeginExecute(SetFocusRoutine.ByProperty<string>(() => TeamName).GetEnumerator(), new ActionExecutionContext { View = (DependencyObject) view });
        }

        protected string ValidateTeamName(string teamName)
        {
            // The edited team is excluded, so keeping its own name is not a duplicate. For
            // example, with teams "Alpha" and "Bravo" and Alpha being edited, "alpha" passes but
            // "BRAVO" returns the exists message.
            var currentTeams = IsEditingExistingData ? _telemetryService.Teams.Except(new[] { _currentTeam }).ToList() : _telemetryService.Teams.ToList();
            if (String.IsNullOrEmpty(TeamName) || !currentTeams.Any(team => TeamName.Equals(team.Name, StringComparison.OrdinalIgnoreCase)))
                return null;
            return String.Format(Resources.TelemetryTeamNameExists, TeamName);
        }

        protected virtual IValidationHelper InitializeValidation()
        {
            // The team name is required and must not match another team's name, ignoring case.
            return this.WithValidations().ValidateThat<IsRequired, string>(() => TeamName)
                .ValidateWithCallback<string>(() => TeamName, ValidateTeamName);
        }

        protected virtual void SetComboBoxes()
        {
            using (var cbcr = _serviceLocator.Resolve<IComboBoxContentRepository>())
            {
                TeamNames = new BindableCollection<string>(cbcr.TeamNames.GetAll());
                Orders = new BindableCollection<string>(cbcr.Orders.GetAll());
                Locations = new BindableCollection<string>(cbcr.Locations.GetAll());
                SectorNames = new BindableCollection<string>(cbcr.IncidentSections.GetAll());
            }
            TeamName = GetNewUniqueTeamName();
        }

        private string GetNewUniqueTeamName()
        {
            var template = Resources.TelemetryTeamDefaultName;
            // A template without a placeholder gets one appended after a space, so the counter
            // always appears.
            if (!template.Contains("{0}")) template = template.Trim() + " {0}";
            var counter = 1;
            var allteams = _telemetryService.Teams.ToList();

            string newTeamName;
            // Counts up from 1 until no existing team name matches, ignoring case. For example,
            // with the template "X {0}" and teams "X 1" and "x 2", the result is "X 3".
            do
            {
                newTeamName = string.Format(template, counter++);
            } while (allteams.Any(team => newTeamName.Equals(team.Name, StringComparison.OrdinalIgnoreCase)));
            
            return newTeamName;
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the base notification.
        /// </summary>
        void IViewModelBase.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }
    }
}
