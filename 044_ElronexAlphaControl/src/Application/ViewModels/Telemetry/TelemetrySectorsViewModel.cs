/*
 * Shows the telemetry sectors as a sorted list of tiles, one per sector, plus an extra tile at the
 * top for ICMs that have no sector. The view source filters, groups and sorts that tile collection
 * for binding. The collection is built from the telemetry service's sectors at construction and
 * then kept in step with the service's sector, team and ICM events. Event-aggregator messages
 * drive grouping, app-bar button visibility, filter refreshes and the side editor. Only one editor
 * is active at a time, held in EditViewModel, and Cancel or Accept closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Data;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Interface;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaControl.Properties;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
  [Export(typeof(TelemetrySectorsViewModel))]
  public class TelemetrySectorsViewModel : ViewModelBase, IEditShell, IHandle<SettingsChangedMessage>, IHandle<TelemetrySectorNewMessage>, IHandle<TelemetrySectorEditMessage>, IHandle<TelemetryGroupByMessage>, IHandle<TelemetryIsGroupedByMessage>, IHandle<CanShowAppBarButtonMessage>, IHandle<TelemetryFilterChangeMessage>, IHandle<TelemetryShowFilterMessage>, IHandle<TelemetryIncidentDataMessage>
  {
    /// <summary>
    /// Read-only flag checked by the ICM and base-station handlers: when true, only ICMs that the
    /// service's monitoring filter accepts get invalidated or turned into tiles.
    /// </summary>
    private readonly bool ApplyLiveFiltering;
    private readonly IServiceLocator _serviceLocator;
    private ITelemetryService _telemetryService;
    private PressureScale _pressureUnits;
    private DisplayTimerType _displayTimerType;
    /// <summary>
    /// Resolved again from the service locator on every access, not cached.
    /// </summary>
    private IEventAggregator Messenger => _serviceLocator.Resolve<IEventAggregator>();
    private TelemetrySectorContextViewModel _contextViewModel;
    private IObservableCollection<ITelemetryMonitoringItemViewModel> _items;
    /// <summary>
    /// Wraps _items so the bound view gets sorting, grouping and filtering while _items stays the
    /// single owner of the tile view models.
    /// </summary>
    private CustomPivotCollectionViewSource _viewSource;

    /// <summary>
    /// The constructor's order matters: LoadSettings must run before any tile is built, because
    /// GetInitValues passes _displayTimerType to each tile. _items and _viewSource must exist
    /// before the service handlers are attached and Initialize fills them. SetGrouping comes last
    /// because it reads and changes _viewSource.GroupDescriptions.
    /// </summary>
    [ImportingConstructor]
    public TelemetrySectorsViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
    {
      _serviceLocator = serviceLocator;
      _telemetryService = telemetryService;
      _contextViewModel = new TelemetrySectorContextViewModel(this, _serviceLocator, _telemetryService);

      LoadSettings();

      _items = new BindableCollection<ITelemetryMonitoringItemViewModel>();
      _viewSource = new CustomPivotCollectionViewSource { Source = _items };
      _viewSource.SortDescriptions.Add(new SortDescription("OrderByField", ListSortDirection.Ascending));
      _viewSource.Filter += ViewSourceOnFilter;

      AttachToService(telemetryService);
      Messenger.Subscribe(this);
      DisplayName = Resources.TelemetryHeadline_SectorView;

      // Seeds one tile per existing sector, plus the unassigned tile if needed, by replaying the
      // service's current sectors as an Add event.
      Initialize();

      // Applies the grouping last stored on the service, so a Pressure grouping can be restored
      // here even though the GroupBy message handler never selects it.
      SetGrouping(_telemetryService.GroupedBy);
    }

    /// <summary>
    /// True only with no ICMs, no sectors and a live service rather than a replay. The handlers for
    /// sector and base-station changes raise its change notice.
    /// </summary>
    public bool CanShowStartupInfo
    {
      get { return _telemetryService.IcmCount == 0 && _telemetryService.SectorCount == 0 && !(_telemetryService is ITelemetryReplay); }
    }

    #region BindableProperties

    public object ContextViewModel { get { return _contextViewModel; } }
    public object EditViewModel { get; private set; }
    public ICollectionView Items => _viewSource.View;

    #endregion

    /// <summary>
    /// Unsubscribing and detaching run only on the first dispose. Tile disposal, context disposal
    /// and editor teardown run on every call.
    /// </summary>
    public override void Dispose(bool disposing, bool disposed)
    {
      if (!disposed)
      {
        Messenger.Unsubscribe(this);
      }

      if (!disposed && _telemetryService != null)
      {
        DetachFromService(_telemetryService);
      }

      // Each tile is disposed before the list is cleared, because the tiles are created here and
      // owned by this collection.
      _items.ForEach(item => item.Dispose());
      _items.Clear();

      TypeExtensions.SafeDispose(ref _contextViewModel);

      // Disposes whatever editor is open and clears EditViewModel.
      ActivateEditViewModel(null);

      _telemetryService = null;

      base.Dispose(disposing, disposed);
    }

    /// <summary>
    /// A null item closes the context panel. An object that is not a telemetry tile is ignored, and
    /// the panel stays as it is.
    /// </summary>
    public void SetContextViewModelFor(object itemForContext)
    {
      if (_contextViewModel == null) return;
      if (itemForContext == null)
      {
        _contextViewModel.Close();
        return;
      }
      var itemViewModel = itemForContext as ITelemetryMonitoringItemViewModel;
      if (itemViewModel != null) _contextViewModel.Open(itemViewModel);
    }

    public void ShowSectorDetails(object sectorObject)
    {
      var sectorItem = sectorObject as ITelemetryMonitoringItemViewModel;
      if (sectorItem == null) return;

      // The unassigned tile has no matching entry in Sectors, so a placeholder Sector carrying
      // only the unassigned id is built for it. Any other id not found in Sectors makes the method
      // return without changes.
      var sector = sectorItem.Id == TelemetryService.UnassignedSectorId
                     ? new AlphaService.Telemetry.Sector { Id = TelemetryService.UnassignedSectorId }
                     : _telemetryService.Sectors.FirstOrDefault(item => item.Id == sectorItem.Id);
      if (sector == null) return;

      // Resets the shared monitoring filter to exactly this one sector. With Custom type, no base
      // stations and no other sectors, the monitoring view shows only that sector's ICMs.
      _telemetryService.MonitoringFilter.FilterType = ViewStateType.Custom;
      _telemetryService.MonitoringFilter.ClearBaseStations();
      _telemetryService.MonitoringFilter.ClearSectors();
      _telemetryService.MonitoringFilter.AddMonitoring(sector);

      // Asks the rest of the application to switch to the monitoring view, which then reads the
      // filter set above.
      Messenger.Publish(new TelemetryShowMonitoringMessage());
    }

    public void AddSector()
    {
      Handle(new TelemetrySectorNewMessage());
    }

    /// <summary>
    /// Swaps the single active editor. The old one is disposed, and a new IEditChild gets this
    /// shell so it can call Cancel or Accept. Passing null closes the editor.
    /// </summary>
    private void ActivateEditViewModel(object viewModel)
    {
      // Returns only when both the current and the requested editor are null, so closing an
      // already closed editor raises no change notice.
      if ((EditViewModel == viewModel) && (EditViewModel == null)) return;

      var disposeViewModel = EditViewModel as IDisposable;
      if (disposeViewModel != null) disposeViewModel.Dispose();

      EditViewModel = viewModel;
      var child = EditViewModel as IEditChild;
      if (child != null) child.EditShell = this;

      NotifyOfPropertyChange(() => EditViewModel);
    }

    #region IEditShell
    public void Cancel() { ActivateEditViewModel(null); }

    /// <summary>
    /// The editor is closed in finally, so it is dropped even if ApplyData throws. The exception
    /// still reaches the caller. Editors other than the sector edit conductor are closed without
    /// applying anything.
    /// </summary>
    public void Accept()
    {
      try
      {
        var viewModel = EditViewModel as TelemetrySectorEditConductor;
        if (viewModel != null) viewModel.ApplyData();
      }
      finally
      {
        ActivateEditViewModel(null);
      }
    }

    public void Handle(TelemetryShowFilterMessage message)
    {
      ActivateEditViewModel(null);
    }

    /// <summary>
    /// A filter change can change every tile's content, so every tile is invalidated first and then
    /// the view is refreshed to re-run its sort and grouping.
    /// </summary>
    public void Handle(TelemetryFilterChangeMessage message)
    {
      _items.ForEach(item => item.Invalidate());
      _viewSource.View.Refresh();
    }

    /// <summary>
    /// This view hides the telemetry filter button and shows the group-by, teams and base-station
    /// buttons. For any other button CanShow is left unchanged, so another handler's answer stands.
    /// </summary>
    public void Handle(CanShowAppBarButtonMessage message)
    {
      switch (message.Button)
      {
        case AppBarButton.TelemetryShowTelemetryFilter:
          message.CanShow = false;
          break;
        case AppBarButton.TelemetryGroupByNone:
        case AppBarButton.TelemetryGroupByState:
        case AppBarButton.TelemetryShowTelemetryTeams:
        case AppBarButton.TelemetryShowTelemetryBaseStations:
          message.CanShow = true;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Only State grouping is supported here. Any other request, including Pressure, falls back to
    /// no grouping.
    /// </summary>
    public void Handle(TelemetryGroupByMessage message)
    {
      if (message.GroupBy == TelemetryGrouping.State)
      {
        SetGrouping(message.GroupBy);
      }
      else
      {
        SetGrouping(TelemetryGrouping.None);
      }
    }

    /// <summary>
    /// Answers the app bar's "is this grouping active" query from the first group description. None
    /// counts as active whenever state grouping is absent, so a restored Pressure grouping also
    /// reports None as true.
    /// </summary>
    public void Handle(TelemetryIsGroupedByMessage message)
    {
      switch (message.GroupBy)
      {
        case TelemetryGrouping.None:
          message.IsGroupedBy = !(_viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryState);
          break;
        case TelemetryGrouping.State:
          message.IsGroupedBy = _viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryState;
          break;
      }
    }

    /// <summary>
    /// Only the timer display type is re-read. GetInitValues uses it, so it affects tiles created
    /// after this message.
    /// </summary>
    public void Handle(SettingsChangedMessage message)
    {
      var mapper = _serviceLocator.Resolve<IGlobalSettingMapper>();

      _displayTimerType = mapper.DisplayTimerType;
    }

    /// <summary>
    /// Opens an empty sector editor. Any editor already open is disposed first.
    /// </summary>
    public void Handle(TelemetrySectorNewMessage message)
    {
      ActivateEditViewModel(new TelemetrySectorEditConductor(_serviceLocator, _telemetryService));
    }

    public void Handle(TelemetrySectorEditMessage message)
    {
      ActivateEditViewModel(new TelemetrySectorEditConductor(_serviceLocator, _telemetryService, message.Sector));
    }

    /// <summary>
    /// Passes this view model to the incident-data editor along with the service.
    /// </summary>
    public void Handle(TelemetryIncidentDataMessage message)
    {
      ActivateEditViewModel(new TelemetryIncidentDataConductor(_serviceLocator, this, _telemetryService));
    }
    #endregion

    #region Attach/Detach events InService

    /// <summary>
    /// The handlers below keep _items in step with the service. DetachFromService must remove the
    /// same five handlers.
    /// </summary>
    private void AttachToService(ITelemetryService telemetryService)
    {
      telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
      telemetryService.SectorsChanged += TelemetryServiceOnSectorsChanged;
      telemetryService.SectorTeamsChanged += TelemetryServiceOnSectorTeamsChanged;
      telemetryService.SectorIcmsChanged += TelemetryServiceOnSectorIcmsChanged;
      telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
    }

    private void DetachFromService(ITelemetryService telemetryService)
    {
      telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
      telemetryService.SectorsChanged -= TelemetryServiceOnSectorsChanged;
      telemetryService.SectorTeamsChanged -= TelemetryServiceOnSectorTeamsChanged;
      telemetryService.SectorIcmsChanged -= TelemetryServiceOnSectorIcmsChanged;
      telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;
    }

    /// <summary>
    /// Re-evaluates the changed ICM in the view source so its tile's sort or grouping can update.
    /// </summary>
    private void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs e)
    {
      if (ApplyLiveFiltering && !_telemetryService.MonitoringFilter.IsMonitored(sender, true)) return;
      _viewSource.Invalidate(sender, e);
    }

    /// <summary>
    /// Sector membership changes can arrive as lists of ICM ids or of ICM objects, and GetIcms
    /// resolves both. Both added and removed ICMs are invalidated, because either change moves them
    /// between this sector's tile and the unassigned one.
    /// </summary>
    private void TelemetryServiceOnSectorIcmsChanged(ISector sender, NotifyCollectionChangedEventArgs args)
    {
      var affectedIcms = new List<IIcm>();
      if (args.NewItems != null)
        affectedIcms.AddRange(ApplyLiveFiltering
                                ? _telemetryService.MonitoringFilter.Apply(GetIcms(args.NewItems), true)
                                : GetIcms(args.NewItems));
      if (args.OldItems != null)
        affectedIcms.AddRange(ApplyLiveFiltering
                                ? _telemetryService.MonitoringFilter.Apply(GetIcms(args.OldItems), true)
                                : GetIcms(args.OldItems));

      var viewModel = _items.OfType<TelemetryMonitoringSectorViewModel>().FirstOrDefault(item => item.Id == sender.Id);
      if (viewModel != null) viewModel.Invalidate();

      affectedIcms.ForEach(icm => _viewSource.Invalidate(icm, null));

      // An ICM added to or removed from a sector can make the unassigned tile necessary or empty.
      ValidateUnassignedItems();
    }

    private void TelemetryServiceOnSectorTeamsChanged(ISector sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
      var viewModel = _items.OfType<TelemetryMonitoringSectorViewModel>().FirstOrDefault(item => item.Id == sender.Id);
      if (viewModel != null) viewModel.Invalidate();
      ValidateUnassignedItems();
    }

    /// <summary>
    /// For each added ICM, this makes sure a tile exists for its sector. An ICM with no sector
    /// makes sure the unassigned tile exists at index 0, so a sector created elsewhere still gets a
    /// tile here. Removals only recheck the unassigned tile.
    /// </summary>
    private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
    {
      if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems.Count > 0)
      {
        (ApplyLiveFiltering ? _telemetryService.MonitoringFilter.Apply(args.NewItems.Cast<IIcm>(), true) : args.NewItems.Cast<IIcm>()).ForEach(icm =>
        {
          var sector = _telemetryService.GetSectorOfIcm(icm);

          if (sector == null)
          {
            if (!_items.Any<TelemetryMonitoringSectorViewModel>(viewModel => viewModel.Id == TelemetryService.UnassignedSectorId))
            {
              _items.Insert(0,
                            new TelemetryMonitoringSectorViewModel(GetInitValues(),
                                                                   new TelemetryMonitoringSectorUnassignedDataProvider(_telemetryService)));
            }
          }
          else if (_items.OfType<TelemetryMonitoringSectorViewModel>().FirstOrDefault(item => item.Id == sector.Id) == null)
          {
            _items.Add(new TelemetryMonitoringSectorViewModel(GetInitValues(),
                                                              new TelemetryMonitoringSectorDataProvider(_telemetryService, sector)));
          }
        });
      }
      else if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems.Count > 0)
      {
        // Removed ICMs may have been the last ones without a sector.
        ValidateUnassignedItems();
      }
      // Raised for every action, because the ICM count feeds the startup-info check.
      NotifyOfPropertyChange(() => CanShowStartupInfo);
    }

    /// <summary>
    /// Also used by Initialize, which passes a null sender. The sender is never read here, so that
    /// is allowed. Adding skips sectors that already have a tile, so replays and duplicate events
    /// create no second tile.
    /// </summary>
    private void TelemetryServiceOnSectorsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs args)
    {
      if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems != null)
      {
        args.NewItems.Cast<ISector>().ForEach(sector =>
        {
          if (_items.OfType<TelemetryMonitoringSectorViewModel>().FirstOrDefault(item => item.Id == sector.Id) == null)
          {
            _items.Add(new TelemetryMonitoringSectorViewModel(GetInitValues(),
                                                              new TelemetryMonitoringSectorDataProvider(_telemetryService, sector)));
          }
        });
      }
      else if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
      {
        args.OldItems.Cast<ISector>().ForEach(sector =>
        {
          // Matches on Id across every tile type in the collection, not only sector tiles.
          var viewModel = _items.FirstOrDefault(item => item.Id == sector.Id);
          if (viewModel != null) _items.Remove(viewModel);
        });
      }
      ValidateUnassignedItems();
      NotifyOfPropertyChange(() => CanShowStartupInfo);
    }

    #endregion

    /// <summary>
    /// Returns the service's current ICMs that are named in the list. If the list holds any Guid,
    /// matching is by ICM id. Otherwise its IIcm entries are matched against Icms. An ICM named in
    /// the list but no longer present in Icms is left out of the result.
    /// </summary>
    private IEnumerable<IIcm> GetIcms(IList listWithIds)
    {
      var guids = listWithIds.OfType<Guid>().ToList();
      if (guids.Any())
      {
        return _telemetryService.Icms.Where(icm => guids.Contains(icm.Id)).ToList();
      }

      var icms = listWithIds.OfType<IIcm>().ToList();
      return _telemetryService.Icms.Where(icms.Contains).ToList();
    }

    #region Helpers

    /// <summary>
    /// Accepts every tile.
    /// </summary>
    private void ViewSourceOnFilter(object sender, FilterEventArgs filterEventArgs)
    {
      filterEventArgs.Accepted = true;
    }

    private PressureThresholdCompliance CurrentPressureThresholdCompliance
    {
      get { return _serviceLocator.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance; }
    }

    /// <summary>
    /// Replaces any existing grouping with the requested one, or with no grouping for None or other
    /// values, and then stores the choice on the service. If the requested grouping is already
    /// first, the method returns early and the service is not written again.
    /// </summary>
    private void SetGrouping(TelemetryGrouping groupedBy)
    {
      GroupDescription groupDescription = null;

      switch (groupedBy)
      {
        case TelemetryGrouping.State:
          if (_viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryState) return;
          groupDescription = new GroupDescriptionTelemetryState();
          break;
        case TelemetryGrouping.Pressure:
          if (_viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryPressure) return;
          // The pressure grouping reads the compliance setting when it is built, so changing that
          // setting later does not alter this instance.
          groupDescription = new GroupDescriptionTelemetryPressure(CurrentPressureThresholdCompliance);
          break;
      }

      _viewSource.GroupDescriptions.Clear();
      if (groupDescription != null) _viewSource.GroupDescriptions.Add(groupDescription);

      _telemetryService.GroupedBy = groupedBy;
    }

    /// <summary>
    /// Keeps this rule: the unassigned tile exists, at index 0, exactly when the service reports
    /// ICMs without a sector. For example, if the last such ICM joins a sector, IcmsWithoutSector
    /// becomes empty and the tile is removed.
    /// </summary>
    private void ValidateUnassignedItems()
    {
      var unassignedItemViewModel =
        _items.OfType<TelemetryMonitoringSectorViewModel>().FirstOrDefault(viewModel => viewModel.Id == TelemetryService.UnassignedSectorId);
      if (unassignedItemViewModel == null)
      {
        if (_telemetryService.IcmsWithoutSector.Any())
        {
          _items.Insert(0,
                        new TelemetryMonitoringSectorViewModel(GetInitValues(),
                                                               new TelemetryMonitoringSectorUnassignedDataProvider(_telemetryService)));
        }
      }
      else if (!_telemetryService.IcmsWithoutSector.Any())
      {
        _items.Remove(unassignedItemViewModel);
      }
    }

    private void LoadSettings()
    {
      var mapper = _serviceLocator.Resolve<IGlobalSettingMapper>();

      _pressureUnits = mapper.PressureScale;
      _displayTimerType = mapper.DisplayTimerType;
    }

    /// <summary>
    /// Errors while seeding the initial tiles are swallowed, so construction finishes with whatever
    /// tiles were added before the failure.
    /// </summary>
    private void Initialize()
    {
      try
      {
        TelemetryServiceOnSectorsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, _telemetryService.Sectors.ToList()));
        ValidateUnassignedItems();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Each tile gets its own init-values object, built from the current timer display type.
    /// </summary>
    private ITelemetryMonitoringItemInitValues GetInitValues()
    {
      return new TelemetryMonitoringItemInitValues(_serviceLocator, _telemetryService, _displayTimerType);
    }
    #endregion
  }
}
