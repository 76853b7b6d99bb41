/*
 * Presents every non-pending ICM from the telemetry service as a selectable, grouped, filterable
 * list for choosing a team's members. SetupIcmList builds a CollectionViewSource over
 * SelectableIcm wrappers and marks those whose team is the one passed to SetData. SetData rebuilds
 * the list and signals that all properties changed, because Persons then returns a new view.
 * Validation reads FakeSelectedItem, which the IDataErrorInfo members reset to the first selected
 * entry before each check, so the error clears once any entry is selected. Edit requests from
 * entries are routed back to the navigator conductor, and team name changes arrive through the
 * event aggregator.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry {
    using Caliburn.Micro;
    using global::Elronex.AlphaControl.Application.Messages;
    using global::Elronex.AlphaService.Telemetry;
    using global::Elronex.AlphaService.Telemetry.Devices;
    using global::Elronex.AlphaControl.Properties;
    using global::Elronex.AlphaControl.Services.Validation;
    using global::Elronex.Library;
    using global::Elronex.Library.Extensions;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows.Data;
    using System.Collections.ObjectModel;
    using System.Collections;
    using global::Elronex.AlphaControl.Domain.Extensions;
    using global::Elronex.AlphaControl.Services;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(TelemetryTeamEditMembersViewModel))]
    public class TelemetryTeamEditMembersViewModel : ViewModelBase, IDataErrorInfo,
        ITelemetryTeamEditMembersViewModel, IHandle<TelemetryTeamEditNameChanged>
    {
        private readonly Elronex.A2.Core.Telemetry.ITelemetryService _telemetryService;

        private IServiceLocator _serviceLocator;
        private CollectionViewSource _persons;
        private string _filterText;
        private ITeam _currentTeam;
        private IValidationHelper _validation;

        /// <summary>
        /// Resolved from the service locator on each access, so Subscribe and Unsubscribe both go
        /// through whatever aggregator is registered at that moment.
        /// </summary>
        private IEventAggregator Messenger => _serviceLocator.Resolve<IEventAggregator>();

        [ImportingConstructor]
        public TelemetryTeamEditMembersViewModel(IServiceLocator serviceLocator, Elronex.A2.Core.Telemetry.ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;

            // Runs while _currentTeam is still null, so no entry starts selected until SetData
            // supplies a team. It must come first because Persons, HasItems and the IDataErrorInfo
            // members all dereference _persons.
            SetupIcmList();
            Messenger.Subscribe(this);
            InitializeValidation();
        }

        #region public properties

        /// <summary>
        /// True only after SetData has received a non-null team.
        /// </summary>
        public bool IsEditingExistingData
        {
            get { return _currentTeam != null; }
        }

        public bool CanNavigateTo
        {
            // This step is offered for navigation only while at least one ICM is listed.
            get { return HasItems; }
        }

        public INavigationConductor Navigator { get; set; }

        public ICollectionView Persons
        {
            get { return _persons.View; }
        }

        /// <summary>
        /// Not bound to a real selection: the IDataErrorInfo members overwrite it with the first
        /// selected entry, so that the IsRequired rule checks whether any ICM is chosen.
        /// </summary>
        public SelectableIcm FakeSelectedItem { get; set; }


        public bool HasItems
        {
            get
            {
                // Reads the source collection rather than the filtered view, so a filter that
                // hides every entry still counts as having items.
                var persons = _persons.Source as ObservableCollection<SelectableIcm>;
                return persons != null && persons.Count > 0;
            }
        }

        public string FilterText
        {
            get { return _filterText; }
            set
            {
                _filterText = value;
                // Refresh re-runs the Filter handler from SetupIcmList against the new text.
                _persons.View.Refresh();
            }
        }

        public bool CanNavigateNext
        {
            // Error re-runs validation, so this becomes true once some entry is selected.
            get { return string.IsNullOrEmpty(Error); }
        }

        #endregion

        public override void Dispose(bool disposing, bool disposed)
        {
            _validation.SafeDispose();

            // Unsubscribing stops the aggregator from delivering TelemetryTeamEditNameChanged to a
            // disposed instance.
            Messenger.Unsubscribe(this);
            base.Dispose(disposing, disposed);
        }

        #region public methods

        public IEnumerable<IIcm> GetSelectedIcms()
        {
            // Deferred query: the selection is read when the result is enumerated, not when this
            // method is called.
            return ((ObservableCollection<SelectableIcm>) _persons.Source).
                Where(p => p.IsSelected).Select(p => p.Icm);
        }

        public IEnumerable<IIcm> GetUnselectedIcms()
        {
            return ((ObservableCollection<SelectableIcm>) _persons.Source).
                Where(p => p.IsSelected == false).Select(p => p.Icm);
        }

        public void InvalidateIcm(IIcm newIcm)
        {
            // Matches by reference, and an ICM that is not in the list is ignored. Invalidate
            // raises a change for every property, so bound text such as the display name is
            // re-read.
            var foundPerson = ((ObservableCollection<SelectableIcm>) _persons.Source).
                FirstOrDefault(p => p.Icm == newIcm);
            if (foundPerson == null) return;
            foundPerson.Invalidate();
        }

        public void AddAdditionalIcm(IIcm newIcm, string teamName)
        {
            // Appends to the current source, so the entry is lost if SetData later rebuilds the
            // list. It starts selected, is grouped under teamName, and SelectableIcmComparer
            // orders it by the fixed key "1111 A" against the other entries' team names.
            var selectableIcmToAdd = new SelectableIcm(newIcm, teamName)
            {
                IsSelected = true,
                SortableTeamName = "1111 A"
            };
            selectableIcmToAdd.EditIcm += EditIcm;

            ((ObservableCollection<SelectableIcm>) _persons.Source).Add(selectableIcmToAdd);
        }

        public void SetData(ITeam team)
        {
            // A null team only clears _currentTeam and keeps the existing list and selection.
            // Otherwise the list is rebuilt so that IsSelected reflects membership in the new
            // team. The empty property name then notifies every binding, including Persons, which
            // now returns a different view.
            _currentTeam = team;

            if (_currentTeam == null) return;
            SetupIcmList();
            NotifyOfPropertyChange(string.Empty);
        }

        public ITeam GetData()
        {
            // Falls back to a new, empty Team when none was set. Neither overload writes the
            // member selection into the team; the selected ICMs come from GetSelectedIcms.
            var team = _currentTeam ?? new Elronex.AlphaService.Telemetry.Team();

            return GetData(team);
        }

        public ITeam GetData(ITeam team)
        {
            return team;
        }


        public void NavigateBack()
        {
            // Navigator must be assigned before any Navigate call is made, otherwise these calls
            // throw NullReferenceException.
            Navigator.Back(this);
        }

        public void NavigateNext()
        {
            // NavigateNext calls Accept rather than Next; moving on to the following child goes
            // through NavigateNewPerson.
            Navigator.Accept(this);
        }

        public void NavigateNewPerson()
        {
            Navigator.Next(this);
        }

        #endregion

        #region private methods

        private void SetupIcmList()
        {
            _persons = new CollectionViewSource();
            // Except drops the pending ICMs and, as a set operation, also collapses duplicates. An
            // ICM with no team is labelled with the unassigned resource text and gets a null sort
            // key. An entry is preselected only when its team is the same reference as
            // _currentTeam.
            _persons.Source = new ObservableCollection<SelectableIcm>(_telemetryService.Icms.ToList().Except(_telemetryService.IcmsPending).Select(icm =>
            {
                var team = _telemetryService.GetTeamOfIcm(icm);
                var item = new SelectableIcm(icm,
                    team != null ? team.Name : Resources.TelemetryTeamNameUnassigned)
                {
                    IsSelected = (team != null) && (team == _currentTeam),
                    SortableTeamName = team == null ? null : team.Name
                };
                item.EditIcm += EditIcm;
                return item;
            }));

            // Grouping uses the display TeamName, while sorting uses SortableTeamName and then
            // Name. The ListCollectionView cast holds because a view over an IList source such as
            // ObservableCollection is a ListCollectionView.
            _persons.GroupDescriptions.Add(new PropertyGroupDescription("TeamName"));
            ((ListCollectionView)_persons.View).CustomSort = new SelectableIcmComparer();

            _persons.Filter += (sender, args) =>
            {
                var item = (SelectableIcm)args.Item;

                // Case-insensitive substring test made by upper-casing both sides: the filter
                // "ann" accepts "Joanna" because "JOANNA" contains "ANN". A blank filter accepts
                // everything; entries with an empty name are hidden whenever filter text is
                // present.
                args.Accepted = string.IsNullOrWhiteSpace(FilterText) || (!string.IsNullOrEmpty(item.Name)
                                                                          && item.Name.ToUpper().Contains(FilterText.ToUpper()));
            };

        }

        private void EditIcm(object sender, EventArgsEditIcm args)
        {
            // Forwards an entry's edit request to whichever of the two conductor types is the
            // navigator; with any other navigator, or a null ICM, nothing happens.
            if (args.Icm == null) return;
            if (Navigator is TelemetryTeamEditConductor)
                ((TelemetryTeamEditConductor) Navigator).EditIcm(args.Icm);
            else if (Navigator is TelemetryTeamEditMembersConductor)
                ((TelemetryTeamEditMembersConductor) Navigator).EditIcm(args.Icm);
        }

        private void InitializeValidation()
        {
            // The only rule registered: FakeSelectedItem must be set, with the select-at-least-one
            // resource text as its message.
            _validation = this.WithValidations().ValidateThat<IsRequired, SelectableIcm>(() => FakeSelectedItem,
                Resources.TelemetryPersonsSelectAtLeastOne);
        }

        #endregion

        #region interface implementations

        #region IDataErrorInfo

        public string this[string columnName]
        {
            // Bindings call this per property. It refreshes FakeSelectedItem, validates that
            // column and raises CanNavigateNext, so the navigation state follows every selection
            // check.
            get
            {
                var persons = _persons.Source as ObservableCollection<SelectableIcm>;
                if (null != persons)
                    FakeSelectedItem = persons.FirstOrDefault(icm => icm.IsSelected);

                _validation.Validate(columnName);

                NotifyOfPropertyChange(() => CanNavigateNext);
                return _validation.GetErrorsAsString(columnName);
            }
        }

        public string Error
        {
            // Does the same refresh of FakeSelectedItem, then validates all rules; an empty string
            // means valid.
            get
            {
                var persons = _persons.Source as ObservableCollection<SelectableIcm>;
                if (null != persons)
                    FakeSelectedItem = persons.FirstOrDefault(icm => icm.IsSelected);

                _validation.Validate();
                return _validation.GetErrorsAsString();
            }
        }
        #endregion

        #region TeamName

        public string TeamName { get; set; }

        public void Handle(TelemetryTeamEditNameChanged message)
        {
            // Only stores the name; no change notification is raised for TeamName.
            TeamName = message.Name;
        }

        #endregion
        #endregion

        /// <summary>
        /// Wraps an ICM with its team label and selection flag for the list. IsSelected raises no
        /// change notification of its own; Invalidate notifies all properties at once.
        /// </summary>
        public class SelectableIcm : PropertyChangedBase
        {
            private readonly string _teamName;

            /// <summary>
            /// This is a public delegate field, not an event, and the owning view model attaches to
            /// it with +=.
            /// </summary>
            public EventHandler<EventArgsEditIcm> EditIcm;
            public SelectableIcm(IIcm icm, string teamName)
            {
                Icm = icm;
                _teamName = teamName;

                CanEditPerson = true;
            }

            public string Name
            {
                get { return Icm.GetNameForDisplay(); }
            }

            public string TeamName
            {
                get { return _teamName; }
            }

            public bool IsSelected { get; set; }

            public string SortableTeamName { get; set; }

            public IIcm Icm { get; private set; }

            public bool CanEditPerson { get; set; }

            public void Invalidate()
            {
                NotifyOfPropertyChange(string.Empty);
            }

            /// <summary>
            /// Raises EditIcm with this entry as the sender; does nothing when no handler is
            /// attached.
            /// </summary>
            public void EditPerson()
            {
                if (EditIcm != null)
                    EditIcm(this, new EventArgsEditIcm(Icm));
            }

            public override string ToString()
            {
                return Name;
            }
        }

        private class SelectableIcmComparer : IComparer
        {
            /// <summary>
            /// Orders by SortableTeamName, then by Name when the team keys compare equal, both
            /// through LogicalStringComparer. For example, two entries in the same team are ordered
            /// by display name.
            /// </summary>
            public int Compare(object x, object y)
            {
                var a = x as SelectableIcm;
                var b = y as SelectableIcm;

                var c = LogicalStringComparer.Default.Compare(a.SortableTeamName, b.SortableTeamName);
                return c != 0 ? c : LogicalStringComparer.Default.Compare(a.Name, b.Name);
            }
        }
    }
}
