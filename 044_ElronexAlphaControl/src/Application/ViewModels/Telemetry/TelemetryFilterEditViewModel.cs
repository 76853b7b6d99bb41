/*
 * Edits the telemetry service's monitoring filter in one of three modes: base stations, sections,
 * or global. Sectors and base stations from the service are mirrored into selectable models, kept
 * current by the service's change events, and shown through sorted views, with base stations split
 * into local and remote views. Each selection change goes through property-change handlers into
 * UpdateMonitoring, which writes the mode and the monitored sets back to the service and publishes
 * a filter-change message when anything differed. The _lockMonitoring flag and the per-list lock
 * flags stop the nested writes made during this sync from re-entering it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.Library;
using Elronex.Library.Extensions;
using ViewStateType = Elronex.AlphaService.Telemetry.ViewStateType;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryFilterEditViewModel : ViewModelBase, IFilterEditViewModel, INavigationChild
    {
        private IServiceLocator _serviceLocator;
        private ITelemetryService _telemetryService;

        /// <summary>
        /// Current editing mode; it chooses the branch UpdateMonitoring takes and the pane the edit
        /// view activates.
        /// </summary>
        private FilterType _selectedFilterType;
        /// <summary>
        /// While true, UpdateMonitoring returns at once. It is set around loads, resets and the
        /// clearing of the other list, so those writes are not echoed back into the service.
        /// </summary>
        private bool _lockMonitoring;

        /// <summary>
        /// While true, a single section's IsSelected change neither notifies nor updates
        /// monitoring; the bulk SectionsSelections setter does both once at the end.
        /// </summary>
        private bool _lockSectionsSelections;
        private IObservableCollection<SectionModel> _sectors;
        private CustomPivotCollectionViewSource _viewSourceSectors;

        /// <summary>
        /// Same batching role as _lockSectionsSelections, for the BaseStationsSelections setter.
        /// </summary>
        private bool _lockBaseStationsSelections;
        private IObservableCollection<BaseStationModel> _baseStations;
        /// <summary>
        /// Both base-station views share _baseStations and differ only by their filter on IsLocal,
        /// so each station shows in exactly one of them.
        /// </summary>
        private CustomPivotCollectionViewSource _viewSourceLocalBaseStations;
        private CustomPivotCollectionViewSource _viewSourceOtherBaseStations;

        [ImportingConstructor]
        public TelemetryFilterEditViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
            : base()
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;

            _sectors = new BindableCollection<SectionModel>();
            _viewSourceSectors = new CustomPivotCollectionViewSource() { Source = _sectors };
            // Sorted by the models' OrderByField, which the change handlers set to the sector or
            // station name.
            _viewSourceSectors.SortDescriptions.Add(new SortDescription("OrderByField", ListSortDirection.Ascending));

            _baseStations = new BindableCollection<BaseStationModel>();

            _viewSourceLocalBaseStations = new CustomPivotCollectionViewSource() { Source = _baseStations };
            _viewSourceLocalBaseStations.SortDescriptions.Add(new SortDescription("OrderByField", ListSortDirection.Ascending));
            _viewSourceLocalBaseStations.Filter += (sender, args) => args.Accepted = (args.Item as BaseStationModel).IsLocal;

            _viewSourceOtherBaseStations = new CustomPivotCollectionViewSource() { Source = _baseStations };
            _viewSourceOtherBaseStations.SortDescriptions.Add(new SortDescription("OrderByField", ListSortDirection.Ascending));
            _viewSourceOtherBaseStations.Filter += (sender, args) => args.Accepted = !((args.Item as BaseStationModel).IsLocal);

            // Initialize runs with reload before the service events are attached. The first
            // snapshot is loaded directly, and the selection state is derived from the service's
            // current filter while monitoring writes are suppressed.
            Initialize(true);

            AttachToService(telemetryService);
        }

        #region Public Properties

        public bool CanNavigateTo
        {
            get { return true; }
        }

        public INavigationConductor Navigator { get; set; }

        public IEnumerable<FilterType> FilterTypes
        {
            get { return new[] { FilterType.BaseStations, FilterType.Sections, FilterType.Global }; }
        }

        public FilterType SelectedFilterType
        {
            get { return _selectedFilterType; }
            set
            {
                if (!Equals(_selectedFilterType, value))
                {
                    _selectedFilterType = value;
                    NotifyOfPropertyChange(() => SelectedFilterType);
                    NotifyOfPropertyChange(() => IsGlobalSupervisorFilter);
                    // The setter pushes to the service itself only when the new mode equals the
                    // enum's default value; most callers follow a mode change with their own
                    // UpdateMonitoring call.
                    if (_selectedFilterType == default(FilterType))
                        UpdateMonitoring();
                }
            }
        }

        public bool? SectionsSelections
        {
            get
            {
                // Tri-state value for a select-all box: false when no section is selected, true
                // when all are, null when some are. For example, 2 of 5 selected gives null. An
                // empty list gives false because the zero check comes first.
                var count = _sectors.Count(sector => sector.IsSelected);
                if (count == 0)
                    return false;
                if (count == _sectors.Count)
                    return true;
                return null;
            }
            set
            {
                // The lock stops each item's IsSelected change from notifying and updating
                // monitoring by itself; the notify and UpdateMonitoring below do it once for the
                // whole batch. The finally block clears the lock even if the update throws.
                _lockSectionsSelections = true;
                try
                {
                    // value.Value needs a non-null value. Setting true also switches the mode to
                    // Sections, both here and through OnSectionPropertyChanged for each item that
                    // becomes selected.
                    _sectors.ForEach(sector => sector.IsSelected = value.Value);
                    if (value.GetValueOrDefault())
                        SelectedFilterType = FilterType.Sections;
                    NotifyOfPropertyChange(() => SectionsSelections);
                    UpdateMonitoring();
                }
                finally
                {
                    _lockSectionsSelections = false;
                }
            }
        }

        public bool? BaseStationsSelections
        {
            get
            {
                // Same tri-state rule as SectionsSelections, applied to every base station, local
                // and remote.
                var count = _baseStations.Count(sector => sector.IsSelected);
                if (count == 0)
                    return false;
                if (count == _baseStations.Count)
                    return true;
                return null;
            }
            set
            {
                // Same batching as SectionsSelections. UpdateMonitoring then decides between Local
                // and Custom from the new selection; for example, selecting all while a remote
                // station exists gives Custom.
                _lockBaseStationsSelections = true;
                try
                {
                    _baseStations.ForEach(item => item.IsSelected = value.Value);
                    if (value.GetValueOrDefault())
                        SelectedFilterType = FilterType.BaseStations;
                    NotifyOfPropertyChange(() => BaseStationsSelections);
                    UpdateMonitoring();
                }
                finally
                {
                    _lockBaseStationsSelections = false;
                }
            }
        }

        public bool HasRemoteBaseStations
        {
            // True when the remote view holds at least one station, that is, one whose IsLocal is
            // false.
            get { return !_viewSourceOtherBaseStations.View.IsEmpty; }
        }

        public bool IsGlobalSupervisorFilter
        {
            get { return SelectedFilterType == FilterType.Global; }
            set
            {
                // Setting false only notifies. Global mode is left only by choosing another mode
                // or by selecting items.
                if (value)
                {
                    SelectedFilterType = FilterType.Global;
                    UpdateMonitoring();
                }
                NotifyOfPropertyChange(() => IsGlobalSupervisorFilter);
            }
        }

        public bool IsDefaultFilter
        {
            // Read from the service on each get; it is re-notified after every monitoring update
            // and after Initialize.
            get { return _telemetryService.MonitoringFilter.IsDefaultFilter(); }
        }

        public ICollectionView Sectors
        {
            get { return _viewSourceSectors.View; }
        }

        public ICollectionView BaseStations
        {
            get { return _viewSourceLocalBaseStations.View; }
        }

        public ICollectionView RemoteBaseStations
        {
            get { return _viewSourceOtherBaseStations.View; }
        }

        #endregion

        #region Public Methods

        public override void Dispose(bool disposing, bool disposed)
        {
            // Detaches the service events and unsubscribes every model still in the lists, so
            // neither the service nor the models keep handlers that point back to this view model.
            if (_telemetryService != null) DetachFromService(_telemetryService);
            _telemetryService = null;
            _serviceLocator = null;

            _sectors.ForEach((item) => item.PropertyChanged -= OnSectionPropertyChanged);
            _baseStations.ForEach(item => item.PropertyChanged -= OnBaseStationPropertyChanged);

            base.Dispose(disposing, disposed);
        }


        public void NavigateBack()
        {
            // Navigator must already be set, as the host conductor does in its constructor.
            Navigator.Back(this);
        }

        public void ResetFilter()
        {
            // The lock makes any UpdateMonitoring call raised during the reset return early, so
            // the reset is not overwritten from the old selections.
            _lockMonitoring = true;
            try
            {
                _telemetryService.MonitoringFilter.ResetToDefaultFilter();
            }
            finally
            {
                _lockMonitoring = false;
            }

            // Without reload the lists stay in place; only the mode and the selection flags are
            // derived again from the reset filter.
            Initialize(false);

            //Se necesario cambia la vista activa
            var contentView = this.GetView() as IFilterEditView;
            // The view may not exist yet. If it does, it switches to the pane for the mode that
            // Initialize just set.
            if (contentView != null) contentView.ActivateViewFor(SelectedFilterType);

            // Published asynchronously through an event aggregator resolved at call time, the same
            // way UpdateMonitoring publishes.
            Invoke.Async(() => _serviceLocator.Resolve<IEventAggregator>().Publish(new TelemetryFilterChangeMessage()));
        }

        #endregion

        #region Base Class Overrides

        /// <summary>
        /// Called when an attached view's Loaded event fires.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            //Se muestra el filtro para el estado actual
            var contentView = view as IFilterEditView;
            // Initialize may set the mode before any view exists, so the matching pane is shown
            // once the view loads.
            if (contentView != null) contentView.ActivateViewFor(SelectedFilterType);
        }

        /// <summary>Called when activating.</summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            // GetView is called before the notification; its return value is not used.
            this.GetView();
            NotifyOfPropertyChange(String.Empty);
        }

        #endregion

        #region Private Methods

        private void Initialize(bool reload)
        {
            // Every selection write below would otherwise reach UpdateMonitoring and write back
            // into the same filter it is being loaded from.
            _lockMonitoring = true;
            try
            {

                if (reload)
                {
                    try
                    {
                        // Clearing both lists first lets the replayed Add events below rebuild
                        // them from scratch.
                        _sectors.Clear();
                        _baseStations.Clear();
                        //Agrega el item que representa los que no están asignados a ninguna sección
                        AddSector(new SectionModel
                        {
                            Id = TelemetryService.UnassignedSectorId,
                            Name = Properties.Resources.TelemetrySectorNameUnassigned,
                            IsSelected = _telemetryService.MonitoringFilter.MonitoredSectors.Any(monitored => monitored.Id == TelemetryService.UnassignedSectorId)
                        });

                        // The service's current sectors and base stations are replayed through the
                        // change handlers as one Add event each. The same duplicate check and
                        // initial selection rules therefore apply as for live updates, and the
                        // unassigned item added above is matched against MonitoredSectors by its
                        // fixed id in the same way.
                        TelemetryServiceOnSectorsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, _telemetryService.Sectors.ToList()));
                        TelemetryServiceOnNodeBaseStationsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, _telemetryService.BaseStations.ToList()));
                    }
                    catch
                    {

                    }
                }

                //Actualiza los estados de selección
                switch (_telemetryService.MonitoringFilter.FilterType)
                {
                    // Local means base-station mode with exactly the local stations selected,
                    // which is the pattern UpdateMonitoringForBaseStations maps back to Local.
                    case ViewStateType.Local:
                        SelectedFilterType = FilterType.BaseStations;
                        _sectors.ForEach((sector) => sector.IsSelected = false);
                        _baseStations.ForEach(station => station.IsSelected = station.IsLocal);
                        break;
                    case ViewStateType.Custom:
                        // Custom mode with any monitored sector means Sections, otherwise
                        // BaseStations. The other list is cleared, and the chosen list keeps its
                        // current IsSelected values.
                        SelectedFilterType = _telemetryService.MonitoringFilter.MonitoredSectors.Any() ? FilterType.Sections : FilterType.BaseStations;
                        if (SelectedFilterType == FilterType.BaseStations)
                            _sectors.ForEach((sector) => sector.IsSelected = false);
                        else _baseStations.ForEach(station => station.IsSelected = false);
                        break;
                    case ViewStateType.Global:
                        // Global mode clears both lists.
                        SelectedFilterType = FilterType.Global;
                        _baseStations.ForEach(station => station.IsSelected = false);
                        _sectors.ForEach((sector) => sector.IsSelected = false);
                        break;
                }

                NotifyOfPropertyChange(() => IsDefaultFilter);
            }
            finally
            {
                _lockMonitoring = false;
            }
        }



        private void AddSector(SectionModel section)
        {
            // Each model is subscribed before it enters the list so that its selection changes
            // feed back into monitoring; RemoveSector undoes both steps.
            section.PropertyChanged += OnSectionPropertyChanged;
            _sectors.Add(section);
        }

        private void RemoveSector(SectionModel section)
        {
            section.PropertyChanged -= OnSectionPropertyChanged;
            _sectors.Remove(section);
        }

        private void InvalidateSectionsSelections()
        {
            // Skipped while the bulk setter runs, because that setter notifies and updates once by
            // itself.
            if (!_lockSectionsSelections)
            {
                NotifyOfPropertyChange(() => SectionsSelections);
                UpdateMonitoring();
            }
        }

        private void OnSectionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                // Selecting any section switches to Sections mode before monitoring updates, so
                // UpdateMonitoring takes the sections branch. Deselecting leaves the mode
                // unchanged.
                if ((sender as SectionModel).IsSelected)
                    SelectedFilterType = FilterType.Sections;
                InvalidateSectionsSelections();
            }
        }

        private void AddBaseStation(BaseStationModel baseStation)
        {
            baseStation.PropertyChanged += OnBaseStationPropertyChanged;
            _baseStations.Add(baseStation);
        }

        private void RemoveBaseStation(BaseStationModel baseStation)
        {
            baseStation.PropertyChanged -= OnBaseStationPropertyChanged;
            _baseStations.Remove(baseStation);
        }

        private void InvalidateBaseStationsSelections()
        {
            if (!_lockBaseStationsSelections)
            {
                NotifyOfPropertyChange(() => BaseStationsSelections);
                UpdateMonitoring();
            }
        }

        private void OnBaseStationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                // Same rule as for sections: a newly selected station forces BaseStations mode
                // before monitoring updates.
                if ((sender as BaseStationModel).IsSelected)
                    SelectedFilterType = FilterType.BaseStations;
                InvalidateBaseStationsSelections();
            }
        }

        private void UpdateMonitoring()
        {
            // Suppressed during loads, resets and the clearing of the other list inside this
            // method.
            if (_lockMonitoring) return;

            var hasChanged = false;
            var oldState = _telemetryService.MonitoringFilter.FilterType;
            switch (SelectedFilterType)
            {
                case FilterType.Global:
                    // Global mode writes only the mode. Both lists are then cleared under the lock
                    // so the nested setters do not call back into this method.
                    _telemetryService.MonitoringFilter.FilterType = ViewStateType.Global;
                    _lockMonitoring = true;
                    try
                    {
                        BaseStationsSelections = false;
                        SectionsSelections = false;
                    }
                    finally
                    {
                        _lockMonitoring = false;
                    }
                    break;

                case FilterType.BaseStations:
                    // Base-station mode syncs the stations and then clears the section checkboxes;
                    // the service's sector set is already cleared inside
                    // UpdateMonitoringForBaseStations.
                    hasChanged = UpdateMonitoringForBaseStations();
                    _lockMonitoring = true;
                    try
                    {
                        SectionsSelections = false;
                    }
                    finally
                    {
                        _lockMonitoring = false;
                    }
                    break;

                case FilterType.Sections:
                    // Mirror of the base-station branch: sync sections, then clear the station
                    // checkboxes under the lock.
                    hasChanged = UpdateMonitoringForSections();
                    _lockMonitoring = true;
                    try
                    {
                        BaseStationsSelections = false;
                    }
                    finally
                    {
                        _lockMonitoring = false;
                    }
                    break;
            }

            //Notifica el cambio de monitoreo
            hasChanged = hasChanged || (oldState != _telemetryService.MonitoringFilter.FilterType);
            // A change of mode alone is also reported, for example Custom to Global with no change
            // to either set.
            if (hasChanged)
            {
                Invoke.Async(() => _serviceLocator.Resolve<IEventAggregator>().Publish(new TelemetryFilterChangeMessage()));
            }

            NotifyOfPropertyChange(() => IsDefaultFilter);
        }

        private bool UpdateMonitoringForBaseStations()
        {
            var hasChanged = false;
            var oldState = _telemetryService.MonitoringFilter.FilterType;

            // The result is Local when every local station is selected and no remote one is. For
            // example, with locals A and B and remote C, selecting A and B gives Local, while
            // selecting only A, or also C, gives Custom. With no stations at all, All returns
            // true, so the result is Local.
            if (_baseStations.All(station => (station.IsLocal && station.IsSelected) ||
                                         (!station.IsLocal && !station.IsSelected)))
            {
                _telemetryService.MonitoringFilter.FilterType = ViewStateType.Local;

            }
            else
            {
                _telemetryService.MonitoringFilter.FilterType = ViewStateType.Custom;
                // The monitored set is copied first because RemoveMonitoring changes it while it
                // is being walked. Stations that are no longer selected are dropped.
                foreach (var item in _telemetryService.MonitoringFilter.MonitoredBaseStations.ToList())
                {
                    var baseStation = _baseStations.Where(station => station.IsSelected).Any(station => station.Id == item.Id);
                    if (!baseStation)
                    {
                        _telemetryService.MonitoringFilter.RemoveMonitoring(item);
                        hasChanged = true;
                    }
                }
                // Every selected station found in the service is added again, so hasChanged
                // becomes true whenever any station is selected.
                foreach (var item in _baseStations.Where(station => station.IsSelected))
                {
                    var baseStation = _telemetryService.BaseStations.FirstOrDefault(station => station.Id == item.Id);
                    if (baseStation != null)
                    {
                        _telemetryService.MonitoringFilter.AddMonitoring(baseStation);
                        hasChanged = true;
                    }
                }
            }

            // Sections and base stations exclude each other: moving to stations drops any
            // monitored sectors.
            if (_telemetryService.MonitoringFilter.MonitoredSectors.Any())
            {
                hasChanged = true;
                _telemetryService.MonitoringFilter.ClearSectors();
            }

            return hasChanged || (oldState != _telemetryService.MonitoringFilter.FilterType);
        }

        private bool UpdateMonitoringForSections()
        {
            var hasChanged = false;
            var oldState = _telemetryService.MonitoringFilter.FilterType;

            // Sections mode is always stored as Custom.
            _telemetryService.MonitoringFilter.FilterType = ViewStateType.Custom;
            foreach (var item in _telemetryService.MonitoringFilter.MonitoredSectors.ToList())
            {
                // Monitored sectors whose id is no longer selected in the list are removed from
                // the filter.
                var section = _sectors.Where(sector => sector.IsSelected).Where(sector => sector.Id == item.Id).Any();
                if (!section)
                {
                    _telemetryService.MonitoringFilter.RemoveMonitoring(item);
                    hasChanged = true;
                }
            }
            foreach (var item in _sectors.Where(sector => sector.IsSelected))
            {
                // The unassigned item is rebuilt as a new Sector with the fixed id. Other ids are
                // looked up in the service's sectors and skipped if they are not found.
                var sector = item.Id == TelemetryService.UnassignedSectorId
                    ? new Sector { Id = TelemetryService.UnassignedSectorId, Name = Properties.Resources.TelemetrySectorNameUnassigned }
                    : _telemetryService.Sectors.FirstOrDefault(sec => sec.Id == item.Id);
                if (sector != null)
                {
                    _telemetryService.MonitoringFilter.AddMonitoring(sector);
                    hasChanged = true;
                }
            }

            // Moving to sections drops any monitored base stations, keeping the two sets
            // exclusive.
            if (_telemetryService.MonitoringFilter.MonitoredBaseStations.Any())
            {
                hasChanged = true;
                _telemetryService.MonitoringFilter.ClearBaseStations();
            }

            return hasChanged || (oldState != _telemetryService.MonitoringFilter.FilterType);
        }

        private void AttachToService(ITelemetryService telemetryService)
        {
            // Subscribed after the first load, which used these same handlers directly.
            telemetryService.SectorsChanged += TelemetryServiceOnSectorsChanged;
            telemetryService.NodeBaseStationsChanged += TelemetryServiceOnNodeBaseStationsChanged;
        }

        private void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.SectorsChanged -= TelemetryServiceOnSectorsChanged;
            telemetryService.NodeBaseStationsChanged -= TelemetryServiceOnNodeBaseStationsChanged;
        }

        private void TelemetryServiceOnSectorsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs args)
        {
            // Add inserts only ids not already present, so replays and repeated events create no
            // duplicates. The initial IsSelected comes from the filter's monitored sectors.
            if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems != null)
            {
                args.NewItems.Cast<ISector>().ForEach(sector =>
                {
                    var existing = _sectors.FirstOrDefault(item => item.Id == sector.Id);
                    if (existing == null)
                    {
                        AddSector(new SectionModel
                        {
                            Id = sector.Id,
                            Name = sector.Name,
                            OrderByField = sector.Name,
                            IsSelected = _telemetryService.MonitoringFilter.MonitoredSectors.Any(monitored => monitored.Id == sector.Id)
                        });
                    }
                });
            }
            else if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
            {
                // Remove matches by id and unsubscribes through RemoveSector. Other actions change
                // no items.
                args.OldItems.Cast<ISector>().ForEach(sector =>
                {
                    var existing = _sectors.FirstOrDefault(item => item.Id == sector.Id);
                    if (existing != null)
                    {
                        RemoveSector(existing);
                    }
                });

            }

            // After any event the tri-state is re-notified and monitoring is updated, unless a
            // bulk setter is running.
            InvalidateSectionsSelections();
        }

        private void TelemetryServiceOnNodeBaseStationsChanged(ITelemetryNode sender, NotifyCollectionChangedEventArgs args)
        {
            // Same id-based duplicate check as for sectors. IsLocal is fixed when the model is
            // created, from the service's answer, and it decides which of the two views shows the
            // station.
            if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems.Count > 0)
            {
                args.NewItems.Cast<IBaseStation>().ForEach(baseStation =>
                {
                    var baseStationExists = (_baseStations.FirstOrDefault(item => item.Id == baseStation.Id) != null);
                    if (!baseStationExists)
                    {
                        // MachineName is filled only for virtual base stations; all others get
                        // null.
                        var virtualBaseStation = baseStation as IVirtualBaseStation;
                        AddBaseStation(new BaseStationModel
                        {
                            Id = baseStation.Id,
                            Name = baseStation.Name,
                            MachineName = virtualBaseStation?.MachineName,
                            OrderByField = baseStation.Name,
                            IsLocal = _telemetryService.IsLocalBaseStation(baseStation),
                            IsSelected = _telemetryService.MonitoringFilter.MonitoredBaseStations.Any(monitored => monitored.Id == baseStation.Id)
                        });
                    }
                });
            }
            else if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems.Count > 0)
            {
                args.OldItems.Cast<IBaseStation>().ForEach(baseStation =>
                {
                    var item = _baseStations.FirstOrDefault(station => station.Id == baseStation.Id);
                    if (item != null)
                    {
                        RemoveBaseStation(item);
                    }
                });
            }

            // As with sectors, the tri-state and monitoring are refreshed after any event unless
            // the bulk setter holds its lock.
            InvalidateBaseStationsSelections();
        }

        #endregion
    }

}
