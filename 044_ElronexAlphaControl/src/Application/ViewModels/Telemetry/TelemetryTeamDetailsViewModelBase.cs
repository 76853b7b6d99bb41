/*
 * Base class for a telemetry team details view. It keeps a collection of monitoring item view
 * models and shows it through a sorted, filtered and optionally grouped view source. Grouping,
 * filter, settings and person-edit messages from the event aggregator are handled here, and Accept
 * and Cancel apply or discard the single active edit view model. The constructor subscribes to the
 * messenger; Dispose unsubscribes, detaches from the telemetry service and disposes the items.
 * Subclasses supply service detachment, grouping headlines and the reactions to ICM collection
 * changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Data;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public abstract class TelemetryTeamDetailsViewModelBase : ViewModelBase, IEditShell, ITelemetryTeamDetailsViewModel,
        IHandle<TelemetryFilterChangeMessage>,
        IHandle<TelemetryShowFilterMessage>,
        IHandle<TelemetryGroupByMessage>,
        IHandle<TelemetryIsGroupedByMessage>,
        IHandle<SettingsChangedMessage>,
        IHandle<TelemetryPersonEditMessage>,
        IHandle<CanShowAppBarButtonMessage>
    {
        /// <summary>
        /// Pressure scale and timer type are copied from the global settings by LoadSettings; a
        /// SettingsChangedMessage later refreshes only the timer type.
        /// </summary>
        protected PressureScale _pressureUnits;
        protected DisplayTimerType _displayTimerType;
        protected IObservableCollection<ITelemetryMonitoringItemViewModel> _items;
        protected TelemetryIcmContextViewModel _contextViewModel;
        protected readonly IServiceLocator _serviceLocator;
        protected ITelemetryService _telemetryService;
        protected CustomPivotCollectionViewSource _viewSource;

        public object EditViewModel { get; private set; }

        /// <summary>
        /// Resolved from the service locator on every access rather than stored.
        /// </summary>
        protected IEventAggregator Messenger
        {
            get
            {
                return _serviceLocator.Resolve<IEventAggregator>();
            }
        }

        public PressureThresholdCompliance CurrentPressureThresholdCompliance
        {
            get { return _serviceLocator.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance; }
        }

        public object ContextViewModel
        {
            get { return _contextViewModel; }
        }

        public ICollectionView Items
        {
            get { return _viewSource.View; }
        }

        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "Argument Checked.")]
        protected TelemetryTeamDetailsViewModelBase
        (IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;

            // Settings are read before the collection exists, so the stored timer type is set
            // before any item is created.
            LoadSettings();

            _items = new BindableCollection<ITelemetryMonitoringItemViewModel>();
            _viewSource = new CustomPivotCollectionViewSource
            {
                Source = _items
            };
            // Items are ordered ascending by their OrderByField property, and each item passes
            // through ViewSourceOnFilter before it is shown.
            _viewSource.SortDescriptions.Add(new SortDescription("OrderByField", ListSortDirection.Ascending));
            _viewSource.Filter += ViewSourceOnFilter;

            // Subscribing after the view source is built matters because the message handlers use
            // _viewSource.
            Messenger.Subscribe(this);

            // The context view model gets this instance, so it is created last, once the
            // collection and subscription are in place.
            _contextViewModel = new TelemetryIcmContextViewModel(this, serviceLocator, _telemetryService);
        }

        public void Cancel()
        {
            ActivateEditViewModel(null);
        }

        /// <summary>
        /// Whichever of the three conductor types is active applies its data. The finally block
        /// closes and disposes the editor even when ApplyData throws.
        /// </summary>
        public void Accept()
        {
            try
            {
                var conductor = EditViewModel as TelemetryTeamEditConductor;
                if (conductor != null)
                {
                    conductor.ApplyData();
                }

                var pc = EditViewModel as TelemetryPersonEditConductor;
                if (pc != null)
                {
                    pc.ApplyData();
                }

                var ppc = EditViewModel as TelemetryIcmEditPressureConductor;
                if (ppc != null)
                {
                    ppc.ApplyData();
                }
            }
            finally
            {
                ActivateEditViewModel(null);
            }
        }

        public void RefreshFilter()
        {
            _viewSource.View.Refresh();
        }

        /// <summary>
        /// Null closes the context panel; an object that is not a monitoring item leaves the panel
        /// as it is.
        /// </summary>
        public void SetContextViewModelFor(object itemForContext)
        {
            if (_contextViewModel != null)
            {
                if (itemForContext == null)
                {
                    _contextViewModel.Close();
                }
                else
                {
                    var viewModel = itemForContext as ITelemetryMonitoringItemViewModel;
                    if (viewModel != null)
                    {
                        _contextViewModel.Open(viewModel);
                    }
                }
            }
        }

        [
            SuppressMessage("Microsoft.Design", "CA1062", Justification = "Argument Checked."),
            SuppressMessage("Microsoft.Maintainability", "CA1506",
                Justification = "Ok for cleanup methods without dependencies.")
        ]
        public override void Dispose(bool disposing, bool disposed)
        {
            // Unsubscribing and detaching happen only on the first disposal; the item cleanup
            // below runs on every call.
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
            ActivateEditViewModel(null);
            _telemetryService = null;
            base.Dispose(disposing, disposed);
        }

        /// <summary>
        /// Sets CanShow to true for the listed buttons and leaves the flag untouched for all
        /// others, so other handlers still decide those.
        /// </summary>
        public void Handle(CanShowAppBarButtonMessage message)
        {
            switch (message.Button)
            {
                case AppBarButton.EnterPersonName:
                case AppBarButton.EnterTeamTeamLeader:
                case AppBarButton.EnterTeamName:
                case AppBarButton.HideIntervenants:
                case AppBarButton.ShowIntervenants:
                case AppBarButton.AssociateToTeam:
                case AppBarButton.DeassociateFromTeam:
                    message.CanShow = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Answers a query by checking the type of the first group description. None counts as
        /// grouped only when there are no group descriptions at all.
        /// </summary>
        public void Handle(TelemetryIsGroupedByMessage message)
        {
            switch (message.GroupBy)
            {
                case TelemetryGrouping.State:
                    message.IsGroupedBy = _viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryState;
                    break;

                case TelemetryGrouping.Pressure:
                    message.IsGroupedBy = _viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryPressure;
                    break;

                case TelemetryGrouping.None:
                    message.IsGroupedBy = _viewSource.GroupDescriptions.Count == 0;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Applies the grouping, then sets this view's title and publishes the same text as the new
        /// headline.
        /// </summary>
        public void Handle(TelemetryGroupByMessage message)
        {
            SetGrouping(message.GroupBy);

            DisplayName = GetDisplayNameForGrouping(message.GroupBy);
            var homeViewMessage = new TelemetryHeadlineChangedMessage { NewHeadline = GetDisplayNameForGrouping(message.GroupBy)};
            Messenger.Publish(homeViewMessage);
        }

        public void Handle(TelemetryShowFilterMessage message)
        {
            ActivateEditViewModel(null);
        }

        /// <summary>
        /// Items are invalidated before the refresh so the filter sees current data. If nothing
        /// passes, the monitoring view is requested instead.
        /// </summary>
        public void Handle(TelemetryFilterChangeMessage message)
        {
            _items.ForEach(item => item.Invalidate());
            RefreshFilter();
            if (_viewSource.View.IsEmpty)
            {
                Messenger.Publish(new TelemetryShowMonitoringMessage());
            }
        }

        /// <summary>
        /// Only the timer type is reloaded; the pressure scale keeps the value read at
        /// construction.
        /// </summary>
        public void Handle(SettingsChangedMessage message)
        {
            var gsm = _serviceLocator.Resolve<IGlobalSettingMapper>();
            _displayTimerType = gsm.DisplayTimerType;
        }

        public void Handle(TelemetryPersonEditMessage message)
        {
            var team = _telemetryService.GetTeamOfIcm(message.Icm);
            ActivateEditViewModel(new TelemetryPersonEditConductor(_serviceLocator, _telemetryService, message.Icm, team));
        }

        protected abstract void DetachFromService(ITelemetryService telemetryService);
        protected abstract string GetDisplayNameForGrouping(TelemetryGrouping groupedBy);

        /// <summary>
        /// The early return skips a needless notification when there is no editor to clear.
        /// Otherwise the previous editor is disposed, and a new one implementing IEditChild gets
        /// this shell so it can accept or cancel.
        /// </summary>
        protected void ActivateEditViewModel(object viewModel)
        {
            if (EditViewModel == viewModel && EditViewModel == null)
            {
                return;
            }
            var disposable = EditViewModel as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            EditViewModel = viewModel;
            var editChild = EditViewModel as IEditChild;
            if (editChild != null)
            {
                editChild.EditShell = this;
            }
            NotifyOfPropertyChange(() => (EditViewModel));
        }

        protected void LoadSettings()
        {
            var gsm = _serviceLocator.Resolve<IGlobalSettingMapper>();
            _pressureUnits = gsm.PressureScale;
            _displayTimerType = gsm.DisplayTimerType;
        }

        /// <summary>
        /// Items that are not ICM view models always pass. An ICM item is shown only while its data
        /// provider holds at least one entry.
        /// </summary>
        protected void ViewSourceOnFilter(object sender, FilterEventArgs filterEventArgs)
        {
            var viewModel = filterEventArgs.Item as TelemetryMonitoringIcmViewModel;
            if (viewModel == null)
            {
                filterEventArgs.Accepted = true;
                return;
            }
            ITelemetryMonitoringSingleIcmDataProvider dataProvider = viewModel.DataProvider;
            filterEventArgs.Accepted = dataProvider.Items.Any();
        }

        protected ITelemetryMonitoringItemInitValues GetInitValues()
        {
            return new TelemetryMonitoringItemInitValues(_serviceLocator, _telemetryService, _displayTimerType);
        }

        protected abstract void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args);

        protected abstract void TelemetryServiceOnTeamIcmsChanged(ITeam sender, NotifyCollectionChangedEventArgs args);

        /// <summary>
        /// Reacts only to cylinder changes. It finds the first ICM item whose peripherals contain
        /// the sender and invalidates that ICM in the view source so sorting, grouping and
        /// filtering are updated.
        /// </summary>
        protected void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            if (sender is ICylinder)
            {
                TelemetryMonitoringIcmViewModel itemViewModelForIcm =
                    _items.OfType<TelemetryMonitoringIcmViewModel>()
                        .FirstOrDefault(item => (item.DataProvider.Icm.Peripherals.Contains(sender)));
                if (itemViewModelForIcm != null)
                {
                    _viewSource.Invalidate(itemViewModelForIcm.DataProvider.Icm, args);
                }
            }
        }

        /// <summary>
        /// If the list contains any Guid, ICMs are matched by Id and IIcm entries are ignored.
        /// Otherwise they are matched by instance. Results follow the service's order, and entries
        /// without a match are dropped.
        /// </summary>
        protected IEnumerable<IIcm> GetIcms(IList listWithIds)
        {
            var guids = listWithIds.OfType<Guid>().ToList();
            if (guids.Any())
            {
                // Try to find IDs
                return _telemetryService.Icms.Where(icm => guids.Contains(icm.Id)).ToList();
            }
            var list = listWithIds.OfType<IIcm>().ToList();
            return _telemetryService.Icms.Where(list.Contains).ToList();
        }

        /// <summary>
        /// State and Pressure return early when already active, which avoids a regroup. Any other
        /// value, such as None, leaves groupDescription null, so grouping is simply cleared. The
        /// chosen grouping is also stored on the service.
        /// </summary>
        protected void SetGrouping(TelemetryGrouping groupedBy)
        {
            GroupDescription groupDescription = null;

            switch (groupedBy)
            {
                case TelemetryGrouping.State:
                    if (_viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryState)
                    {
                        return;
                    }
                    groupDescription = new GroupDescriptionTelemetryState();
                    break;

                case TelemetryGrouping.Pressure:
                    if (_viewSource.GroupDescriptions.FirstOrDefault() is GroupDescriptionTelemetryPressure)
                    {
                        return;
                    }
                    // The pressure grouping takes the threshold compliance current at creation; a
                    // later settings change does not rebuild it.
                    groupDescription = new GroupDescriptionTelemetryPressure(CurrentPressureThresholdCompliance);
                    break;
            }
            _viewSource.GroupDescriptions.Clear();
            if (groupDescription != null)
            {
                _viewSource.GroupDescriptions.Add(groupDescription);
            }
            _telemetryService.GroupedBy = groupedBy;
        }
    }
}
