/*
 * Keeps a bindable list of monitoring tiles, one per team plus a single tile for ICMs that have no
 * team, and keeps it in step with the telemetry service by handling the service's change events.
 * The list is shown through a collection view source that sorts by OrderByField, hides tiles whose
 * ICMs the service's monitoring filter rejects, and groups by state or pressure according to the
 * grouping stored on the service. Event-aggregator messages open edit conductors in one
 * EditViewModel slot. Accept applies the active conductor's data and Cancel discards it, and both
 * then empty the slot. Dispose unhooks the handlers and disposes the tiles.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
  using AlphaControl.Application.Messages;
  using AlphaControl.Properties;
  using AlphaControl.Application.ViewModels.Telemetry.Popups;
  using AlphaControl.Application.ViewModels.Telemetry.Tiles;
  using AlphaControl.Domain.Messages;
  using AlphaControl.Domain.Mapper;
  using Caliburn.Micro;
  using A2.Core.Telemetry;
  using Library;
  using Library.Extensions;
  using Library.Measures;
  using AlphaService.Database;
  using AlphaService.Telemetry;
  using AlphaService.Telemetry.Devices;
  using AlphaService.Telemetry.Devices.Handhelds;
  using AlphaService.Telemetry.Devices.Peripherals;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.ComponentModel.Composition;
  using System.Linq;
  using System.Windows.Data;

  [Export(typeof(TelemetryMonitoringViewModel))]
  public class TelemetryMonitoringViewModel : ViewModelBase, ITelemetryMonitoringViewModel, IEditShell, Helper.IFilteringViewModel,
                                              IHandle<SettingsChangedMessage>,
                                              IHandle<TelemetryTeamNewMessage>, IHandle<TelemetryTeamEditMessage>, IHandle<TelemetryTeamOnlyEditMessage>, IHandle<TelemetryTeamEditMembersMessage>, IHandle<TelemetryTeamEditPressureMessage>, IHandle<TelemetryIncidentDataMessage>,
                                              IHandle<TelemetryPersonNewMessage>, IHandle<TelemetryTaskForAllMessage>, IHandle<TelemetrySectorNewMessage>,
                                              IHandle<TelemetryGroupByMessage>, IHandle<TelemetryIsGroupedByMessage>, IHandle<CanShowAppBarButtonMessage>, IHandle<TelemetryFilterChangeMessage>, IHandle<TelemetryShowFilterMessage>
  {
    #region Fields ================================================================================
    /// <summary>
    /// Resolved lazily through Messenger and for settings lookups; never replaced after
    /// construction.
    /// </summary>
    private readonly IServiceLocator                               _serviceLocator;
    /// <summary>
    /// Set to null at the end of Dispose, after the service events have been detached.
    /// </summary>
    private          ITelemetryService                             _telemetryService;
    private          PressureScale                                 _pressureUnits;
    /// <summary>
    /// Passed into the init values of each tile created after it is set. A SettingsChangedMessage
    /// updates it only for tiles created later.
    /// </summary>
    private          DisplayTimerType                              _displayTimerType;
    /// <summary>
    /// Context popup for one tile. It is disposed and nulled in Dispose, which is why
    /// SetContextViewModelFor checks it for null.
    /// </summary>
    private          TelemetryTeamContextViewModel                 _contextViewModel;
    /// <summary>
    /// Owned by this view model: every tile removed from it is disposed, and Dispose disposes the
    /// rest.
    /// </summary>
    private          IObservableCollection<ITelemetryMonitoringItemViewModel> _items;
    /// <summary>
    /// Wraps _items. Sorting, filtering and grouping are set on this source, and Items exposes its
    /// View.
    /// </summary>
    private          CustomPivotCollectionViewSource               _viewSource;
    #endregion

    #region Properties ============================================================================
    /// <summary>
    /// Resolved on every access rather than cached.
    /// </summary>
    private IEventAggregator Messenger { get { return this._serviceLocator.Resolve<IEventAggregator>(); } }
    #endregion

    #region Constructor ===========================================================================
    [ImportingConstructor]
    public TelemetryMonitoringViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
    {
      this._serviceLocator   = serviceLocator;
      this._telemetryService = telemetryService;
      // Created before any tiles exist; tiles are only added later, in Initialize and the service
      // handlers.
      this._contextViewModel = new TelemetryTeamContextViewModel(this, this._serviceLocator, this._telemetryService);

      // Must run before Initialize, because GetInitValues reads _displayTimerType for every tile
      // it builds.
      this.LoadSettings();

      this._items = new BindableCollection<ITelemetryMonitoringItemViewModel>();

      this._viewSource = new CustomPivotCollectionViewSource { Source = this._items };
      // Tiles are ordered by their OrderByField property, ascending, whatever order they were
      // added in.
      this._viewSource.SortDescriptions.Add(new SortDescription("OrderByField", ListSortDirection.Ascending));
      this._viewSource.Filter += this.ViewSourceOnFilter;
      // Handlers are hooked before Initialize, so service events raised while the list is being
      // filled also update it.
      this.AttachToService(telemetryService);
      this.Messenger.Subscribe(this);
      this.Initialize();
      // SetGrouping also writes the grouping back to the service. This applies the stored grouping
      // and keeps DisplayName consistent with it.
      this.SetGrouping(this._telemetryService.GroupedBy);
      this.DisplayName = this.GetDisplayNameForGrouping(this._telemetryService.GroupedBy);
    }
    #endregion

    #region Methods ===============================================================================
    /// <summary>
    /// Maps a grouping to the view headline. Values other than State and Pressure fall back to the
    /// ungrouped headline.
    /// </summary>
    private string GetDisplayNameForGrouping(TelemetryGrouping groupedBy)
    {
      switch (groupedBy)
      {
        case TelemetryGrouping.None:
          return Resources.TelemetryHeadline_TeamView;
        case TelemetryGrouping.State:
          return Resources.TelemetryHeadline_TeamView_ByStatus;
        case TelemetryGrouping.Pressure:
          return Resources.TelemetryHeadline_TeamView_ByPressure;
        default:
          return Resources.TelemetryHeadline_TeamView;
      }
    }

    /// <summary>
    /// Runs only once, while not yet disposed. Unsubscribing and detaching come first, so messages
    /// and service events stop reaching the handlers before the tiles they touch are disposed.
    /// ActivateEditViewModel(null) disposes an open editor when it is IDisposable.
    /// </summary>
    public override void Dispose(bool disposing, bool disposed)
    {
      if (!disposed)
      {
        this.Messenger.Unsubscribe(this);

        if (this._telemetryService != null)
          this.DetachFromService(this._telemetryService);

        this._items.ForEach(item => item.Dispose());
        this._items.Clear();
        TypeExtensions.SafeDispose(ref this._contextViewModel);
        this.ActivateEditViewModel(null);
        this._telemetryService = null;
      }

      base.Dispose(disposing, disposed);
    }

    /// <summary>
    /// A null argument closes the popup. An object that is not a monitoring tile is ignored and
    /// leaves the popup as it was.
    /// </summary>
    public void SetContextViewModelFor(object itemForContext)
    {
      if (this._contextViewModel == null) return;

      if (itemForContext == null)
      {
        this._contextViewModel.Close();
        return;
      }

      var item = itemForContext as ITelemetryMonitoringItemViewModel;
      if (item != null) this._contextViewModel.Open(item);
    }

    /// <summary>
    /// A tile whose Id is Guid.Empty publishes the details message with a null team. Otherwise the
    /// team is looked up in the service by Id, and nothing is published when no team matches.
    /// </summary>
    public void ShowTeamDetails(object teamObject)
    {
      var teamItem = teamObject as ITelemetryMonitoringItemViewModel;
      if (teamItem == null) return;

      if (teamItem.Id == Guid.Empty)
      {
        this.Messenger.Publish(new TelemetryShowTeamDetailsMessage(null));
        return;
      }

      var team = this._telemetryService.Teams.FirstOrDefault(it => it.Id == teamItem.Id);
      if (team == null) return;

      this.Messenger.Publish(new TelemetryShowTeamDetailsMessage(team));
    }

    /// <summary>
    /// Goes through the same handler as a TelemetryTeamNewMessage, so the button and the message
    /// open the same editor.
    /// </summary>
    public void AddTeam()
    {
      this.Handle(new TelemetryTeamNewMessage());
    }

    /// <summary>
    /// Returns early only when both the current and the new view model are null. Any other call,
    /// even one passing the same instance, disposes the current one first if it is IDisposable,
    /// then stores the new one. A new view model that is an IEditChild gets this shell as its
    /// EditShell.
    /// </summary>
    private void ActivateEditViewModel(object viewModel)
    {
      if (this.EditViewModel == viewModel)
        if (this.EditViewModel == null)
          return;

      var disposable = this.EditViewModel as IDisposable;
      if (disposable != null) disposable.Dispose();

      this.EditViewModel = viewModel;
      var editChild = this.EditViewModel as IEditChild;
      if (editChild != null) editChild.EditShell = this;

      this.NotifyOfPropertyChange(() => this.EditViewModel);
    }
    #endregion

    #region ITelemetryMonitoringViewModel =========================================================
    public object              ContextViewModel          { get { return this._contextViewModel; } }
    public object              EditViewModel             { get; private set; }
    /// <summary>
    /// The sorted, filtered and grouped view over _items, rather than the raw collection.
    /// </summary>
    public ICollectionView     Items                     { get { return this._viewSource.View; } }
    /// <summary>
    /// True only while the service reports zero ICMs and is not a replay. The team, sector and
    /// base-station handlers raise its change notification.
    /// </summary>
    public bool                CanShowStartupInfo        { get { return this._telemetryService.IcmCount == 0 && !(this._telemetryService is ITelemetryReplay); } }
    /// <summary>
    /// Read from the settings mapper on each access. SetGrouping uses it when it builds a pressure
    /// grouping.
    /// </summary>
    public PressureThresholdCompliance CurrentPressureThresholdCompliance => this._serviceLocator.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance;
    #endregion

    #region IFilteringViewModel ===================================================================
    /// <summary>
    /// Re-runs ViewSourceOnFilter for every tile in _items.
    /// </summary>
    public void RefreshFilter()
    {
      this._viewSource.View.Refresh();
    }
    #endregion

    #region IEditShell ============================================================================
    public void Cancel()
    {
      this.ActivateEditViewModel(null);
    }

    /// <summary>
    /// Applies whichever of the listed conductor types the current editor is. An editor of any
    /// other type, such as the incident-data conductor, is closed without applying. The finally
    /// block clears and disposes the editor even when ApplyData throws; the exception still
    /// propagates.
    /// </summary>
    public void Accept()
    {
      try
      {
        var editTeamConductor = this.EditViewModel as TelemetryTeamEditConductor;
        if (editTeamConductor != null) editTeamConductor.ApplyData();

        var editOnlyTeamConductor = this.EditViewModel as TelemetryTeamOnlyEditConductor;
        if (editOnlyTeamConductor != null) editOnlyTeamConductor.ApplyData();

        var editMembersConductor = this.EditViewModel as TelemetryTeamEditMembersConductor;
        if (editMembersConductor != null) editMembersConductor.ApplyData();

        var editPressureConductor = this.EditViewModel as TelemetryTeamEditPressureConductor;
        if (editPressureConductor != null) editPressureConductor.ApplyData();

        var editPersonConductor = this.EditViewModel as TelemetryPersonEditConductor;
        if (editPersonConductor != null) editPersonConductor.ApplyData();

        var editTaskConductor = this.EditViewModel as TelemetryTeamTaskForAllEditConductor;
        if (editTaskConductor != null) editTaskConductor.ApplyData();

        var editSectorConductor = this.EditViewModel as TelemetrySectorEditConductor;
        if (editSectorConductor != null) editSectorConductor.ApplyData();
      }
      finally
      {
        this.ActivateEditViewModel(null);
      }
    }
    #endregion

    #region IHandle ===============================================================================
    /// <summary>
    /// Opening the filter closes any open editor.
    /// </summary>
    public void Handle(TelemetryShowFilterMessage message)
    {
      this.ActivateEditViewModel(null);
    }

    /// <summary>
    /// Every tile is invalidated before the view re-runs the filter over them.
    /// </summary>
    public void Handle(TelemetryFilterChangeMessage message)
    {
      this._items.ForEach(item => item.Invalidate());
      this.RefreshFilter();
    }

    /// <summary>
    /// Marks the listed buttons as showable. For any other button CanShow is left as the message
    /// brought it.
    /// </summary>
    public void Handle(CanShowAppBarButtonMessage message)
    {
      switch (message.Button)
      {
        case AppBarButton.IncidentData:
        case AppBarButton.NewPerson:
        case AppBarButton.NewTeam:
        case AppBarButton.NewSector:
        case AppBarButton.TeamEditTask:
        case AppBarButton.TeamEditOrg:
          message.CanShow = true;
          break;
      }
    }

    /// <summary>
    /// Only the display timer type is re-read; _pressureUnits keeps the value loaded at
    /// construction.
    /// </summary>
    public void Handle(SettingsChangedMessage message)
    {
      var mapper = this._serviceLocator.Resolve<IGlobalSettingMapper>();
      this._displayTimerType = mapper.DisplayTimerType;
    }

    public void Handle(TelemetryIncidentDataMessage message)
    {
      this.ActivateEditViewModel(new TelemetryIncidentDataConductor(this._serviceLocator, this, this._telemetryService));
    }

    /// <summary>
    /// No team is passed, so this conductor is for a new team.
    /// </summary>
    public void Handle(TelemetryTeamNewMessage message)
    {
      this.ActivateEditViewModel(new TelemetryTeamEditConductor(new TelemetryTeamEditConductorFactory(this._serviceLocator, this._telemetryService),
                                                                this._serviceLocator,
                                                                this._telemetryService));
    }

    /// <summary>
    /// Opens a sector editor; like a new team, it gets no team argument.
    /// </summary>
    public void Handle(TelemetrySectorNewMessage message)
    {
      this.ActivateEditViewModel(new TelemetrySectorEditConductor(this._serviceLocator,
                                                                  this._telemetryService));
    }

    /// <summary>
    /// Opens a person editor; it gets no team argument.
    /// </summary>
    public void Handle(TelemetryPersonNewMessage message)
    {
      this.ActivateEditViewModel(new TelemetryPersonEditConductor(this._serviceLocator,
                                                                this._telemetryService));
    }

    /// <summary>
    /// Edits an existing team. A message without a team is ignored, and the current editor stays
    /// open.
    /// </summary>
    public void Handle(TelemetryTeamEditMessage message)
    {
      if (message.Team == null) return;
      this.ActivateEditViewModel(new TelemetryTeamEditConductor(new TelemetryTeamEditConductorFactory(this._serviceLocator, this._telemetryService),
                                                                this._serviceLocator,
                                                                this._telemetryService,
                                                                message.Team));
    }

    /// <summary>
    /// Same null guard as the full team editor, but opens the team-only conductor.
    /// </summary>
    public void Handle(TelemetryTeamOnlyEditMessage message)
    {
      if (message.Team == null) return;
      this.ActivateEditViewModel(new TelemetryTeamOnlyEditConductor(new TelemetryTeamOnlyEditConductorFactory(this._serviceLocator, this._telemetryService),
                                                                this._serviceLocator,
                                                                this._telemetryService,
                                                                message.Team));
    }

    /// <summary>
    /// A message without a team is ignored; otherwise it opens the members editor for that team.
    /// </summary>
    public void Handle(TelemetryTeamEditMembersMessage message)
    {
      if (message.Team == null) return;
      this.ActivateEditViewModel(new TelemetryTeamEditMembersConductor(new TelemetryTeamEditMembersConductorFactory(this._serviceLocator, this._telemetryService),
                                                                       this._serviceLocator,
                                                                       this._telemetryService,
                                                                       message.Team));
    }

    /// <summary>
    /// A message without a team is ignored; otherwise it opens the pressure editor for that team.
    /// </summary>
    public void Handle(TelemetryTeamEditPressureMessage message)
    {
      if (message.Team == null) return;
      this.ActivateEditViewModel(new TelemetryTeamEditPressureConductor(new TelemetryEditPressureConductorFactory(this._serviceLocator, this._telemetryService),
                                                                        this._serviceLocator,
                                                                        this._telemetryService,
                                                                        message.Team));
    }

    /// <summary>
    /// Opens a task editor covering all teams, so no team is passed.
    /// </summary>
    public void Handle(TelemetryTaskForAllMessage message)
    {
      this.ActivateEditViewModel(new TelemetryTeamTaskForAllEditConductor(new TelemetryTeamTaskForAllEditConductorFactory(this._serviceLocator, this._telemetryService),
                                                                          this._serviceLocator, this._telemetryService));
    }

    /// <summary>
    /// Applies the grouping, updates DisplayName, and announces the new headline. The announcement
    /// goes through the aggregator from IoC rather than through Messenger.
    /// </summary>
    public void Handle(TelemetryGroupByMessage message)
    {
      this.SetGrouping(message.GroupBy);
      this.DisplayName = this.GetDisplayNameForGrouping(message.GroupBy);

      var groupingChanged = new TelemetryHeadlineChangedMessage
      {
        NewHeadline = this.GetDisplayNameForGrouping(message.GroupBy)
      };

      IoC.Get<IEventAggregator>().Publish(groupingChanged);
    }

    /// <summary>
    /// Answers a query by looking at the first group description. For None the answer is whether
    /// there are no group descriptions at all. Other grouping values leave IsGroupedBy unchanged.
    /// </summary>
    public void Handle(TelemetryIsGroupedByMessage message)
    {
      switch (message.GroupBy)
      {
        case TelemetryGrouping.State:
          message.IsGroupedBy = this._viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryState;
          break;
        case TelemetryGrouping.Pressure:
          message.IsGroupedBy = this._viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryPressure;
          break;
        case TelemetryGrouping.None:
          message.IsGroupedBy = this._viewSource.GroupDescriptions.Count == 0;
          break;
      }
    }
    #endregion

    #region Telemetry Handling ====================================================================
    /// <summary>
    /// DetachFromService must remove exactly the handlers added here. Otherwise the service would
    /// keep calling into a disposed view model.
    /// </summary>
    private void AttachToService(ITelemetryService telemetryService)
    {
      telemetryService.PeripheralChanged += this.TelemetryServiceOnPeripheralChanged;
      telemetryService.IcmChanged += this.TelemetryServiceOnIcmChanged;
      telemetryService.IcmPeripheralsChanged += this.TelemetryServiceOnPeripheralsChanged;
      telemetryService.NodeBaseStationsChanged += this.TelemetryServiceOnNodeBaseStationsChanged;
      telemetryService.TeamsChanged += this.TelemetryServiceOnTeamsChanged;
      telemetryService.TeamIcmsChanged += this.TelemetryServiceOnTeamIcmsChanged;
      telemetryService.BaseStationIcmsChanged += this.TelemetryServiceOnBaseStationIcmsChanged;
      telemetryService.SectorTeamsChanged += this.TelemetryServiceOnSectorTeamsChanged;
    }

    private void DetachFromService(ITelemetryService telemetryService)
    {
      telemetryService.PeripheralChanged -= this.TelemetryServiceOnPeripheralChanged;
      telemetryService.IcmChanged -= this.TelemetryServiceOnIcmChanged;
      telemetryService.IcmPeripheralsChanged -= this.TelemetryServiceOnPeripheralsChanged;
      telemetryService.NodeBaseStationsChanged -= this.TelemetryServiceOnNodeBaseStationsChanged;
      telemetryService.TeamsChanged -= this.TelemetryServiceOnTeamsChanged;
      telemetryService.TeamIcmsChanged -= this.TelemetryServiceOnTeamIcmsChanged;
      telemetryService.BaseStationIcmsChanged -= this.TelemetryServiceOnBaseStationIcmsChanged;
      telemetryService.SectorTeamsChanged -= this.TelemetryServiceOnSectorTeamsChanged;
    }

    /// <summary>
    /// The monitoring check and the cylinder check run under the service read lock, and the view
    /// invalidation runs after the lock is released. An ICM with no cylinders, or one the filter
    /// rejects, causes no refresh.
    /// </summary>
    private void TelemetryServiceOnPeripheralsChanged(IIcm sender, NotifyCollectionChangedEventArgs args)
    {
      using (this._telemetryService.ReadLock.Acquire())
      {
        if (!this._telemetryService.MonitoringFilter.IsMonitored(sender, true) || !sender.Peripherals.OfType<ICylinder>().Any()) return;
      }
      
      this._viewSource.Invalidate(sender, null);
    }

    /// <summary>
    /// Only cylinder changes matter. The owning ICM is found by scanning all ICMs under the read
    /// lock. A cylinder that belongs to no ICM, or whose ICM is not monitored, is ignored.
    /// </summary>
    private void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
    {
      if (sender is ICylinder)
      {
        IIcm icm;
        using (this._telemetryService.ReadLock.Acquire())
        {
          icm = this._telemetryService.Icms.FirstOrDefault(it => it.Peripherals.Contains(sender));
        }
        
        if (icm == null || !this._telemetryService.MonitoringFilter.IsMonitored(icm, true)) return;
        this._viewSource.Invalidate(icm, args);
      }
    }

    /// <summary>
    /// For a LogonState change of an AlphaScout, the tile list is fixed first. Without a team, the
    /// unassigned tile is revalidated. With a team, the change is replayed as an Add to that team's
    /// ICMs, which creates the team tile if it is missing. LogonState changes skip the monitoring
    /// check and always invalidate the view. Other property changes invalidate it only for
    /// monitored ICMs.
    /// </summary>
    private void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "LogonState")
      {
        if (sender is IAlphaScout)
        {
          var team = this._telemetryService.GetTeamOfIcm(sender);
          if (team == null)
          {
            this.ValidateUnassignedItems();
          }
          else
          {
            this.TelemetryServiceOnTeamIcmsChanged(team, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new List<IIcm> { sender }));
          }
        }
      }
      else
      {
        if (!this._telemetryService.MonitoringFilter.IsMonitored(sender, true)) return;
      }

      this._viewSource.Invalidate(sender, e);
    }

    private void TelemetryServiceOnSectorTeamsChanged(ISector sector, NotifyCollectionChangedEventArgs args)
    {
      // A team counts as monitored when the filter keeps at least one of its ICMs. Only those
      // teams are passed on as added, so a team whose ICMs are all filtered out gets no tile here.
      Action<IEnumerable<ITeam>> addTeams = teams =>
      {
        var monitoredTeams = teams.Where(team => this._telemetryService.MonitoringFilter.Apply(this._telemetryService.GetIcmsOfTeam(team), true).Any()).ToList();
        if (monitoredTeams.Any())
        {
          this.TelemetryServiceOnTeamsChanged(null,
                                              new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                                                                                   monitoredTeams));
        }
      };

      using (this._telemetryService.ReadLock.Acquire())
      {
        // Only added entries are handled, and addTeams, including the tile creation it triggers,
        // runs inside the read lock. Removed entries lead only to the unassigned-tile check and
        // the filter refresh below.
        if (args.NewItems != null) addTeams(this.GetTeams(args.NewItems));
      }

      this.ValidateUnassignedItems();
      this.RefreshFilter();
      this.NotifyOfPropertyChange(() => this.CanShowStartupInfo);
    }

    /// <summary>
    /// On Add, each new ICM is sorted into a tile. An ICM without a team makes sure the unassigned
    /// tile exists at index 0. An ICM with a team makes sure that team has a tile. On Remove, only
    /// the unassigned tile is revalidated, so team tiles stay. Other actions only raise
    /// CanShowStartupInfo.
    /// </summary>
    private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
    {
      this.NotifyOfPropertyChange(() => this.CanShowStartupInfo);

      if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems.Count > 0)
      {
        args.NewItems.Cast<IIcm>().ForEach(icm =>
                                           {
                                             var team = this._telemetryService.GetTeamOfIcm(icm);
                                             if (team == null)
                                             {
                                               if (this._items.OfType<TelemetryMonitoringUnassignedViewModel>().Any() == false)
                                               {
                                                 this._items.Insert(0, new TelemetryMonitoringUnassignedViewModel(this.GetInitValues(),
                                                                                                                  new TelemetryMonitoringUnassignedDataProvider(this._telemetryService)));
                                               }
                                             }
                                             else
                                             {
                                               if (this._items.OfType<TelemetryMonitoringTeamViewModel>().FirstOrDefault(item => item.Id == team.Id) == null)
                                               {
                                                 this._items.Add(new TelemetryMonitoringTeamViewModel(this.GetInitValues(),
                                                                                                      new TelemetryMonitoringTeamDataProvider(this._telemetryService,
                                                                                                                                              team)));
                                               }
                                             }
                                           });
      }
      else if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems.Count > 0)
      {
        this.ValidateUnassignedItems();
      }
    }

    /// <summary>
    /// Callers pass null as sender, and the handler does not use it. Added teams get a tile unless
    /// one with the same Id already exists, so replaying the same teams adds nothing.
    /// </summary>
    private void TelemetryServiceOnTeamsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs args)
    {
      if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems != null)
      {
        args.NewItems.Cast<ITeam>().ForEach(team =>
                                            {
                                              if (this._items.OfType<TelemetryMonitoringTeamViewModel>().FirstOrDefault(item => item.Id == team.Id) == null)
                                              {
                                                this._items.Add(new TelemetryMonitoringTeamViewModel(this.GetInitValues(),
                                                                                                     new TelemetryMonitoringTeamDataProvider(this._telemetryService,
                                                                                                                                             team)));
                                              }
                                            });
      }
      else if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
      {
        // Each removed team's tile is found by Id, taken out of the list, and then disposed.
        args.OldItems.Cast<ITeam>().ForEach(team =>
                                            {
                                              var item = this._items.FirstOrDefault(it => it.Id == team.Id);
                                              if (item != null)
                                              {
                                                this._items.Remove(item);
                                                // A disposed tile can no longer be read, so a context popup showing it closes.
                                                if (this._contextViewModel.Team == item) this._contextViewModel.Close();
                                                item.Dispose();
                                              }
                                            });
      }
      // Runs for every action, because a team change can leave ICMs with or without a team.
      this.ValidateUnassignedItems();
      this.NotifyOfPropertyChange(() => this.CanShowStartupInfo);
    }

    /// <summary>
    /// A station that is added or removed is replayed as a base-station ICM event with the same
    /// action and all of its ICMs. That adds or revalidates tiles just as single ICM changes would.
    /// Other actions are ignored.
    /// </summary>
    private void TelemetryServiceOnNodeBaseStationsChanged(ITelemetryNode sender, NotifyCollectionChangedEventArgs args)
    {
      if (args.Action == NotifyCollectionChangedAction.Add)
      {
        args.NewItems.Cast<IBaseStation>().ForEach(item =>
                                                   {
                                                     this.TelemetryServiceOnBaseStationIcmsChanged(item, 
                                                                                                   new NotifyCollectionChangedEventArgs(args.Action, item.Icms));
                                                   });
      }
      else if (args.Action == NotifyCollectionChangedAction.Remove)
      {
        args.OldItems.Cast<IBaseStation>().ForEach(item =>
                                                   {
                                                     this.TelemetryServiceOnBaseStationIcmsChanged(item,
                                                                                                   new NotifyCollectionChangedEventArgs(args.Action, item.Icms));
                                                   });
      }
    }

    /// <summary>
    /// Only Add can create a team tile; with any action the unassigned tile is revalidated
    /// afterwards.
    /// </summary>
    private void TelemetryServiceOnTeamIcmsChanged(ITeam sender, NotifyCollectionChangedEventArgs args)
    {
      if (args.Action == NotifyCollectionChangedAction.Add)
      {
        if (this._items.OfType<TelemetryMonitoringTeamViewModel>().FirstOrDefault(item => item.Id == sender.Id) == null)
        {
          this._items.Add(new TelemetryMonitoringTeamViewModel(this.GetInitValues(),
                                                               new TelemetryMonitoringTeamDataProvider(this._telemetryService, sender)));
        }
      }
      this.ValidateUnassignedItems();
      this.NotifyOfPropertyChange(() => this.CanShowStartupInfo);
    }

    /// <summary>
    /// Accepts a list of team Ids or of team objects. If the list holds any Guid, only the Ids are
    /// used and team objects in it are ignored. For example, {g1, teamB} yields just the team whose
    /// Id is g1. Either way, only teams still present in the service are returned.
    /// </summary>
    private IEnumerable<ITeam> GetTeams(IList listWithIds)
    {
      var teamIds = listWithIds.OfType<Guid>().ToList();
      if (teamIds.Any())
        return this._telemetryService.Teams.Where(team => teamIds.Contains(team.Id)).ToList();

      var teams = listWithIds.OfType<ITeam>().ToList();
      return this._telemetryService.Teams.Where(teams.Contains).ToList();
    }
    #endregion

    /// <summary>
    /// Items that are neither a team tile nor the unassigned tile are always shown. A tile is shown
    /// while the monitoring filter keeps at least one ICM from its data provider. An empty team
    /// tile is hidden, not removed.
    /// </summary>
    private void ViewSourceOnFilter(object sender, FilterEventArgs filterEventArgs)
    {
      var teamViewModel = filterEventArgs.Item as TelemetryMonitoringTeamViewModel;
      var unassignedViewModel = teamViewModel == null ? filterEventArgs.Item as TelemetryMonitoringUnassignedViewModel : null;
      if (teamViewModel == null && unassignedViewModel == null)
      {
        filterEventArgs.Accepted = true;
        return;
      }

      ITelemetryMonitoringIcmDataProvider provider = teamViewModel != null ? (ITelemetryMonitoringIcmDataProvider)teamViewModel.DataProvider : unassignedViewModel.DataProvider;

      filterEventArgs.Accepted = this._telemetryService.MonitoringFilter.Apply(provider.Items, true).Any();
    }

    /// <summary>
    /// Returns early when the view is already grouped the requested way, which also skips the
    /// write-back to the service. None, or any other value, clears the grouping. A pressure
    /// grouping takes the threshold compliance current at that moment.
    /// </summary>
    private void SetGrouping(TelemetryGrouping groupedBy)
    {
      GroupDescription groupDescription = null;
      switch (groupedBy)
      {
        case TelemetryGrouping.State:
          if (this._viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryState)
            return;

          groupDescription = new GroupDescriptionTelemetryState();
          break;
        case TelemetryGrouping.Pressure:
          if (this._viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryPressure)
            return;

          groupDescription = new GroupDescriptionTelemetryPressure(this.CurrentPressureThresholdCompliance);
          break;
      }

      this._viewSource.GroupDescriptions.Clear();
      if (groupDescription != null) this._viewSource.GroupDescriptions.Add(groupDescription);

      this._telemetryService.GroupedBy = groupedBy;
    }

    /// <summary>
    /// Keeps the rule that the unassigned tile exists exactly when the service has ICMs without a
    /// team. It is inserted at index 0 and disposed when it is removed.
    /// </summary>
    private void ValidateUnassignedItems()
    {
      var unassignedItem = this._items.OfType<TelemetryMonitoringUnassignedViewModel>().FirstOrDefault();
      if (unassignedItem == null)
      {
        if (this._telemetryService.IcmsWithoutTeam.Any())
          this._items.Insert(0, new TelemetryMonitoringUnassignedViewModel(this.GetInitValues(), new TelemetryMonitoringUnassignedDataProvider(this._telemetryService)));
      }
      else
      {
        if (!this._telemetryService.IcmsWithoutTeam.Any())
        {
          this._items.Remove(unassignedItem);
          ((ITelemetryMonitoringItemViewModel)unassignedItem).Dispose();
        }
      }
    }

    /// <summary>
    /// Reads both settings once; only the timer type is refreshed by SettingsChangedMessage.
    /// </summary>
    private void LoadSettings()
    {
      var settings = this._serviceLocator.Resolve<IGlobalSettingMapper>();
      this._pressureUnits = settings.PressureScale;
      this._displayTimerType = settings.DisplayTimerType;
    }

    #region Initialize ============================================================================
    /// <summary>
    /// Treats all teams currently in the service as one Add, then checks the unassigned tile.
    /// Exceptions are swallowed, so construction continues with whatever tiles were added before
    /// the failure.
    /// </summary>
    private void Initialize()
    {
      try
      {
        this.TelemetryServiceOnTeamsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, this._telemetryService.Teams.ToList()));
        this.ValidateUnassignedItems();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Builds fresh init values for each tile, with the timer type current at creation time and
    /// this view model as the tile's filtering view model.
    /// </summary>
    private ITelemetryMonitoringItemInitValues GetInitValues()
    {
      return new TelemetryMonitoringItemInitValues(this._serviceLocator, this._telemetryService, this._displayTimerType)
               {
                 FilteringViewModel = this
               };
    }
    #endregion

    /// <summary>
    /// Explicit implementation that forwards to the base class notification.
    /// </summary>
    void IViewModelBase.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
    {
      this.NotifyOfPropertyChange(property);
    }
  }
}
