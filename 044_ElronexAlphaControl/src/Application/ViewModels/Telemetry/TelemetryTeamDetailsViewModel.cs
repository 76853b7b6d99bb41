/*
 * Shows the details of one monitored team: its devices as tile view models in a sorted view, the
 * team's text fields and a team timer with an alarm flag. The constructor subscribes to telemetry
 * service events, registers a 50 ms timer and fills the list. DetachFromService undoes each of
 * these. Each event handler first checks whether the change touches the monitored team, then adds
 * or removes items, invalidates the view source or refreshes the filter. When the team is removed
 * or the list runs empty, a message sends the UI back to the monitoring overview. Edit requests
 * arrive as messages, and each one opens a matching edit conductor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Helper;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// Exported through MEF and subscribed to Caliburn messages; each IHandle implementation below
    /// opens an edit conductor for this team or one of its ICMs.
    /// </summary>
    [Export(typeof(TelemetryTeamDetailsViewModel))]
    public class TelemetryTeamDetailsViewModel : TelemetryTeamDetailsViewModelBase, IFilteringViewModel,
        IHandle<TelemetryPersonNewMessage>,
        IHandle<TelemetryPersonEditPressureMessage>,
        IHandle<TelemetryTeamEditMessage>,
        IHandle<TelemetryIncidentDataMessage>
    {
        /// <summary>
        /// The team whose devices and fields are shown; the event handlers compare senders and IDs
        /// against it.
        /// </summary>
        private ITeam _monitoredTeam;
        /// <summary>
        /// The ID returned by AddTimer; RemoveTimer in DetachFromService needs it to stop the tick.
        /// </summary>
        Guid _teamTimer;

        [ImportingConstructor]
        public TelemetryTeamDetailsViewModel(
            IServiceLocator serviceLocator,
            ITelemetryService telemetryService,
            ITeam monitoredTeam)
            : base(serviceLocator, telemetryService)
        {
            _monitoredTeam = monitoredTeam;
            // Subscribes before the list is seeded, so the first fill and any later changes go
            // through the same handlers.
            AttachToService(telemetryService);
            // Sorts tiles by seat number, lowest first.
            _viewSource.SortDescriptions.Add(new SortDescription("Seat", ListSortDirection.Ascending));
            // Seeds the list by running the team-ICM handler's Add path with every device of the
            // team; that path skips ICMs already present by Id, so a repeated add cannot duplicate
            // a tile.
            TelemetryServiceOnTeamIcmsChanged(_monitoredTeam,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, _monitoredTeam.Devices));
            SetGrouping(_telemetryService.GroupedBy);
            DisplayName = GetDisplayNameForGrouping(_telemetryService.GroupedBy);
            // Gives TeamTime a first value so the view has something to show before the first
            // timer tick; any other timer type leaves it null.
            switch (_displayTimerType)
            {
                case DisplayTimerType.RemainingTime:
                    TeamTime = CalcRemainingTime();
                    break;
                case DisplayTimerType.SinceStartedBreathing:
                    TeamTime = CalcStartedBreathing();
                    break;
                case DisplayTimerType.TimerCountDown:
                    TeamTime = CalcTimerCountdown();
                    break;
            }
            TeamRemainingTimeAlarm = HasRemainingTimeAlarm();
        }

        #region Overrides of TelemetryHeadlineViewModelBase

        /// <summary>
        /// Picks the headline resource for the grouping and appends the team name if one is set.
        /// For example, grouping State with team name " Alpha " gives the ByStatus text followed by
        /// " - Alpha"; with no name only the resource text is returned.
        /// </summary>
        protected override string GetDisplayNameForGrouping(TelemetryGrouping groupedBy)
        {
            var name = string.Empty;
            switch (groupedBy)
            {
                case TelemetryGrouping.None:
                    name = Elronex.AlphaControl.Properties.Resources.TelemetryHeadline_TeamDetailsView;
                    break;
                case TelemetryGrouping.State:
                    name = Elronex.AlphaControl.Properties.Resources.TelemetryHeadline_TeamDetailsView_ByStatus;
                    break;
                case TelemetryGrouping.Pressure:
                    name = Elronex.AlphaControl.Properties.Resources.TelemetryHeadline_TeamDetailsView_ByPressure;
                    break;
                default:
                    name = Elronex.AlphaControl.Properties.Resources.TelemetryHeadline_TeamDetailsView;
                    break;
            }

            if (!string.IsNullOrEmpty(Name))
            {
                name += " - " + Name;
            }

            return name;
        }

        #endregion

        #region Overrides of TelemetryTeamDetailsViewModelBase

        /// <summary>
        /// Trimmed team name, or null when the name is null, empty or whitespace; null makes the
        /// headline leave off the name suffix.
        /// </summary>
        public string Name
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_monitoredTeam.Name))
                {
                    return _monitoredTeam.Name.Trim();
                }
                return null;
            }
        }

        public string Mission => _monitoredTeam.Mission;

        public string Order => _monitoredTeam.Order;

        public string Location => _monitoredTeam.Location;

        public string Sector
        {
            get
            {
                // The first sector whose team list holds the monitored team's Id; null when no
                // sector holds it.
                var sector = _telemetryService.Sectors.FirstOrDefault(s => s.Teams.Contains(_monitoredTeam.Id));
                return sector?.Name;
            }
        }

        public string Description => _monitoredTeam.Description;

        /// <summary>
        /// True while the list has no items; it is re-raised at the end of each team-ICM change.
        /// </summary>
        public bool CanShowStartupInfo => !_items.Any();

        /// <summary>
        /// Null means there is no time to show, for example when no device has started breathing or
        /// no timer exists.
        /// </summary>
        public TimeSpan? TeamTime { get; private set; }

        public bool TeamRemainingTimeAlarm { get; private set; }

        public bool IsTimerCountDown => _displayTimerType == DisplayTimerType.TimerCountDown;

        public bool IsTimerCountUp => _displayTimerType == DisplayTimerType.SinceStartedBreathing;

        public bool IsTimerRemaining => _displayTimerType == DisplayTimerType.RemainingTime;

        /// <summary>
        /// Goes through the same handler as an incoming TelemetryPersonNewMessage, so both open the
        /// person editor for this team.
        /// </summary>
        public void AddPerson()
        {
            Handle(new TelemetryPersonNewMessage());
        }

        #endregion

        #region EventHandling

        public void Handle(TelemetryIncidentDataMessage message)
        {
            ActivateEditViewModel(new TelemetryIncidentDataConductor(_serviceLocator, this, _telemetryService));
        }

        public void Handle(TelemetryPersonNewMessage message)
        {
            // A null person tells the conductor to create a new person in the monitored team.
            ActivateEditViewModel(new TelemetryPersonEditConductor(_serviceLocator, _telemetryService, null,
                _monitoredTeam));
        }

        public void Handle(TelemetryPersonEditPressureMessage message)
        {
            ActivateEditViewModel(new TelemetryIcmEditPressureConductor(
                new TelemetryEditPressureConductorFactory(_serviceLocator, _telemetryService), _serviceLocator,
                _telemetryService, message.Icm));
        }

        /// <summary>
        /// Only a message without a team edits the monitored team; messages that name a team are
        /// ignored here.
        /// </summary>
        public void Handle(TelemetryTeamEditMessage message)
        {
            if (message.Team == null)
            {
                ActivateEditViewModel(new TelemetryTeamEditConductor(new TelemetryTeamEditConductorFactory(_serviceLocator, _telemetryService), _serviceLocator, _telemetryService, _monitoredTeam));
            }
        }

        private void AttachToService(ITelemetryService telemetryService)
        {
            telemetryService.PeripheralChanged += TelemetryServiceOnPeripheralChanged;
            telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
            telemetryService.IcmPeripheralsChanged += TelemetryServiceOnPeripheralsChanged;
            telemetryService.NodeBaseStationsChanged += TelemetryServiceOnNodeBaseStationsChanged;
            telemetryService.TeamChanged += TelemetryServiceOnTeamChanged;
            telemetryService.TeamsChanged += TelemetryServiceOnTeamsChanged;
            telemetryService.TeamIcmsChanged += TelemetryServiceOnTeamIcmsChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
            telemetryService.SectorTeamsChanged += TelemetryServiceOnSectorTeamsChanged;
            // Registers TimerTick to run every 50 ms while this view model is attached.
            _teamTimer = telemetryService.AddTimer(this, new TimeSpan(0, 0, 0, 0, 50), TimerTick);
        }
        /// <summary>
        /// Must mirror AttachToService handler for handler. A handler left attached would keep the
        /// service referring to this view model after it is closed.
        /// </summary>
        protected override void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.PeripheralChanged -= TelemetryServiceOnPeripheralChanged;
            telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
            telemetryService.IcmPeripheralsChanged -= TelemetryServiceOnPeripheralsChanged;
            telemetryService.NodeBaseStationsChanged -= TelemetryServiceOnNodeBaseStationsChanged;
            telemetryService.TeamChanged -= TelemetryServiceOnTeamChanged;
            telemetryService.TeamsChanged -= TelemetryServiceOnTeamsChanged;
            telemetryService.TeamIcmsChanged -= TelemetryServiceOnTeamIcmsChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;
            telemetryService.SectorTeamsChanged -= TelemetryServiceOnSectorTeamsChanged;
            telemetryService.RemoveTimer(_teamTimer);
        }

        /// <summary>
        /// The read lock covers only the checks. Changes to ICMs outside this team, ICMs not
        /// monitored, or ICMs without a cylinder peripheral are ignored. Invalidate runs after the
        /// lock is released.
        /// </summary>
        private void TelemetryServiceOnPeripheralsChanged(IIcm sender, NotifyCollectionChangedEventArgs e)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                if (_telemetryService.GetTeamOfIcm(sender) != _monitoredTeam ||
                    !_telemetryService.MonitoringFilter.IsMonitored(sender, true) || !sender.Peripherals.Any<ICylinder>())
                {
                    return;
                }
            }

            _viewSource.Invalidate(sender, null);
        }

        private void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            // A logon state change re-runs the Add path for the ICM's team. That path ignores
            // other teams and ICMs already listed, so a newly logged-on ICM of this team gets a
            // tile.
            if (e.PropertyName == "LogonState")
            {
                var team = _telemetryService.GetTeamOfIcm(sender);
                TelemetryServiceOnTeamIcmsChanged(team,
                    new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new[] { sender }.ToList()));
            }

            // Only monitored ICMs refresh their tile.
            if (!_telemetryService.MonitoringFilter.IsMonitored(sender, true))
                return;
            _viewSource.Invalidate(sender, e);
        }

        /// <summary>
        /// Re-raises the team text properties and rebuilds the headline.
        /// TelemetryHeadlineChangedMessage is published only when the headline text actually
        /// changed, for example after a rename.
        /// </summary>
        private void TelemetryServiceOnTeamChanged(ITeam sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (sender != _monitoredTeam)
                return;
            NotifyOfPropertyChange(() => Name);
            NotifyOfPropertyChange(() => Mission);
            NotifyOfPropertyChange(() => Order);
            NotifyOfPropertyChange(() => Location);
            NotifyOfPropertyChange(() => Description);
            var oldDisplayname = DisplayName;
            DisplayName = GetDisplayNameForGrouping(base._telemetryService.GroupedBy);
            if (oldDisplayname != DisplayName)
            {
                Messenger.Publish(new TelemetryHeadlineChangedMessage { NewHeadline = DisplayName });
            }
        }

        /// <summary>
        /// When a removal in the team list includes the monitored team, the UI is sent back to the
        /// monitoring overview.
        /// </summary>
        private void TelemetryServiceOnTeamsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
            {
                args.OldItems.Cast<ITeam>().ForEach(team =>
                {
                    if (team == _monitoredTeam)
                    {
                        Messenger.Publish(new TelemetryShowMonitoringMessage());
                    }
                });
            }
        }

        /// <summary>
        /// On Add, NewItems are turned into ICMs and a tile is made for each ICM whose Id is not
        /// yet in the list. On Remove, OldItems are read as ICM Ids, not ICM objects. Each matching
        /// tile is removed, and an empty view sends the UI back to the overview. Other actions only
        /// re-raise CanShowStartupInfo.
        /// </summary>
        protected override void TelemetryServiceOnTeamIcmsChanged(ITeam sender, NotifyCollectionChangedEventArgs args)
        {
            if (sender != _monitoredTeam)
                return;
            if (args.Action == NotifyCollectionChangedAction.Add)
            {
                GetIcms(args.NewItems).ForEach(icm =>
                {
                    if (_items.OfType<TelemetryMonitoringIcmViewModel>().FirstOrDefault(item => item.Id == icm.Id) ==
                        null)
                    {
                        _items.Add(new TelemetryMonitoringIcmViewModel(GetInitValues(),
                            new TelemetryMonitoringSingleIcmDataProvider(_telemetryService, icm)));
                    }
                });
            }
            else if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
            {
                args.OldItems.Cast<Guid>().ForEach(id =>
                {
                    var existingItem = _items.FirstOrDefault(item => item.Id == id);
                    if (existingItem != null)
                    {
                        _items.Remove(existingItem);
                    }

                    // nothing in the list -> switch to overview
                    if (_viewSource.View.IsEmpty)
                    {
                        Messenger.Publish(new TelemetryShowMonitoringMessage());
                    }
                });
            }

            NotifyOfPropertyChange(() => CanShowStartupInfo);
        }

        /// <summary>
        /// Runs every 50 ms. It recomputes TeamTime and the alarm flag for the current timer type
        /// and raises change notifications for both. For any other timer type the values stay as
        /// they are.
        /// </summary>
        private void TimerTick()
        {
            switch (_displayTimerType)
            {
                case DisplayTimerType.RemainingTime:
                    TeamTime = CalcRemainingTime();
                    TeamRemainingTimeAlarm = HasRemainingTimeAlarm();
                    NotifyOfPropertyChange(() => TeamTime);
                    NotifyOfPropertyChange(() => TeamRemainingTimeAlarm);
                    break;
                case DisplayTimerType.SinceStartedBreathing:
                    TeamTime = CalcStartedBreathing();
                    TeamRemainingTimeAlarm = HasRemainingTimeAlarm();
                    NotifyOfPropertyChange(() => TeamTime);
                    NotifyOfPropertyChange(() => TeamRemainingTimeAlarm);
                    break;
                case DisplayTimerType.TimerCountDown:
                    TeamTime = CalcTimerCountdown();
                    TeamRemainingTimeAlarm = HasRemainingTimeAlarm();
                    NotifyOfPropertyChange(() => TeamTime);
                    NotifyOfPropertyChange(() => TeamRemainingTimeAlarm);
                    break;
            }
        }

        /// <summary>
        /// Takes the smallest corrected remaining time over the team's ICMs that have started
        /// breathing. Values above 254 minutes give null, and negative values are clamped to zero.
        /// For example, 12 and 7 minutes give 7; -2 gives 0; 300 gives null. Any exception also
        /// gives null.
        /// </summary>
        private TimeSpan? CalcRemainingTime()
        {
            if (_monitoredTeam == null || _monitoredTeam.Devices.Count == 0)
                return null;
            try
            {
                var time =
                    _telemetryService.GetIcmsOfTeam(_monitoredTeam)
                        .Where(icm => icm.StartBreathingRecognizedAt != null)
                        .Min(item => item.GetCorrectedRemainingTime());

                if (time.HasValue)
                {
                    if (time.Value.TotalMinutes > 254)
                    {
                        return null;
                    }

                    if (time < TimeSpan.Zero)
                    {
                        time = TimeSpan.Zero;
                    }
                }

                return time;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Time since the earliest breathing start in the team. For example, starts at 10:00 and
        /// 10:05 with the clock at 10:25 give 25 minutes. With no devices, no started ICM or an
        /// exception, the result is null.
        /// </summary>
        private TimeSpan? CalcStartedBreathing()
        {
            if (_monitoredTeam == null || _monitoredTeam.Devices.Count == 0)
                return null;
            try
            {
                var icms = _telemetryService.GetIcmsOfTeam(_monitoredTeam).Where(icm => icm.StartBreathingRecognizedAt != null);
                if (!icms.Any())
                    return null;
                return DateTime.Now - icms.Select(icm => icm.StartBreathingRecognizedAt.Value).Min();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the timers owned by this team and returns TimeLeft of the smallest one, as
        /// IOwnerTelemetryTimer's own ordering defines it. A missing timer handler, no timers or an
        /// exception gives null.
        /// </summary>
        private TimeSpan? CalcTimerCountdown()
        {
            if (_monitoredTeam == null || _telemetryService.TimerHandler == null)
                return null;
            try
            {
                IEnumerable<IOwnerTelemetryTimer> timers = _telemetryService.TimerHandler.ByOwner(_monitoredTeam);
                if (timers == null || !timers.Any())
                    return null;
                return timers.Min().TimeLeft;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the plain RemainingTime, not the corrected value used by CalcRemainingTime. Only
        /// ICMs that have started breathing and still have zero or more time left count. Unlike the
        /// Calc methods, this one has no try/catch.
        /// </summary>
        private bool HasRemainingTimeAlarm()
        {
            if (_telemetryService == null || _monitoredTeam == null)
            {
                return false;
            }
            var lowestRemainingTimes = _telemetryService.GetIcmsOfTeam(_monitoredTeam)
                .Where(icm => icm.StartBreathingRecognizedAt != null && icm.RemainingTime >= TimeSpan.Zero)
                .Select(icm => icm.RemainingTime);
            if (!lowestRemainingTimes.Any())
            {
                return false;
            }

            // True when the lowest remaining time is below the global setting. For example, a
            // setting of 10 with a lowest value of 8.5 minutes gives true, while 10.0 gives false.
            return lowestRemainingTimes.Min().TotalMinutes < _serviceLocator.Resolve<IGlobalSettingMapper>().MinuteForRemaingTimeAlarm;
        }

        /// <summary>
        /// Reads team IDs from NewItems, or from OldItems when there are no new items. If the
        /// monitored team is among them, the filter is re-applied, since the sector shown or
        /// filtered may have changed.
        /// </summary>
        private void TelemetryServiceOnSectorTeamsChanged(ISector sender, NotifyCollectionChangedEventArgs e)
        {
            IEnumerable<Guid> teamIds = null;
            if (e.NewItems != null)
            {
                teamIds = e.NewItems.Cast<Guid>();
            }
            else if (e.OldItems != null)
            {
                teamIds = e.OldItems.Cast<Guid>();
            }

            if (teamIds == null)
            {
                return;
            }

            if (teamIds.Any(teamId => teamId == _monitoredTeam.Id))
            {
                RefreshFilter();

                // nothing in the list -> switch to overview
                if (_viewSource.View.IsEmpty)
                {
                    Messenger.Publish(new TelemetryShowMonitoringMessage());
                }
            }
        }

        /// <summary>
        /// Reads ICMs from NewItems, or from OldItems when there are no new items. If any of their
        /// Ids belongs to the team's devices, the filter is refreshed, and an empty result sends
        /// the UI back to the overview.
        /// </summary>
        protected override void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
        {
            IEnumerable<IIcm> icms = null;
            if (args.NewItems != null)
            {
                icms = args.NewItems.Cast<IIcm>();
            }
            else if (args.OldItems != null)
            {
                icms = args.OldItems.Cast<IIcm>();
            }

            if (icms == null)
            {
                return;
            }

            // Compares by ICM Id, because the team's Devices collection is checked against Ids
            // rather than ICM objects.
            if (_monitoredTeam.Devices.ContainsAny(icms.Select(icm => icm.Id)))
            {
                RefreshFilter();

                // nothing in the list -> switch to overview
                if (_viewSource.View.IsEmpty)
                {
                    Messenger.Publish(new TelemetryShowMonitoringMessage());
                }
            }
        }

        /// <summary>
        /// Only Add and Remove with items are handled; other actions return early.
        /// </summary>
        private void TelemetryServiceOnNodeBaseStationsChanged(ITelemetryNode sender, NotifyCollectionChangedEventArgs e)
        {
            IEnumerable<IBaseStation> basestations = null;
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                basestations = e.NewItems.Cast<IBaseStation>();
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                basestations = e.OldItems.Cast<IBaseStation>();
            }

            if (basestations == null)
            {
                return;
            }

            // Turns each added or removed base station into a base-station-ICM change with the
            // same action and that station's ICMs. The base-station handler then decides whether
            // the monitored team is affected.
            basestations.ForEach(baseStation => TelemetryServiceOnBaseStationIcmsChanged(baseStation,
                new NotifyCollectionChangedEventArgs(e.Action, baseStation.Icms.ToSyncArray())));
        }

        #endregion
    }
}
