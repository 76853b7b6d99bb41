/*
 * Shows one tile view model per telemetry base station, sorted by name, and hosts a single slot
 * for an edit dialog. Tiles are created and disposed from the telemetry service's
 * NodeBaseStationsChanged event, and the constructor replays the stations already present as a
 * synthetic Add event. Messages from the event aggregator open the base station editor or the
 * incident data editor in the EditViewModel slot. Accept applies the base station editor's data
 * before closing it. Filter and settings messages refresh the tiles, and ShowBaseStationDetails
 * narrows the monitoring filter to one station before switching to the monitoring view.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaControl.Application.Navigation;
using Elronex.AlphaControl.Domain.Navigation;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    [Export(typeof(TelemetryBaseStationsViewModel))]
    public class TelemetryBaseStationsViewModel : ViewModelBase,
        IEditShell,
        IHandle<SettingsChangedMessage>,
        IHandle<TelemetryIncidentDataMessage>,
        IHandle<TelemetryBaseStationEditMessage>,
        IHandle<TelemetryFilterChangeMessage>,
        IHandle<CanShowAppBarButtonMessage>,
        IHandle<TelemetryShowFilterMessage>
    {
        #region Services

        readonly IServiceLocator _serviceLocator;

        ITelemetryService _telemetryService;

        /// <summary>
        /// Resolved from the service locator on each access rather than cached.
        /// </summary>
        IEventAggregator Messenger => _serviceLocator.Resolve<IEventAggregator>();

        #endregion

        #region Settings

        private PressureScale _pressureUnits;

        /// <summary>
        /// Passed to every tile created through GetInitValues, so it must be loaded before the
        /// first tile is built.
        /// </summary>
        private DisplayTimerType _displayTimerType;

        #endregion

        #region ctor
        /// <summary>
        /// Context menu view model, created with a back-reference to this view model and disposed
        /// in Dispose.
        /// </summary>
        private TelemetryBaseStationContextViewModel _contextViewModel;
        private IObservableCollection<ITelemetryMonitoringItemViewModel> _items;

        [ImportingConstructor]
        public TelemetryBaseStationsViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;

            _contextViewModel = new TelemetryBaseStationContextViewModel(this, _serviceLocator, _telemetryService);

            // Settings load before Initialize because tile creation reads _displayTimerType.
            LoadSettings();

            _items = new BindableCollection<ITelemetryMonitoringItemViewModel>();
            _viewSource = new CustomPivotCollectionViewSource
            {
                Source = _items
            };
            // Tiles are listed in ascending order of Name, and the filter accepts every item.
            _viewSource.SortDescriptions.Add(new SortDescription(nameof(ITelemetryMonitoringItemViewModel.Name), ListSortDirection.Ascending));
            _viewSource.Filter += ViewSourceOnFilter;

            // Events are hooked before the initial replay. A station reported both by an event and
            // by the replay is added only once because of the Id check.
            AttachToService(telemetryService);

            Messenger.Subscribe(this);
            Initialize();

            DisplayName = Properties.Resources.TelemetryHeadline_AlphaBaseView;
        }
        #endregion

        #region ContextMenu

        public object ContextViewModel => _contextViewModel;

        /// <summary>
        /// A null item closes the context view model; an item that is not a monitoring tile leaves
        /// it unchanged.
        /// </summary>
        public void SetContextViewModelFor(object itemForContext)
        {
            if (_contextViewModel == null) return;

            if (itemForContext == null)
                _contextViewModel.Close();

            var baseStation = itemForContext as ITelemetryMonitoringItemViewModel;
            if (baseStation != null)
                _contextViewModel.Open(baseStation);
        }

        #endregion

        #region IEditFormViewModel Members

        public object EditViewModel { get; private set; }

        private void ActivateEditViewModel(object viewModel)
        {
            // Returns early only when both the current and the requested view model are null. For
            // example, Cancel with no editor open returns here and raises no change notification.
            if (EditViewModel == viewModel && EditViewModel == null)
                return;

            // Close old child
            (EditViewModel as IDisposable)?.Dispose();

            // Store new child
            EditViewModel = viewModel;

            // Set up two way relation EditShell <=> EditViewModel
            var editChild = EditViewModel as IEditChild;
            if (editChild != null)
                editChild.EditShell = this;

            // Notify about the new EditViewModel
            NotifyOfPropertyChange(() => EditViewModel);
        }

        public void Cancel()
        {
            ActivateEditViewModel(null);
        }

        /// <summary>
        /// Only a base station edit conductor is applied; any other editor is just closed. The
        /// finally block closes and disposes the editor even when ApplyData throws.
        /// </summary>
        public void Accept()
        {
            try
            {
                (EditViewModel as TelemetryBaseStationEditConductor)?.ApplyData();
            }
            finally
            {
                ActivateEditViewModel(null);
            }
        }

        #endregion

        #region Items

        private CustomPivotCollectionViewSource _viewSource;

        public ICollectionView Items => _viewSource.View;

        /// <summary>
        /// True while the service reports no base stations. It is refreshed whenever stations or
        /// their ICMs change.
        /// </summary>
        public bool CanShowStartupInfo => _telemetryService.BaseStationCount == 0;

        #endregion Items

        #region IDisposable Members

        /// <summary>
        /// Unsubscribing and detaching happen only on the first dispose. Tiles, the context view
        /// model and the edit slot are then disposed and cleared, and the service reference is
        /// dropped.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            if (!disposed)
                Messenger.Unsubscribe(this);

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

        #endregion

        #region IHandle<TelemetryShowFilterMessage> Members

        /// <summary>
        /// Showing the filter closes any open editor.
        /// </summary>
        public void Handle(TelemetryShowFilterMessage message)
        {
            ActivateEditViewModel(null);
        }

        #endregion

        #region IHandle<CanShowAppBarButtonMessage> Members

        public void Handle(CanShowAppBarButtonMessage message)
        {
            // Hides the filter button and enables the print buttons. Any other button keeps
            // whatever value the message already carries.
            switch (message.Button)
            {
                case AppBarButton.TelemetryShowTelemetryFilter:
                    message.CanShow = false;
                    break;
                case AppBarButton.PrintPreview:
                case AppBarButton.Print:
                    message.CanShow = true;
                    break;
            }
        }

        #endregion

        #region Filter

        public void Handle(TelemetryFilterChangeMessage message)
        {
            // Each tile recomputes its state first, and then the view re-applies sorting and
            // filtering.
            _items.ForEach(item => item.Invalidate());
            _viewSource.View.Refresh();
        }

        #endregion

        #region Settings

        private void LoadSettings()
        {
            IGlobalSettingMapper globalSettingsMapper = _serviceLocator.Resolve<IGlobalSettingMapper>();

            _pressureUnits = globalSettingsMapper.PressureScale;
            _displayTimerType = globalSettingsMapper.DisplayTimerType;
        }

        /// <summary>
        /// Re-reads only the display timer type. Tiles created afterwards pick it up through
        /// GetInitValues.
        /// </summary>
        public void Handle(SettingsChangedMessage message)
        {
            IGlobalSettingMapper globalSettingsMapper = _serviceLocator.Resolve<IGlobalSettingMapper>();
            _displayTimerType = globalSettingsMapper.DisplayTimerType;
        }

        #endregion

        #region Editor

        public void Handle(TelemetryBaseStationEditMessage message)
        {
            // Each edit request builds a new conductor loaded with the message's station and
            // names, replacing and disposing any previous editor.
            ActivateEditViewModel(new TelemetryBaseStationEditConductor(_serviceLocator, _telemetryService, message.BaseStation, message.BaseStationName, message.OriginalComputerName, message.ComputerName));
        }

        public void Handle(TelemetryIncidentDataMessage message)
        {
            // Opens the incident data editor in the same slot, replacing any base station editor.
            ActivateEditViewModel(new TelemetryIncidentDataConductor(_serviceLocator, this, _telemetryService));
        }

        #endregion Editor

        #region Telemetry Service Handling

        #region Attach

        private void AttachToService(ITelemetryService telemetryService)
        {
            telemetryService.NodeBaseStationsChanged += TelemetryServiceOnNodeBaseStationsChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
        }

        #endregion

        #region Detach

        private void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.NodeBaseStationsChanged -= TelemetryServiceOnNodeBaseStationsChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;
        }

        #endregion

        #region Telemetry Service Changed

        private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
        {
            NotifyOfPropertyChange(() => CanShowStartupInfo);
        }

        private void TelemetryServiceOnNodeBaseStationsChanged(ITelemetryNode sender, NotifyCollectionChangedEventArgs args)
        {
            // Handles only Add and Remove. Other actions, such as Reset, just refresh
            // CanShowStartupInfo.
            if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems.Count > 0)
            {
                args.NewItems.Cast<IBaseStation>().ForEach(baseStation =>
                {
                    // Skip if base station already exists
                    if (Items.OfType<TelemetryMonitoringBaseStationViewModel>().FirstOrDefault(item => item.Id == baseStation.Id) != null)
                        return;

                    // Each tile gets its own data provider bound to the station, plus init values
                    // carrying the current display timer type.
                    var vm = new TelemetryMonitoringBaseStationViewModel(GetInitValues(), new TelemetryMonitoringBaseStationDataProvider(_telemetryService, baseStation));
                    _items.Add(vm);
                });
            }

            // Remove view model for removed base station
            if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems.Count > 0)
            {
                args.OldItems.Cast<IBaseStation>().ForEach(baseStation =>
                {
                    // Tiles are matched by Id through the collection view, which holds every item
                    // because the filter accepts all. A matched tile is removed from the
                    // collection before it is disposed.
                    TelemetryMonitoringBaseStationViewModel item = Items.OfType<TelemetryMonitoringBaseStationViewModel>().FirstOrDefault(vm => vm.Id == baseStation.Id);
                    if (item != null)
                    {
                        _items.Remove(item);
                        item.Dispose();
                    }
                });
            }
            NotifyOfPropertyChange(() => CanShowStartupInfo);
        }

        #endregion Telemetry Service Changed

        #endregion Telemetry Service Handling

        #region CollectionView Handling

        #region Filter

        private void ViewSourceOnFilter(object sender, FilterEventArgs filterEventArgs)
        {
            filterEventArgs.Accepted = true;
        }

        #endregion Filter



        #endregion CollectionView Handling

        #region Initialization

        private void Initialize()
        {
            try
            {
                // Replays the service's current stations as an Add event with no sender; an empty
                // list adds nothing. Any exception here is swallowed, so construction completes
                // with whatever tiles were already added.
                TelemetryServiceOnNodeBaseStationsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, _telemetryService.BaseStations.ToList()));
            }
            catch
            {
            }

        }

        #endregion Initialization

        #region InitValues

        private ITelemetryMonitoringItemInitValues GetInitValues()
        {
            return new TelemetryMonitoringItemInitValues(_serviceLocator, _telemetryService, _displayTimerType);
        }

        #endregion InitValues

        /// <summary>
        /// Ignores objects that are not monitoring tiles, and tiles whose Id no longer matches a
        /// base station in the service.
        /// </summary>
        public void ShowBaseStationDetails(object baseStationObject)
        {
            var baseStationItem = baseStationObject as ITelemetryMonitoringItemViewModel;
            if (baseStationItem == null)
                return;

            IBaseStation baseStation = _telemetryService.BaseStations.FirstOrDefault(item => item.Id == baseStationItem.Id);
            if (baseStation == null)
                return;

            // Switches the shared monitoring filter to a custom selection holding just this
            // station, clearing earlier stations and sectors, before asking for the monitoring
            // view.
            _telemetryService.MonitoringFilter.FilterType = ViewStateType.Custom;
            _telemetryService.MonitoringFilter.ClearBaseStations();
            _telemetryService.MonitoringFilter.ClearSectors();
            _telemetryService.MonitoringFilter.AddMonitoring(baseStation);

            Messenger.Publish(new TelemetryShowMonitoringMessage());
        }
    }
}
