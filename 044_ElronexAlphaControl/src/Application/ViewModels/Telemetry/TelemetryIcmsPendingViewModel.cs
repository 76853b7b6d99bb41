/*
 * Shows a tile for each AlphaScout ICM that is not logged on, and asks the UI to go back to
 * monitoring once none are pending. Tiles live in a BindableCollection, seen through a view source
 * that sorts by OrderByField and filters through ViewSourceOnFilter. The list is seeded from
 * IcmsPending in the constructor and then kept current by the service's IcmChanged and
 * BaseStationIcmsChanged events, both of which add tiles through UpdateItem. Settings, filter and
 * app-bar messages arrive through the event aggregator. Dispose unsubscribes from it, detaches
 * from the service and disposes every tile.
 */
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Messages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using Elronex.Library.Exceptions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// Data provider for a pending tile; it differs from its base only in how items are filtered.
    /// </summary>
    internal class TelemetryMonitoringPendingIcmDataProvider : TelemetryMonitoringSingleIcmDataProvider
    {
        public TelemetryMonitoringPendingIcmDataProvider(ITelemetryService telemetryService, IIcm icm)
            : base(telemetryService, icm)
        {
        }

        protected override IEnumerable<IIcm> FilterItems(ITelemetryMonitoringFilter filter, IEnumerable<IIcm> items)
        {
            // With no filter, every item passes; otherwise the filter is applied with false as its
            // second argument. ViewSourceOnFilter hides a tile whose provider yields nothing.
            return filter != null ? filter.Apply(items, false) : items;
        }
    }

    [Export(typeof(TelemetryIcmsPendingViewModel))]
    public class TelemetryIcmsPendingViewModel : ViewModelBase,
        IHandle<SettingsChangedMessage>,
        IHandle<TelemetryFilterChangeMessage>,
        IHandle<CanShowAppBarButtonMessage>

    {
        private readonly IServiceLocator _serviceLocator;
        private ITelemetryService _telemetryService;

        private PressureScale _pressureUnits;
        private DisplayTimerType _displayTimerType;
        private TelemetryIcmPendingContextViewModel _contextViewModel;
        private IObservableCollection<ITelemetryMonitoringItemViewModel> _items;
        private CustomPivotCollectionViewSource _viewSource;

        private IEventAggregator Messenger { get { return _serviceLocator.Resolve<IEventAggregator>(); } }

        [ImportingConstructor]
        public TelemetryIcmsPendingViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;
            // Created with no ICM; SetContextViewModelFor opens it on a tile later.
            _contextViewModel = new TelemetryIcmPendingContextViewModel(null, _serviceLocator, _telemetryService);

            // Settings load before any tile is built, because GetInitValues passes the display
            // timer type into each tile.
            LoadSettings();

            _items = new BindableCollection<ITelemetryMonitoringItemViewModel>();
            _viewSource = new CustomPivotCollectionViewSource
            {
                Source = _items
            };

            // Sorting and the filter are set up before existing ICMs are added, so seeded tiles
            // are ordered and filtered like later ones.
            _viewSource.SortDescriptions.Add(new SortDescription("OrderByField", ListSortDirection.Ascending));

            _viewSource.Filter += ViewSourceOnFilter;

            AttachToService(telemetryService);
            Messenger.Subscribe(this);
            // UpdateItem skips ICMs that already have a tile, so an ICM reported both here and by
            // an event gets only one tile.
            _telemetryService.IcmsPending.ForEach(UpdateItem);

            _pressureUnits = _serviceLocator.Resolve<IGlobalSettingMapper>().PressureScale;

            base.DisplayName = Properties.Resources.TelemetryPendingAlphaScoutsHeader;
        }

        public object ContextViewModel { get { return _contextViewModel; } }
        public ICollectionView Items { get { return _viewSource.View; } }
        public object EditViewModel { get; private set; }

        public override void Dispose(bool disposing, bool disposed)
        {
            // Unsubscribing and detaching happen only on the first disposal; tiles and the context
            // popup are disposed either way.
            if (!disposed)
            {
                Messenger.Unsubscribe(this);
            }

            if (!disposed && _telemetryService != null)
            {
                DetachFromService(_telemetryService);
            }

            _items.ForEach(item => item.Dispose());
            _items.Clear();

            TypeExtensions.SafeDispose(ref _contextViewModel);

            _telemetryService = null;

            base.Dispose(disposing, disposed);
        }

        public void SetContextViewModelFor(object itemForContext)
        {
            if (_contextViewModel == null)
                return;

            // A null item closes the popup; objects that are not monitoring tiles are ignored.
            if (itemForContext == null)
            {
                _contextViewModel.Close();
            }
            else
            {
                var itemVm = itemForContext as ITelemetryMonitoringItemViewModel;
                if (itemVm != null)
                    _contextViewModel.Open(itemVm);
            }
        }

        #region Messages
        public void Handle(CanShowAppBarButtonMessage message)
        {
            // Search, Filter, List and Cards are allowed; for any other button, CanShow is left as
            // the sender set it.
            switch (message.Button)
            {
                case AppBarButton.Search:
                case AppBarButton.Filter:
                case AppBarButton.List:
                case AppBarButton.Cards:
                    message.CanShow = true;
                    break;
            }
        }

        public void Handle(TelemetryFilterChangeMessage message)
        {
            // Each tile is invalidated before the view refreshes, so the refresh, which reruns
            // ViewSourceOnFilter, sees the new filter.
            _items.ForEach(item => item.Invalidate());
            _viewSource.View.Refresh();
        }

        public void Handle(SettingsChangedMessage message)
        {
            // Existing tiles keep the timer type they were created with; only tiles built
            // afterwards through GetInitValues get the new one.
            var settingsMapper = _serviceLocator.Resolve<IGlobalSettingMapper>();
            _pressureUnits = settingsMapper.PressureScale;
            _displayTimerType = settingsMapper.DisplayTimerType;
        }
        #endregion

        #region Private
        private void AttachToService(ITelemetryService telemetryService)
        {
            telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
        }

        private void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;
        }

        private void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            // Checked with useVisibilityFilter false. An ICM that fails IsMonitored causes no tile
            // change and no view update.
            if (!_telemetryService.MonitoringFilter.IsMonitored(sender, useVisibilityFilter: false))
                return;

            // Only a LogonState change can add or remove a tile. For example, an AlphaScout that
            // becomes LoggedOn loses its tile, and if IcmsPending is then empty, the monitoring
            // view is requested.
            if (e.PropertyName == "LogonState")
            {
                UpdateItem(sender);
                SwitchToMonitoringIfEmpty();
            }

            // Every monitored change, whatever the property, is passed to the view source's
            // Invalidate.
            if (_viewSource != null)
                _viewSource.Invalidate(sender, e);
        }

        private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // Added ICMs go through UpdateItem, which skips non-AlphaScouts and logged-on ones;
            // removed ICMs lose their tile by Id. Other actions change no tiles, but the empty
            // check below runs after every action.
            if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && args.NewItems.Count > 0)
            {
                args.NewItems.Cast<IIcm>().ForEach(UpdateItem);
            }
            else if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove && args.OldItems.Count > 0)
            {
                args.OldItems.Cast<IIcm>().ForEach(icm =>
                {
                    var item = _items.FirstOrDefault(i => i.Id == icm.Id);
                    if (item != null) _items.Remove(item);
                });
            }
            SwitchToMonitoringIfEmpty();
        }

        private void ViewSourceOnFilter(object sender, FilterEventArgs filterEventArgs)
        {
            var masterItem = filterEventArgs.Item as TelemetryMonitoringPendingIcmViewModel;
            // Items that are not pending-ICM tiles are always shown.
            if (masterItem == null)
            {
                filterEventArgs.Accepted = true;
                return;
            }

            var dataProvider = masterItem.DataProvider;
            // A pending tile is shown only while its data provider yields at least one ICM after
            // filtering.
            filterEventArgs.Accepted = dataProvider.Items.Any();
        }

        private void UpdateItem(IIcm icm)
        {
            // Only AlphaScouts get tiles; every other ICM type is ignored.
            if (!(icm is IAlphaScout handheld))
                return;

            if (handheld.LogonState == TelemetryStateIcmLogonState.LoggedOn)
            {
                // A logged-on AlphaScout is no longer pending, so any tile for it is removed and
                // disposed, and nothing is added.
                var getItem = _items.FirstOrDefault(item => item.Id == icm.Id);
                if (getItem != null)
                {
                    _items.Remove(getItem);
                    // A disposed tile can no longer be read, so a context popup showing it closes.
                    if (_contextViewModel.Icm == getItem) _contextViewModel.Close();
                    getItem.Dispose();
                }
                return;
            }

            // Tiles are keyed by Id, so repeated reports of the same pending ICM add a single
            // tile.
            if (_items.FirstOrDefault(item => item.Id == icm.Id) == null)
            {
                _items.Add(
                    new TelemetryMonitoringPendingIcmViewModel(
                        GetInitValues(),
                        new TelemetryMonitoringPendingIcmDataProvider(_telemetryService, icm)
                    ));
            }
        }

        private void SwitchToMonitoringIfEmpty()
        {
            // Checks the service's IcmsPending rather than the local tile list.
            if (!_telemetryService.IcmsPending.Any())
            {
                Messenger.Publish(new TelemetryShowMonitoringMessage());
            }
        }

        private void LoadSettings()
        {
            var settingsMapper = _serviceLocator.Resolve<IGlobalSettingMapper>();
            _pressureUnits = settingsMapper.PressureScale;
            _displayTimerType = settingsMapper.DisplayTimerType;
        }

        private ITelemetryMonitoringItemInitValues GetInitValues()
        {
            // Captures the current display timer type for a new tile.
            return new TelemetryMonitoringItemInitValues(_serviceLocator, _telemetryService, _displayTimerType);
        }

        #endregion
    }
}
