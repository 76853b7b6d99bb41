/*
 * Runs the telemetry monitoring screen. As a Caliburn conductor it shows one content screen at a
 * time: monitoring, sectors, base stations, team details or pending ICMs. Over that content it can
 * open warnings, alarms, filter-edit, par-timer and replay panels. Events from the telemetry
 * service pass through the HandleNotification overloads, which apply the monitoring filter and add
 * notification models to one shared list. The warnings and alarms panels read that list, and it
 * drives the counters, the automatic opening of the alarms panel and the alarm sound. NavigateBack
 * is a coroutine that closes a panel, returns to monitoring, resets grouping, or runs the
 * cancellation sequence before publishing the main menu, a report or a replay screen. Dispose
 * undoes the constructor's hookups and resets static alarm state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Media;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// With NonShared creation, MEF builds a new shell for each import, so instance state such as
    /// the notification list, the timers and the media player belongs to a single telemetry
    /// session. The static pressure and alarm buffers are an exception; Dispose resets them.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(TelemetryShellViewModel))]
    public class TelemetryShellViewModel : Conductor<IViewModelBase>, IDisposable, IEditShell,
        IHandle<SettingsChangedMessage>,
        IHandle<TelemetryShowMonitoringMessage>,
        IHandle<TelemetryShowTeamDetailsMessage>,
        IHandle<TelemetryTeamTimerStart>,
        IHandle<TelemetryTeamTimerStop>,
        IHandle<TelemetryTeamTimerPause>,
        IHandle<TelemetryTeamTimerResume>,
        IHandle<CanShowAppBarButtonMessage>,
        IHandle<TelemetryEvacuateAllMessage>,
        IHandle<TelemetryHeadlineChangedMessage>,
        IHandle<TelemetryShowFilterMessage>,
        IHandle<TelemetryShowTeamsMessage>,
        IHandle<TelemetryShowSectorsMessage>,
        IHandle<TelemetryShowBaseStationsMessage>,
        IHandle<TelemetryCloseAlarmsMessage>,
        IHandle<TelemetryGroupByMessage>
    {
        #region private consts

        /// <summary>
        /// Compared with the property name that the telemetry service raises, so that its clock
        /// change is passed on as this shell's SystemTime change.
        /// </summary>
        private const string PropertyNameSystemTime = "SystemTime";

        #endregion

        #region private vars

        /// <summary>
        /// Created in the constructor from GetType(), so a derived shell logs under its own type
        /// name.
        /// </summary>
        private readonly Logger Logger;

        private readonly IServiceLocator _serviceLocator;
        /// <summary>
        /// Resolved on every access instead of being cached. The constructor's Subscribe and
        /// Dispose's Unsubscribe both go through here, so they reach the same aggregator as long as
        /// the locator keeps returning one instance.
        /// </summary>
        private IEventAggregator Messenger
        {
            get { return _serviceLocator.Resolve<IEventAggregator>(); }
        }

        private ITelemetryService _telemetryService;
        /// <summary>
        /// The one list of notification models for this shell. It is passed by reference to the
        /// warnings and alarms panels, so they read the same items. WarningCount and AlarmCount
        /// count it again on every read.
        /// </summary>
        private readonly ThreadSafeObservableCollection<ITelemetryNotificationModel> _notifications = new ThreadSafeObservableCollection<ITelemetryNotificationModel>();

        /// <summary>
        /// Builds the monitoring content, the networking info, the confirm dialogs with
        /// alternatives, and the service bus used to close an incident.
        /// </summary>
        private readonly ITelemetryShellViewModelContentFactory _telemetryShellViewModelContentFactory;
        private TelemetryWarningsViewModel _warningsViewModel;
        private TelemetryAlarmsViewModel _alarmsViewModel;
        private TelemetryTimerViewModel _parTimerViewModel;
        private TelemetryReplayViewModel _replayViewModel;
        private TelemetryFilterEditConductor _editViewModel;
        /// <summary>
        /// The global par timer. The ParTimer setter disposes the previous value, so replacing it
        /// or setting null also disposes the old timer.
        /// </summary>
        private ITelemetryTimer _parTimer;
        private INetworkingInfoViewModel _networkInfo;
        private bool _disposed;
        /// <summary>
        /// Optional replay model. If it is non-null and the service is a replay service, the
        /// constructor builds the replay view model. NavigateBack also uses it to decide to open
        /// the replay filter screen after the main menu.
        /// </summary>
        private readonly ReplayModel _model;
        /// <summary>
        /// Loop mode makes an alarm sound repeat until PlayAlarmSounds stops it or switches to
        /// another file.
        /// </summary>
        private readonly WinApiMediaPlayer _mediaPlayer;

        #endregion
        
        /// <summary>
        /// The steps run in order. Settings are registered, PreventClose is set, the service events
        /// are attached, the first screens are shown, and the shell subscribes to messages. Only
        /// then are the local user set and a state broadcast requested, so state arriving after the
        /// request finds all handlers in place.
        /// </summary>
        [ImportingConstructor]
        public TelemetryShellViewModel(
            IServiceLocator serviceLocator,
            ITelemetryService telemetryService,
            ITelemetrySettings settings,
            ITelemetryShellViewModelContentFactory telemetryShellViewModelContentFactory,
            ReplayModel model = null)
        {
            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            // Dispose removes this registration again, checking first through
            // ServiceLocator.Instance.Contains.
            serviceLocator.Add(settings);

            // Blocks closing the application while this shell exists. Dispose releases it.
            SettingsSingleton.Instance.PreventClose = true;

            _serviceLocator = serviceLocator;

            _telemetryShellViewModelContentFactory = telemetryShellViewModelContentFactory;

            _telemetryService = telemetryService;

            _model = model;

            // update AIS
            serviceLocator.Resolve<ITelemetryAltairGasData>().Update();

            // Hooked before any content is created, so notification and tick events already feed
            // the shared list while the first screen is built.
            AttachToService(_telemetryService);

            ShowNetworkingInfo();
            // Goes through the ActivateItem override, so the first content screen also sets the
            // headline and the navigation flags.
            ShowMonitoring();

            Messenger.Subscribe(this);

            // The local node's user fields must be filled before BroadcastStateRequest, so the
            // broadcast state carries this user.
            SetLocalNodeUser();
            _telemetryService.BroadcastStateRequest();

            _mediaPlayer = new WinApiMediaPlayer { IsLoopMode = true };
            PropertyChanged += OnPropertyChanged;

            // Replay needs both a replay model and a service that implements ITelemetryReplay. The
            // callbacks let the replay view model reset the telemetry, move the replay clock, hide
            // the alarms panel and empty the notification list.
            if (_model != null && _telemetryService is ITelemetryReplay)
            {
                ReplayViewModel = new TelemetryReplayViewModel(_model, () => _telemetryService.ResetTelemetry(), (now) =>
                {
                    // Checked inside the callback because it runs later, when the replay view
                    // model moves its clock.
                    if (_telemetryService != null)
                    {
                        ((ITelemetryReplay) _telemetryService).SetNow(now);
                    }
                }, HideAlarms, ClearNotifications);
            }
        }

        /// <summary>
        /// Copies id, user name, first and last name from the application principal, resolved
        /// through IIoC, onto the local telemetry node's user.
        /// </summary>
        private void SetLocalNodeUser()
        {
            var principal = _serviceLocator.Resolve<IIoC>().Get<IAppPrincipal>();
            _telemetryService.LocalNode.User.Id = principal.AppIdentity.Id;
            _telemetryService.LocalNode.User.UserName = principal.AppIdentity.Name;
            _telemetryService.LocalNode.User.FirstName = principal.AppIdentity.FirstName;
            _telemetryService.LocalNode.User.LastName = principal.AppIdentity.LastName;
        }

        /// <summary>
        /// Runs the same shared Dispose routine with disposing set to false. If Dispose already
        /// ran, the shared disposed flag makes this call return at once.
        /// </summary>
        ~TelemetryShellViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, ref _disposed);
        }
        
        public bool IsInReplayMode
        {
            // Replay mode is decided only by the runtime type of the injected service, not by
            // whether a replay model was passed.
            get { return _telemetryService is ITelemetryReplay; }
        }

        public bool CanNavigateBaseStations
        {
            get
            {
                // Holds the service's read lock while BaseStations is enumerated, so the Any call
                // reads the collection that the lock guards.
                using (_telemetryService.ReadLock.Acquire())
                {
                    return _telemetryService.BaseStations.Any();
                }
            }
        }

        /// <summary>
        /// Tab item "Filter" must be disabled if a filter tab item is in navigation (means current filter hasn't been activated yet) or when sector or alphabase is shown.
        /// Also it must be disabled when default filter has been choosen (means no filter has been selected)
        /// </summary>
        public bool CanShowActiveFilterTab
        {
            // True only with no filter editor open, neither sectors nor base stations shown, and a
            // filter that is not the default; replay mode forces true. For example, monitoring
            // shown, no editor and a non-default filter gives true. Whenever the result is true,
            // this getter also raises change notices for ActiveFilterType and CanResetFilter, so
            // bindings read them again.
            get
            {
                var result = EditViewModel == null && !(ActiveItem is TelemetrySectorsViewModel) && !(ActiveItem is TelemetryBaseStationsViewModel) && !_telemetryService.MonitoringFilter.IsDefaultFilter();

                if (IsInReplayMode)
                {
                    result = true;
                }

                if (result)
                {
                    NotifyOfPropertyChange(() => ActiveFilterType);
                }

                if (result)
                {
                    NotifyOfPropertyChange((() => CanResetFilter));
                }

                return result;
            }
        }

        public bool CanNavigateHome
        {
            get { return GetNavigateTarget() == NavigateTarget.MainMenu; }
        }

        /// <summary>
        /// Checked in order: a Global view state wins; otherwise any monitored base station gives
        /// BaseStations; anything else counts as Sections. For example, a non-global filter with
        /// two monitored base stations yields BaseStations.
        /// </summary>
        public FilterType ActiveFilterType
        {
            get
            {
                if (_telemetryService.MonitoringFilter.FilterType == ViewStateType.Global)
                {
                    return FilterType.Global;
                }
                else if (_telemetryService.MonitoringFilter.MonitoredBaseStations.Any())
                {
                    return FilterType.BaseStations;
                }
                else
                {
                    return FilterType.Sections;
                }
            }
        }

        /// <summary>
        /// False only for a base-station filter in replay mode. Every other combination allows the
        /// reset.
        /// </summary>
        public bool CanResetFilter => ActiveFilterType != FilterType.BaseStations || !(_telemetryService is ITelemetryReplay);

        private string _headline;
        public string Headline
        {
            get { return _headline; }
            set
            {
                _headline = value;
                NotifyOfPropertyChange(() => Headline);
            }
        }

        public string PrincipalName
        {
            // Resolves IAppPrincipal straight from the locator, while SetLocalNodeUser gets it
            // through IIoC.
            get { return _serviceLocator.Resolve<IAppPrincipal>().AppIdentity.DisplayName; }
        }

        public DateTime SystemTime
        {
            get
            {
                // In replay the displayed time comes from the replay view model's incident clock
                // instead of the service clock.
                if (_telemetryService is ITelemetryReplay)
                {
                    return _replayViewModel.IncidentNow;
                }
                return _telemetryService.SystemTime;
            }
        }

        /// <summary>
        /// Counted fresh on each read. Items whose IsShownInList is false are left out.
        /// TelemetryServiceOnNotificationsChanged reads this before and after a change to decide
        /// whether to refresh.
        /// </summary>
        public int WarningCount
        {
            get { return _notifications.Count(item => item.Severity == Severity.Warning && item.IsShownInList); }
        }

        public int AlarmCount
        {
            get { return _notifications.Count(item => item.Severity == Severity.Alarm && item.IsShownInList); }
        }

        public string TeamInformation
        {
            get
            {
                var assignedTeams = 0;
                var allIcms = 0;

                // ICMs and teams are read under one read lock, so both counts come from the same
                // state.
                using (_telemetryService.ReadLock.Acquire())
                {
                    var icms = _telemetryService.Icms;

                    allIcms = icms.Count();
                    // A team counts as assigned when at least one of its devices is a current ICM.
                    // So 3 of 5 teams with ICM devices out of 7 ICMs reads "3/7".
                    assignedTeams = _telemetryService.Teams.Count(team => icms.Any(icm => team.Devices.Contains(icm.Id)));
                }

                // Right-to-left cultures swap the order, giving "7/3" for the example above. A
                // zero count is shown as "-", so with no ICMs the text is "-/-".
                return string.Format(CultureInfo.CurrentCulture.TextInfo.IsRightToLeft ? "{1}/{0}" : "{0}/{1}", assignedTeams == 0 ? "-" : assignedTeams.ToString(), allIcms == 0 ? "-" : allIcms.ToString());
            }
        }

        public int PendingIcmCount => _telemetryService.IcmsPending.Count();

        public ITelemetryTimer ParTimer
        {
            get { return _parTimer; }
            set
            {
                // The old timer is disposed only after the field points at the new one.
                var old = _parTimer;
                _parTimer = value;
                old.SafeDispose();
            }
        }

        public TelemetryReplayViewModel ReplayViewModel
        {
            get
            {
                return _replayViewModel;
            }
            set
            {
                // The change notice goes out before the old replay view model is disposed, so
                // bindings move to the new value first.
                var replayViewModel = _replayViewModel;
                _replayViewModel = value;
                NotifyOfPropertyChange(() => ReplayViewModel);
                replayViewModel.SafeDispose();
            }
        }

        public TelemetryTimerViewModel ParTimerViewModel
        {
            get { return _parTimerViewModel; }
            set
            {
                var oldValue = _parTimerViewModel;
                _parTimerViewModel = value;
                NotifyOfPropertyChange(() => ParTimerViewModel);
                oldValue.SafeDispose();
            }
        }

        public object EditViewModel
        {
            get
            {
                return _editViewModel;
            }
            set
            {
                var oldValue = _editViewModel;
                // Anything other than a TelemetryFilterEditConductor, null included, leaves the
                // field null. A non-null conductor is linked back to this shell as its IEditShell.
                _editViewModel = value as TelemetryFilterEditConductor;
                if (_editViewModel != null) _editViewModel.EditShell = this;
                NotifyOfPropertyChange(() => EditViewModel);
                // The filter tab depends on EditViewModel being null, so opening or closing the
                // editor must refresh it.
                NotifyOfPropertyChange(() => CanShowActiveFilterTab);
                oldValue.SafeDispose();
            }
        }

        public TelemetryWarningsViewModel Warnings
        {
            get { return _warningsViewModel; }
            set
            {
                var oldValue = _warningsViewModel;
                _warningsViewModel = value;
                NotifyOfPropertyChange(() => Warnings);
                oldValue.SafeDispose();
                // GetNavigateTarget returns CloseWarnings while the warnings panel exists, so the
                // home-button state depends on it.
                NotifyOfPropertyChange(() => CanNavigateHome);
            }
        }

        public TelemetryAlarmsViewModel Alarms
        {
            get { return _alarmsViewModel; }
            set
            {
                var oldvalue = _alarmsViewModel;
                // Published before the swap, so the app bar is hidden whenever the alarms panel is
                // opened or closed.
                Messenger.Publish(new HideAppBarMessage());
                _alarmsViewModel = value;
                NotifyOfPropertyChange(() => Alarms);
                oldvalue.SafeDispose();
            }
        }

        public INetworkingInfoViewModel NetworkInfo
        {
            get { return _networkInfo; }
            // Set once, by ShowNetworkingInfo, which raises the change notice itself.
            private set
            {
                _networkInfo = value;
            }
        }

        public BatteryState LocalAccuBaseState
        {
            get
            {
                // The node whose id matches this computer's unique id adds its base stations to
                // those of LocalNode. A base station present in both lists is counted twice, which
                // does not change the minimum taken below.
                var currentNode = _telemetryService.Nodes.FirstOrDefault(node => node.Id == Computer.UniqueIdOfComputer());

                var localBases = new List<IAlphaBase>();
                localBases.AddRange(_telemetryService.LocalNode.BaseStations.OfType<IAlphaBase>());
                if (currentNode != null)
                {
                    localBases.AddRange(currentNode.BaseStations.OfType<IAlphaBase>());
                }

                // Only battery-powered alpha bases count; mains-powered ones never affect the
                // state.
                localBases = localBases.Where(baseStation => baseStation.PowerSupply == AlphaBasePowerSupply.Battery).ToList();

                // Any battery base that reports power lost gives Empty, whatever the power
                // readings of the others.
                if (this.PowerLostSoEmpty(localBases, true))
                {
                    return BatteryState.Empty;
                }

                if (!localBases.Any())
                {
                    return BatteryState.Unknown;
                }

                // The weakest battery decides. With powers 80 and 40 the minimum of 40 gives Low.
                // The bands are 75 and up Full, 50 to 74 High, 25 to 49 Low, and below 25 Empty.
                var power = localBases.Min(baseStation => baseStation.Power);
                if (power >= 75) return BatteryState.Full;
                if (power >= 50) return BatteryState.High;
                if (power >= 25) return BatteryState.Low;
                return BatteryState.Empty;
            }
        }

        public bool IsPrivateIncident => _telemetryService.IsPrivateIncident;
        
#pragma warning disable S3397 // Private virtual methods should be used
        public void Dispose()
#pragma warning restore S3397 // Private virtual methods should be used
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            // Passes this shell's own field by reference, so the shared routine can mark it as
            // disposed.
            Dispose(true, ref _disposed);
        }

        /// <summary>
        /// PreventClose is released by the first call only, so a repeated call or the finalizer of
        /// a disposed shell does not unblock closing while another shell is open.
        /// </summary>
        public void Dispose(bool disposing, ref bool disposed)
        {
            // Every later call returns here without touching the settings flag or the resources
            // again.
            if (disposed)
            {
                return;
            }

            SettingsSingleton.Instance.PreventClose = false;

            // Removes the settings that the constructor registered. It goes through the static
            // ServiceLocator.Instance, not the injected locator.
            if (ServiceLocator.Instance.Contains<ITelemetrySettings>())
            {
                ServiceLocator.Instance.Remove<ITelemetrySettings>();
            }

            // The par timer and the looping sound stop before anything else is torn down.
            _parTimer.SafeDispose();

            _mediaPlayer.Dispose();

            // From here on, aggregator messages no longer reach the handlers below, which use the
            // content and service disposed next.
            Messenger.Unsubscribe(this);

            // CM navigates NavigationRoot to new content, which cleans ActiveItem
            using (ActiveItem)
            {
                // ActiveItem is disposed directly here, and the enclosing using block disposes the
                // same reference when it ends.
                if (ActiveItem != null)
                {
                    ActiveItem.Dispose();
                }
            }

            if (_telemetryService != null)
            {
                // Removes all nine service event handlers, so the service no longer calls back
                // into this shell.
                DetachFromService(_telemetryService);
            }

            // Each notification model is disposed before the list is cleared. The panels hold a
            // reference to this list, so they see it empty.
            _notifications.ForEach(item =>
            {
                item.Dispose();
            });
            _notifications.Clear();

            ParTimerViewModel.SafeDispose();
            Warnings.SafeDispose();
            Alarms.SafeDispose();
            _telemetryService.SafeDispose();
            _networkInfo.SafeDispose();
            _editViewModel.SafeDispose();
            _replayViewModel.SafeDispose();

            // explicit created pressure images must be removed first
            TelemetryCylinderViewModel.ResetPressureAlarmValues();

            // Reset through the type because the buffer lives beyond one shell; the next shell
            // then starts with fresh alarm settings.
            TelemetryNotificationBase.ResetAlarmSettingsBuffer();

            // Set only at the end. If any step above throws, the flag stays false and a later call
            // runs the whole routine again.
            disposed = true;
        }

#pragma warning disable S3397 // Private virtual methods should be used
        public void Cancel()
#pragma warning restore S3397 // Private virtual methods should be used
        {
            // Clearing EditViewModel goes through its setter, which disposes the conductor and
            // refreshes the filter tab.
            EditViewModel = null;
        }

#pragma warning disable S3397 // Private virtual methods should be used
        public void Accept()
#pragma warning restore S3397 // Private virtual methods should be used
        {
            // Behaves exactly like Cancel: the editor is closed and disposed through the setter.
            EditViewModel = null;
        }

        /// <summary>
        /// The using statement captures the previous ActiveItem before base.ActivateItem replaces
        /// it, and disposes it when the block ends. Moving from monitoring to sectors therefore
        /// disposes the monitoring view model. The headline and both navigation flags depend on the
        /// active item, so they are refreshed inside the block.
        /// </summary>
        public override void ActivateItem(IViewModelBase item)
        {
            using (ActiveItem)
            {
                base.ActivateItem(item);
                this.SetHeadline(item);

                NotifyOfPropertyChange(() => CanNavigateHome);
                NotifyOfPropertyChange(() => CanShowActiveFilterTab);
            }
        }

        private void SetHeadline(IViewModelBase item)
        {
            // Uses the item's DisplayName unless it equals ActiveItem.ToString(). After activation
            // the item is the ActiveItem, so a DisplayName equal to its own ToString text yields
            // an empty headline. A null item also clears it.
            var headline = item != null && item.DisplayName != ActiveItem.ToString() ? item.DisplayName : string.Empty;
            Headline = headline;
        }

        public void NavigatePendingIcms()
        {
            // Does nothing if the pending view is already active. Unlike the sectors and
            // base-station views, it leaves an open filter editor in place.
            if (ActiveItem is TelemetryIcmsPendingViewModel) { return; }
            var viewModel = new TelemetryIcmsPendingViewModel(_serviceLocator, _telemetryService);
            IoC.BuildUp(viewModel);
            ActivateItem(viewModel);
        }

        public void NavigateSectors()
        {
            if (ActiveItem is TelemetrySectorsViewModel) { return; }

            // The filter editor is closed first, because the filter tab is not available while
            // sectors are shown.
            EditViewModel = null;
            var viewModel = new TelemetrySectorsViewModel(_serviceLocator, _telemetryService);
            IoC.BuildUp(viewModel);
            ActivateItem(viewModel);
        }

        public void NavigateBaseStations()
        {
            if (ActiveItem is TelemetryBaseStationsViewModel) { return; }

            // Closes the filter editor for the same reason as the sectors view.
            EditViewModel = null;

            var viewModel = new TelemetryBaseStationsViewModel(_serviceLocator, _telemetryService);
            IoC.BuildUp(viewModel);
            ActivateItem(viewModel);
        }

        /// <summary>
        /// Replaces any running par timer; the setter disposes the old one. A value of 15 gives a
        /// 15-minute TimeSpan. On Elapsed a global par-timer warning is added and the warning panel
        /// and sound are refreshed. Finished stops and clears the timer. The timer is registered
        /// with the service's timer handler only after all handlers are wired.
        /// </summary>
        public void StartParTimer(int durationInMinutes)
        {
            ParTimer = new TelemetryTimer(TimeSpan.FromMinutes(durationInMinutes));
            ParTimer.Elapsed += (sender, args) =>
                {
                    // A new notification model is created for each Elapsed event, so each one is
                    // confirmed separately.
                    var parTimerNotification = new TelemetryNotificationModelGlobalParTimer(_telemetryService, _serviceLocator.Resolve<IIoC>());

                    // When confirmed, the model leaves the shared list and is disposed. The
                    // warning count and sound are then recalculated, which stops the sound if
                    // nothing else needs it.
                    parTimerNotification.Confirmed += (s, a) =>
                        {
                            var model = s as ITelemetryNotificationModel;
                            _notifications.Remove(model);
                            model.Dispose();
                            NotifyOfPropertyChange(() => WarningCount);
                            _warningsViewModel.Invalidate();
                            PlayAlarmSounds();
                        };

                    _notifications.Add(parTimerNotification);
                    NotifyOfPropertyChange(() => WarningCount);
                    if (_warningsViewModel != null)
                        _warningsViewModel.Invalidate();
                    PlayAlarmSounds();
                };
            // Finishing goes through StopParTimer, so unregistering and disposing follow the same
            // path as a manual stop.
            ParTimer.Finished += (sender, args) => this.StopParTimer();

            ParTimerViewModel = new TelemetryTimerViewModel(_telemetryService, ParTimer);

            _telemetryService.TimerHandler.Register(ParTimer);
        }

        public void ResetFilterToDefault(MouseButtonEventArgs e)
        {
            _telemetryService.MonitoringFilter.ResetToDefaultFilter();

            NotifyOfPropertyChange(() => CanShowActiveFilterTab);
            // Other views learn of the reset through this message. The shell itself only refreshes
            // the filter tab.
            Messenger.Publish(new TelemetryFilterChangeMessage());

            // The mouse event is marked handled so that the click does not also reach the elements
            // underneath. Message handlers pass null here.
            if (e != null) e.Handled = true;
        }

        public void ShowFilter(MouseButtonEventArgs e)
        {
            // Opens an editor only if none is open; a second call leaves the current one.
            if (EditViewModel == null)
            {
                EditViewModel = new TelemetryFilterEditConductor(_serviceLocator, _telemetryService);
            }

            if (e != null) e.Handled = true;
        }

        public void StopParTimer()
        {
            // Unregisters before ParTimer is set to null, because the setter disposes the timer
            // that the handler still references.
            _telemetryService.TimerHandler.Unregister(ParTimer);

            ParTimer = null;
            ParTimerViewModel = null;
        }

        public void PauseParTimer()
        {
            ParTimer.Pause();
        }

        public void ResumeParTimer()
        {
            // Restarts from the service's current clock, so the paused interval is measured
            // against telemetry time.
            ParTimer.Start(_telemetryService.SystemTime);
        }

        public void ShowWarnings()
        {
            // The warnings panel calls this when an item dissipates. It closes the panel once no
            // shown warning is left, then refreshes the count.
            Action onDissipated = () =>
                {
                    if (WarningCount == 0) Warnings = null;
                    NotifyOfPropertyChange(() => WarningCount);
                };

            // Works as a toggle: it opens a panel when none exists and closes the existing one
            // otherwise.
            Warnings = _warningsViewModel == null ? new TelemetryWarningsViewModel(_serviceLocator, _telemetryService, _notifications, onDissipated) : null;
        }

        public void HideAlarms()
        {
            // Passed to the replay view model as its hide callback. The setter also publishes
            // HideAppBarMessage.
            Alarms = null;
            NotifyOfPropertyChange(() => Alarms);
        }

        public void ClearNotifications()
        {
            // Passed to the replay view model as its clear callback; it empties the same list that
            // both panels read.
            _notifications.Clear();
        }

        public void ShowAlarms()
        {
            // Unlike the warnings callback, this one only closes the panel and raises no count
            // notice.
            Action onDissipated = () =>
            {
                if (AlarmCount == 0) Alarms = null;
            };

            if (IsInReplayMode)
            {
                // In replay the replay view model is told the current service time before the
                // panel toggles.
                ReplayViewModel.SetDbAlarm(_telemetryService.SystemTime);
            }

            // Toggle, as in ShowWarnings. When TelemetryServiceOnNotificationsChanged calls this,
            // Alarms is already null, so it always opens the panel there.
            Alarms = _alarmsViewModel == null ? new TelemetryAlarmsViewModel(_serviceLocator, _telemetryService, _notifications, onDissipated) : null;
        }

        public void ShowAppBar()
        {
            // The app bar is not offered while a replay view model exists.
            if (ReplayViewModel == null)
            {
                Messenger.Publish(new ShowAppBarMessage());
            } 
        }

        /// <summary>
        /// Checked in order, and the first match wins. An open warnings panel beats everything;
        /// team details and pending ICMs go back to monitoring. Sectors or base stations go back
        /// only with a valid filter, otherwise None. Active grouping is reset next; only then is
        /// the target the main menu. For example, warnings open over the sectors view give
        /// CloseWarnings.
        /// </summary>
        private NavigateTarget GetNavigateTarget()
        {
            if (Warnings != null) return NavigateTarget.CloseWarnings;
            if (ActiveItem is TelemetryTeamDetailsViewModel ||
                ActiveItem is TelemetryTeamDetailsUnassignedViewModel) return NavigateTarget.Monitoring;
            if (ActiveItem is TelemetrySectorsViewModel) return _telemetryService.MonitoringFilter.HasValidFilter() ? NavigateTarget.Monitoring : NavigateTarget.None;
            if (ActiveItem is TelemetryBaseStationsViewModel) return _telemetryService.MonitoringFilter.HasValidFilter() ? NavigateTarget.Monitoring : NavigateTarget.None;
            if (ActiveItem is TelemetryIcmsPendingViewModel) return NavigateTarget.Monitoring;
            if (_telemetryService.GroupedBy != TelemetryGrouping.None) return NavigateTarget.ResetGrouping;

            return NavigateTarget.MainMenu;
        }

        /// <summary>
        /// Set by SwitchToReportCoroutine and SwitchToReplayCoroutine during the cancellation
        /// dialogs, and read by the last step of NavigateBack.
        /// </summary>
        private bool switchToReports;
        private bool switchToReplay;

        /// <summary>
        /// Caliburn runs this as a coroutine and starts each yielded result only after the previous
        /// one completes. The flags are cleared at the start so that an earlier run leaves no
        /// report or replay choice behind. If a yielded dialog reports cancellation, Caliburn stops
        /// the sequence and the main-menu step is not reached.
        /// </summary>
        public IEnumerator<IResult> NavigateBack()
        {
            switchToReports = false;
            switchToReplay = false;

            switch (GetNavigateTarget())
            {
                case NavigateTarget.CloseWarnings:
                    yield return new ActionCoroutine(() => Warnings = null);
                    break;

                case NavigateTarget.Monitoring:
                    yield return new ActionCoroutine(ShowMonitoring);
                    break;

                case NavigateTarget.ResetGrouping:
                    // Published without yielding. This shell's own handler only refreshes
                    // CanNavigateHome on the UI thread.
                    Messenger.Publish(new TelemetryGroupByMessage(TelemetryGrouping.None));
                    break;

                case NavigateTarget.None:
                    break;

                default:
                    if (IsInReplayMode)
                    {
                        // A replay session is stopped through the replay view model and skips the
                        // cancellation dialogs.
                        ReplayViewModel.ButtonStop();
                    }
                    else
                    {
                        // Each cancellation step is passed on one by one, so dialogs and actions
                        // run in sequence within this coroutine.
                        foreach (var result in ProcessCancellation())
                        {
                            yield return result;
                        }
                    }

                    // 17. Navigate to MainMenu or alternative (see coroutine above)
                    yield return new ActionCoroutine(() =>
                    {
                        // show menu screen
                        var shellViewModel = _serviceLocator.Resolve<IIoC>().Get<MainMenuViewModel>();
                        // The main menu is shown first. The follow-up screen below is published
                        // after it, so it ends up on top.
                        var showMessage = new ShellSetActiveItem(shellViewModel);
                        Messenger.Publish(showMessage);
                        Messenger.Publish(new ShowShellMessage());

                        // A replay model takes precedence over both flags, so replay sessions
                        // return to the replay filter screen whatever was chosen.
                        if (_model != null)
                        {
                            // open filtered replay
                            var filterViewModel =
                                  new IncidentFilteredViewModel(new FilteredIncidentSettings
                                  {
                                      IsReplayMode = true,
                                      HeadlineResourceName = "ReplayHeader"
                                  });

                            var showReplayFilterMessage = new ShellSetActiveItem(filterViewModel);
                            Messenger.Publish(showReplayFilterMessage);
                        }
                        else if (switchToReports)
                        {
                            // open filtered report
                            var filterViewModel =
                                new IncidentFilteredViewModel(new FilteredIncidentSettings
                                    {
                                        IsReplayMode = false
                                    });

                            // Loads the most recent filter before the screen is published, so the
                            // report view opens already filtered.
                            filterViewModel.ExecuteGetMostCurrentFilter();

                            var showFilterMessage = new ShellSetActiveItem(filterViewModel);
                            Messenger.Publish(showFilterMessage);
                        }
                        else if (switchToReplay)
                        {
                            // open filtered replay
                            var filterViewModel =
                                new IncidentFilteredViewModel(new FilteredIncidentSettings
                                    {
                                        IsReplayMode = true,
                                        HeadlineResourceName = "ReplayHeader"
                                    })
                                {
                                    // Unlike the replay-model branch, this replay filter screen
                                    // activates all entries.
                                    ActivateAll = true
                                };

                            filterViewModel.ExecuteGetMostCurrentFilter();

                            var showFilterMessage = new ShellSetActiveItem(filterViewModel);
                            Messenger.Publish(showFilterMessage);
                        }
                    });
                    break;
            }
        }

        #region IHandle implementation

        public void Handle(TelemetryGroupByMessage message)
        {
            // The change notice is queued on the UI thread without waiting, whatever thread
            // delivered the message.
            Execute.OnUIThreadAsync(() => NotifyOfPropertyChange(() => CanNavigateHome));
        }

        public void Handle(TelemetryHeadlineChangedMessage message)
        {
            Headline = message.NewHeadline;
        }

        public void Handle(TelemetryShowFilterMessage message)
        {
            ShowFilter(null);
        }

        public void Handle(TelemetryShowTeamsMessage message)
        {
            // Grouping is cleared before navigating, so GetNavigateTarget no longer returns
            // ResetGrouping afterwards.
            _telemetryService.GroupedBy = TelemetryGrouping.None;
            ShowMonitoring();
        }

        public void Handle(TelemetryShowSectorsMessage message)
        {
            _telemetryService.GroupedBy = TelemetryGrouping.None;
            NavigateSectors();
        }

        public void Handle(TelemetryShowBaseStationsMessage message)
        {
            _telemetryService.GroupedBy = TelemetryGrouping.None;
            NavigateBaseStations();
        }

        public void Handle(SettingsChangedMessage message)
        {
            // Only a visible par timer panel picks up a new counting direction; timers started
            // later get it from wherever the panel reads it.
            if (_parTimerViewModel != null)
                _parTimerViewModel.Direction = message.Telemetry.TimerDirection;
        }

        public void Handle(TelemetryEvacuateAllMessage message)
        {
            // Passed straight to the service; the shell keeps no state about the evacuation.
            _telemetryService.EvacuateAll();
        }

        public void Handle(TelemetryCloseAlarmsMessage message)
        {
            // Goes through the setter, so the old panel is disposed and the app bar is hidden.
            Alarms = null;
        }

        public void Handle(CanShowAppBarButtonMessage message)
        {
            // The three flags describe what is on screen now and feed both passes below.
            bool isAlarmsOrWarningsShown = Alarms != null || Warnings != null;
            bool isEditViewModelShown = ActiveItem is IEditShell && (ActiveItem as IEditShell).EditViewModel != null;
            bool isTelemetryMonitoringViewModelShown = ActiveItem is TelemetryMonitoringViewModel;

            // avoid appbar button conflict while showing warnings or alarms
            if (isAlarmsOrWarningsShown)
            {
                if (message.Button == AppBarButton.TelemetryShowTelemetryFilter
                    || message.Button == AppBarButton.TelemetryAddSector
                    || message.Button == AppBarButton.TelemetryAddTeam
                    || message.Button == AppBarButton.TelemetryAddPerson
                    || message.Button == AppBarButton.TelemetryEditTeam
                    || message.Button == AppBarButton.TelemetryIncidentData
                    || message.Button == AppBarButton.TelemetryStatusView
                    || message.Button == AppBarButton.TelemetryTaskForAll)
                {
                    message.CanShow = false;
                    message.IsCanShowLocked = true;
                }
            }
            else if (message.Button == AppBarButton.TelemetryAddSector
                || message.Button == AppBarButton.TelemetryAddPerson)
            {
                message.CanShow = false;
                message.IsCanShowLocked = false;
            }

            // The second pass runs only for a button that is hidden and not locked. For example,
            // with monitoring shown, no panel, no editor and no replay, AddSector becomes visible.
            if (!message.CanShow && !message.IsCanShowLocked)
            {
                switch (message.Button)
                {
                    case AppBarButton.TelemetryShowTelemetryFilter:
                        message.CanShow = isTelemetryMonitoringViewModelShown && !isAlarmsOrWarningsShown && !isEditViewModelShown;
                        message.IsCanShowLocked = isAlarmsOrWarningsShown;
                        break;

                    case AppBarButton.TelemetryEvacuateAll:
                        // Evacuation needs at least one ICM and is not offered in replay, even
                        // while panels are open.
                        message.CanShow = _telemetryService.IcmCount > 0 && !IsInReplayMode;
                        break;

                    case AppBarButton.TelemetryAddSector:
                        message.CanShow = (isTelemetryMonitoringViewModelShown || ActiveItem is TelemetrySectorsViewModel) && !isAlarmsOrWarningsShown && !isEditViewModelShown && !IsInReplayMode;
                        break;

                    case AppBarButton.TelemetryAddTeam:
                        message.CanShow = (isTelemetryMonitoringViewModelShown || ActiveItem is TelemetryTeamDetailsUnassignedViewModel) && !isAlarmsOrWarningsShown && !isEditViewModelShown && !IsInReplayMode;
                        break;

                    case AppBarButton.TelemetryAddPerson:
                        message.CanShow = (isTelemetryMonitoringViewModelShown || ActiveItem is TelemetryTeamDetailsViewModel || ActiveItem is TelemetryTeamDetailsUnassignedViewModel) && !isAlarmsOrWarningsShown && !isEditViewModelShown && !IsInReplayMode;
                        break;

                    case AppBarButton.TelemetryEditTeam:
                        message.CanShow = ActiveItem is TelemetryTeamDetailsViewModel && !isAlarmsOrWarningsShown && !isEditViewModelShown && !IsInReplayMode;
                        break;

                    case AppBarButton.TelemetryIncidentData:
                        message.CanShow = !isAlarmsOrWarningsShown && !isEditViewModelShown && !IsInReplayMode;
                        break;

                    case AppBarButton.TelemetryStatusView:
                        message.CanShow = !isAlarmsOrWarningsShown && !isEditViewModelShown && !IsInReplayMode;
                        break;

                    case AppBarButton.TelemetryTaskForAll:
                        message.CanShow = isTelemetryMonitoringViewModelShown && !isAlarmsOrWarningsShown && !isEditViewModelShown && _telemetryService.IcmCount >0 && !IsInReplayMode;
                        break;
                }
            }
        }

        public void Handle(TelemetryShowMonitoringMessage message)
        {
            ShowMonitoring();
        }

        public void Handle(TelemetryShowTeamDetailsMessage message)
        {
            // A null team asks for the unassigned ICMs view. That view is skipped when no ICM
            // lacks a team.
            if (message.Team == null && !_telemetryService.IcmsWithoutTeam.Any())
            {
                return;
            }

            // A real team opens its detail view; null opens the unassigned-ICM view. The cast
            // gives both branches one type.
            var viewModel = message.Team != null
                ? (ViewModelBase)new TelemetryTeamDetailsViewModel(_serviceLocator, _telemetryService, message.Team)
                : new TelemetryTeamDetailsUnassignedViewModel(_serviceLocator, _telemetryService);

            IoC.BuildUp(viewModel);
            ActivateItem(viewModel);
        }

        public void Handle(TelemetryTeamTimerStart message)
        {
            // Ignores messages for a null team or one that the service no longer lists.
            if (message.Team == null || !_telemetryService.Teams.Contains(message.Team))
            {
                return;
            }

            // The team is the timer's owner, which lets the stop, pause and resume handlers find
            // it through ByOwner.
            OwnedTelemetryTimer newTimer = new OwnedTelemetryTimer(TimeSpan.FromMinutes(message.Minutes), message.Team);

            newTimer.Elapsed += (sender, args) =>
                {
                    // Each elapse adds a local warning to the team itself, carrying a complete
                    // clone of the team as it was at that moment.
                    message.Team.Notifications.Add(new TeamNotification
                        {
                            Id = Guid.NewGuid(),
                            CreatedAt = _telemetryService.SystemTime,
                            Severity = Severity.Warning,
                            IsLocal = true,
                            NotificationType = TeamNotificationType.ParTimerElapsed,
                            Team = message.Team.Clone(CloneType.CompleteTeam),
                        });
                };

            TelemetryMonitoringTeamViewModel teamViewModel = null;
            TelemetryMonitoringViewModel monitoringViewModel = ActiveItem as TelemetryMonitoringViewModel;
            if (monitoringViewModel != null)
            {
                // The team row is looked up once, when the timer starts. If the monitoring view is
                // not active, no row is attached now or detached later.
                teamViewModel = monitoringViewModel.Items.OfType<TelemetryMonitoringTeamViewModel>().FirstOrDefault(vm => vm.Id == message.Team.Id);
            }

            // When finished, the timer detaches from the row, unregisters from the handler and
            // disposes itself.
            newTimer.Finished += (s, a) =>
                {
                    if (teamViewModel != null)
                    {
                        teamViewModel.DetachFromParTimer();
                    }

                    if (_telemetryService != null)
                    {
                        _telemetryService.TimerHandler.Unregister(newTimer);
                    }

                    newTimer.Dispose();
                };

            _telemetryService.TimerHandler.Register(newTimer);

            if (teamViewModel != null)
            {
                teamViewModel.AttachToParTimer();
            }
        }

        public void Handle(TelemetryTeamTimerStop message)
        {
            // Stops every timer owned by the team; ToList copies the result before the timers are
            // stopped.
            _telemetryService.TimerHandler.ByOwner(message.Team).ToList().ForEach(timer => timer.Stop());

            TelemetryMonitoringViewModel monitoringViewModel = ActiveItem as TelemetryMonitoringViewModel;
            if (monitoringViewModel != null)
            {
                TelemetryMonitoringTeamViewModel teamViewModel = monitoringViewModel.Items.OfType<TelemetryMonitoringTeamViewModel>().FirstOrDefault(vm => vm.Id == message.Team.Id);
                if (teamViewModel != null)
                {
                    teamViewModel.DetachFromParTimer();
                }
            }
        }

        public void Handle(TelemetryTeamTimerPause message)
        {
            _telemetryService.TimerHandler.ByOwner(message.Team).ToList().ForEach(timer => timer.Pause());
        }

        public void Handle(TelemetryTeamTimerResume message)
        {
            // Only paused timers are resumed, restarting from the service's current clock; running
            // or stopped ones are left alone.
            _telemetryService.TimerHandler.ByOwner(message.Team).Where(timer => timer.State == TelemetryTimerState.Paused).ToList().ForEach(timer => timer.Start(_telemetryService.SystemTime));
        }

        #endregion

        /// <summary>
        /// With the flag false it always answers false. With true it answers true when any base in
        /// the list reports IsPowerLost; an empty list gives false.
        /// </summary>
        private bool PowerLostSoEmpty(IEnumerable<IAlphaBase> localBases, bool reportPowerLostAsEmpty)
        {
            if (reportPowerLostAsEmpty == false)
            {
                return false;
            }

            return localBases.Any(baseStation => baseStation.IsPowerLost);
        }

        private void ShowNetworkingInfo()
        {
            var networkInfo = _telemetryShellViewModelContentFactory.CreateNetworkingInfoViewModel(_serviceLocator);
            // The view model is built up through IIoC before it is assigned and announced.
            _serviceLocator.Resolve<IIoC>().BuildUp(networkInfo);
            NetworkInfo = networkInfo;
            NotifyOfPropertyChange(() => NetworkInfo);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
          // Reacts only to this shell's own DisplayName and sets the headline again from the
          // active item.
          if(args.PropertyName == "DisplayName")
            SetHeadline(ActiveItem); 
        }

        private void ShowMonitoring()
        {
            // A new monitoring view model is created each time. ActivateItem then disposes
            // whatever was active before.
            var monitoringViewModel = _telemetryShellViewModelContentFactory.CreateTelemetryMonitoringViewModel(_serviceLocator, _telemetryService);
            ActivateItem(monitoringViewModel);
        }

        /// <summary>
        /// A private incident follows its own short path. Otherwise the sequence branches on
        /// connected ICMs. With ICMs: warn, optionally choose report or replay, hand manual ICMs to
        /// another client, then close the incident if no other database node still has active ICMs.
        /// Without ICMs it looks for a running incident and asks accordingly.
        /// </summary>
        private IEnumerable<IResult> ProcessCancellation()
        {
            if (_telemetryService.IsPrivateIncident)
            {
                foreach (var result in ProcessCancellationOfPrivateIncident())
                {
                    yield return result;
                }
            }
            else
            {
                #region STEP 3

                // Holds a count, not a flag; any value above zero takes the branch with devices.
                var hasLocalDevicesConnected = _telemetryService.IcmCount;
                Logger.Trace("Cancellation sequence: step 3 (Any ICM connected?) [icms:{0}]", hasLocalDevicesConnected);
                if (hasLocalDevicesConnected > 0)
                {
                    #region STEP 4

                    Logger.Trace("Cancellation sequence: step 4 (Ask user: ! Quit accountability monitoring system?)");

                    // Offers two alternatives to plain quitting: the report view and the replay
                    // view.
                    var messageBoxWithNoReplacementOrAlternationAndWarning = _telemetryShellViewModelContentFactory.CreateMessengerConfirmAlternateRoutine(_serviceLocator.Resolve<IIoC>(),
                        Resources.MessageTelemetryTerminateConfirmHeader,
                        Resources.MessageTelemetryTerminateWithDevicesConfirmDescription,
                        Resources.MessageTelemetryTerminateAlternativeText,
                        Resources.MessageTelemetryTerminateAlternativeLabel,
                        Resources.MessageTelemetryTerminateAlternativeLabelReplay);

                    messageBoxWithNoReplacementOrAlternationAndWarning.Icon = ConfirmationDialogIcon.Warning;

                    // The result is read only after the dialog completes, because Caliburn resumes
                    // the iterator at that point.
                    yield return messageBoxWithNoReplacementOrAlternationAndWarning;

                    // #A.3.2.2 Optional transition to report view and continuation with step 7
                    if (messageBoxWithNoReplacementOrAlternationAndWarning.Result.Equals(AlternateMessageBoxResult.Alternation))
                    {
                        yield return SwitchToReportCoroutine();
                    }
                    else if (messageBoxWithNoReplacementOrAlternationAndWarning.Result.Equals(AlternateMessageBoxResult.SecondAlternation))
                    {
                        yield return this.SwitchToReplayCoroutine();
                    }

                    #endregion

                    /// STEP 5
                    int hasLocalManualDevices;
                    using (_telemetryService.ReadLock.Acquire())
                    {
                        hasLocalManualDevices = _telemetryService.LocalNode.BaseStations.SelectMany(station => station.Icms).Count();
                        Logger.Trace("Cancellation sequence: step 5 (Has local manual devices?) [icms:{0}]", hasLocalManualDevices);
                    }

                    if (hasLocalManualDevices > 0)
                    {
                        /// STEP 6
                        var otherNodes = _telemetryService.GetClientNodes().Except(new[] { _telemetryService.LocalNode }).ToList();
                        // Lists the other client nodes, without the local node, that could take
                        // over manual ICMs.
                        Logger.Trace("Cancellation sequence: step 6 (Other clients in network?) [clients:{0}]", otherNodes.Count);
                        if (otherNodes.Any())
                        {
                            #region STEP 7

                            Logger.Trace("Cancellation sequence: step 7 (Transfer manual persons to client (no user request))");

                            // Handed over without asking the user. The coroutine itself gives up
                            // if no connected node with base stations exists.
                            yield return this.TransferManualIcmsCoroutine(_telemetryService, otherNodes);

                            #endregion
                        }
                    }

                    /// STEP 8
                    if (!HasActiveIcmsConnectedToDatabase())
                    {
                        /// STEP 16
                        Logger.Trace("Cancellation sequence: step 16 (Close incident in database)");
                        // The incident is closed only when no other node on the database still has
                        // a connected ICM on a connected base station. The end time is the service
                        // clock when the iterator reaches this step, after the dialogs have
                        // completed.
                        yield return this.CloseLocalIncidentCoroutine(_telemetryService.SystemTime);
                    }
                }
                else
                {
                    #region STEP 10

                    // If resolving or reading the incident throws, the exception is swallowed and
                    // the id stays null, which leads to the plain confirmation of step 11.
                    ITelemetryIncident telemetryIncident;
                    Guid? currentIncidentId = null;

                    try
                    {
                        telemetryIncident = _serviceLocator.Resolve<ITelemetryIncident>();
                        if (telemetryIncident.HasCurrentIncident())
                        {
                            currentIncidentId = telemetryIncident.GetCurrentIncident().ID;
                        }

                        Logger.Trace("Cancellation sequence: step 10 (Is incident running?) [incident id:{0}]", currentIncidentId.HasValue ? currentIncidentId.Value.ToString() : "-");
                    }
                    catch (Exception)
                    {
                    }

                    // A running incident leads to steps 12 to 16; none leads to step 11.
                    if (currentIncidentId.HasValue && currentIncidentId.HasValue)
                    {
                        #region STEP 12

                        // is any other telemetry connected?
                        var otherNodes = _telemetryService.GetClientNodes().Except(new[] { _telemetryService.LocalNode }).ToList();
                        // Other client nodes decide whether quitting leaves the incident to them
                        // or offers to close it.
                        Logger.Trace("Cancellation sequence: step 12 (Other clients in network?) [clients:{0}]", otherNodes.Count);

                        if (otherNodes.Any())
                        {
                            #region STEP 13

                            // yes -> ask user if he wants to quit accountability monitoring system
                            // #A.5.1 Quit accountability system 
                            Logger.Trace("Cancellation sequence: step 13 (Ask user:? Quit accountability system?)");

                            // No description text is passed, so the dialog shows only the header
                            // and the two alternatives.
                            var messageBoxWithNoReplacementOrAlternation = _telemetryShellViewModelContentFactory.CreateMessengerConfirmAlternateRoutine(_serviceLocator.Resolve<IIoC>(),
                                Resources.MessageTelemetryTerminateConfirmHeader,
                                null,
                                Resources.MessageTelemetryTerminateAlternativeText,
                                Resources.MessageTelemetryTerminateAlternativeLabel,
                                Resources.MessageTelemetryTerminateAlternativeLabelReplay);

                            yield return messageBoxWithNoReplacementOrAlternation;

                            // #A.10.2.2 Optional transition to report view and continuation with step 17
                            if (messageBoxWithNoReplacementOrAlternation.Result.Equals(AlternateMessageBoxResult.Alternation))
                            {
                                yield return SwitchToReportCoroutine();
                            }
                            else if (messageBoxWithNoReplacementOrAlternation.Result.Equals(AlternateMessageBoxResult.SecondAlternation))
                            {
                                yield return this.SwitchToReplayCoroutine();
                            }

                            /// STEP 17
                            if (!HasOtherNodesConnectedToDatabase())
                            {
                                /// STEP 16
                                Logger.Trace("Cancellation sequence: step 16 (Close incident in database)");
                                // Closed only if no other telemetry node is on the database.
                                // Otherwise the incident stays open for the remaining nodes.
                                yield return this.CloseLocalIncidentCoroutine(_telemetryService.SystemTime);
                            }

                            #endregion
                        }
                        else
                        {
                            #region STEP 14

                            // ask user if he really wants to quit
                            // #A.5.2 Close incident completely
                            Logger.Trace("Cancellation sequence: step 14 (Ask user: ? Quit accountability monitoring system? + Close current incident?)");

                            // The only client left must decide whether the incident ends with it,
                            // so this dialog adds a checkbox.
                            var messageBoxWithNoReplacementOrAlternationAndCheckBox = _telemetryShellViewModelContentFactory.CreateMessengerConfirmAlternateRoutine(_serviceLocator.Resolve<IIoC>(),
                                Resources.MessageTelemetryTerminateConfirmHeader,
                                Resources.MessageTelemetryTerminateWithRunningIncidentConfirmDescription,
                                Resources.MessageTelemetryTerminateAlternativeText,
                                Resources.MessageTelemetryTerminateAlternativeLabel,
                                Resources.MessageTelemetryTerminateAlternativeLabelReplay);

                            messageBoxWithNoReplacementOrAlternationAndCheckBox.CheckBoxText = Resources.MessageTelemetryTerminateCloseRunningIncident;
                            // Closing the incident is preselected; the user must untick it to
                            // leave the incident running.
                            messageBoxWithNoReplacementOrAlternationAndCheckBox.IsChecked = true;

                            yield return messageBoxWithNoReplacementOrAlternationAndCheckBox;

                            // #A.10.2.2 Optional transition to report view and continuation with step 15
                            if (messageBoxWithNoReplacementOrAlternationAndCheckBox.Result.Equals(AlternateMessageBoxResult.Alternation))
                            {
                                yield return SwitchToReportCoroutine();
                            }
                            else if (messageBoxWithNoReplacementOrAlternationAndCheckBox.Result.Equals(AlternateMessageBoxResult.SecondAlternation))
                            {
                                yield return this.SwitchToReplayCoroutine();
                            }

                            // #A.10.2.1 
                            var closeRunningIncident = messageBoxWithNoReplacementOrAlternationAndCheckBox.IsChecked;

                            // IsChecked is read after the dialog has completed, so it holds the
                            // user's final choice.
                            Logger.Trace("Cancellation sequence: step 15 (Close incident?) [flag:{0}]", closeRunningIncident);

                            /// STEP 15
                            if (closeRunningIncident)
                            {
                                /// STEP 16
                                Logger.Trace("Cancellation sequence: step 16 (Close incident in database)");
                                yield return this.CloseLocalIncidentCoroutine(_telemetryService.SystemTime);
                            }

                            #endregion
                        }

                        #endregion
                    }
                    else
                    {
                        #region STEP 11

                        // ask user if he really wants to quit
                        // #A.5.1.1 
                        Logger.Trace("Cancellation sequence: step 11 (Ask user:? Quit accountability system?)");

                        // No running incident was found, so there is nothing to close; only the
                        // quit is confirmed.
                        yield return new MessengerConfirmationRoutine(Resources.MessageTelemetryTerminateConfirmHeader, null);

                        /// END OF STEP 11 / STEP 18

                        #endregion
                    }

                    #endregion
                }

                #endregion
            }
        }

        private IEnumerable<IResult> ProcessCancellationOfPrivateIncident()
        {
            // Warns only when ICMs are connected. Passing null as the second label leaves out the
            // replay alternative.
            if (_telemetryService.IcmCount > 0)
            {
                var messageBoxWithNoReplacementOrAlternationAndWarning = _telemetryShellViewModelContentFactory.CreateMessengerConfirmAlternateRoutine(_serviceLocator.Resolve<IIoC>(),
                    Resources.MessageTelemetryTerminateConfirmHeader,
                    Resources.MessageTelemetryTerminateWithDevicesConfirmDescription, 
                    Resources.MessageTelemetryTerminateAlternativeText,
                    Resources.MessageTelemetryTerminateAlternativeLabel,
                    null);

                messageBoxWithNoReplacementOrAlternationAndWarning.Icon = ConfirmationDialogIcon.Warning;

                yield return messageBoxWithNoReplacementOrAlternationAndWarning;

                // #A.3.2.2 Optional transition to report view and continuation with step 7
                if (messageBoxWithNoReplacementOrAlternationAndWarning.Result.Equals(AlternateMessageBoxResult.Alternation))
                {
                    yield return SwitchToReportCoroutine();
                }
            }

            Logger.Trace("Closing private incident in database");
            // A private incident is closed in every case, with or without ICMs and whatever the
            // dialog returned.
            yield return this.CloseLocalIncidentCoroutine(_telemetryService.SystemTime);
        }

        /// <summary>
        /// The flag is set inside the action, so it changes only when Caliburn runs this result in
        /// sequence, not when the iterator builds it.
        /// </summary>
        private IResult SwitchToReportCoroutine()
        {
            return new ActionCoroutine(() =>
            {
                switchToReports = true;

                return;
            });
        }

        /// <summary>
        /// Same as SwitchToReportCoroutine, for the replay choice.
        /// </summary>
        private IResult SwitchToReplayCoroutine()
        {
            return new ActionCoroutine(() =>
            {
                switchToReplay = true;

                return;
            });
        }
        
        private bool HasOtherNodesConnectedToDatabase()
        {
            // Ids of the telemetry nodes connected to the database, without the local node.
            var dbNodes = _serviceLocator.Resolve<ITelemetryDB>().GetConnectedTelemetryNodeIds().Except(new[] { _telemetryService.LocalNode.Id }).ToList();
            Logger.Trace("Cancellation sequence: step 17 (Is any other telemetry node on db?) [nodes:{0}]", dbNodes.Count);
            return dbNodes.Any();
        }

        /// <summary>
        /// Starts from the database-connected node ids, without the local one, and keeps the
        /// service's nodes with those ids. Of those it takes connected base stations, then their
        /// connected ICMs. For example, one other node on the database with a connected base
        /// holding one connected ICM gives true.
        /// </summary>
        private bool HasActiveIcmsConnectedToDatabase()
        {
            ITelemetryDB telemetryDb = _serviceLocator.Resolve<ITelemetryDB>();
            List<Guid> telemetryNodeIdsConnectedToDb = telemetryDb.GetConnectedTelemetryNodeIds().Except(new[] { _telemetryService.LocalNode.Id }).ToList();

            using (_telemetryService.ReadLock.Acquire())
            {
                List<IIcm> activeIcms = _telemetryService.Nodes
                    .Where(node => telemetryNodeIdsConnectedToDb.Contains(node.Id))
                                .SelectMany(node => node.BaseStations)
                                .Where(station => station.State == TelemetryStateBaseStationState.BASE_CONNECTED)
                                .SelectMany(station => station.Icms)
                                .Where(icm => icm.State == TelemetryStateIcmState.CONNECTED).ToList();

                // Logs the number of active ICMs, although the log label says nodes.
                Logger.Trace("Cancellation sequence: step 8 (Has any telemetry on db still active items?) [nodes:{0}]", activeIcms.Count);

                return activeIcms.Any();
            }
        }

        private IResult TransferManualIcmsCoroutine(ITelemetryService telemetryService, IEnumerable<ITelemetryNode> clientNodesInNetwork)
        {
            // Builds the transfer command under the read lock from the virtual ICMs on the local
            // base stations. The receiver is the first connected non-local node that has base
            // stations. State broadcasting is turned off before anything is checked.
            return new ActionCoroutine(() =>
            {
                var commandIcmTransfer = new CommandIcmTransfer();
                _telemetryService.IsStateBroadcastEnabled = false;
                IEnumerable<ITelemetryNode> clientNodes;

                List<IIcm> localManualIcms;
                using (_telemetryService.ReadLock.Acquire())
                {
                    clientNodes = _telemetryService.Nodes.Except(new[] { _telemetryService.LocalNode }).Where(node => node.State == TelemetryNodeState.Connected).ToList();
                    localManualIcms = _telemetryService.LocalNode.BaseStations.SelectMany(station => station.Icms).ToList();

                    commandIcmTransfer.icms.AddRange(localManualIcms.OfType<IVirtualIcm>().Select(icm => new TelemetryStateIcm { virtual_icm = icm.ToProtoBuf() }));
                    commandIcmTransfer.SourceNodeId = _telemetryService.LocalNode.Id;
                }

                var receivingNode = clientNodes.FirstOrDefault(node => node.BaseStations.Any());
                // Nothing is sent when there are no virtual ICMs or no receiving node.
                if (!commandIcmTransfer.icms.Any()
                    || receivingNode == null)
                {
                    return;
                }

                commandIcmTransfer.TargetNodeId = receivingNode.Id;

                // Each transfer sends through a new service bus session, disposed right after the
                // send.
                var sessionId = Guid.NewGuid();
                using (var serviceBus = new ServiceBus.ServiceBus(sessionId.ToString(), _serviceLocator.Resolve<IAlphaPersonalNetworkService>().ServiceBusMessageQueueName))
                {
                    serviceBus.Message.EnsureProcessing().Send(commandIcmTransfer);
                }
            });
        }

        /// <summary>
        /// Closes the current incident in the database, then sends a close command carrying its id
        /// and the end time over the personal network's queue.
        /// </summary>
        private IResult CloseLocalIncidentCoroutine(DateTime endedAt)
        {
            return new ActionCoroutine(() =>
            {
                ITelemetryIncident telemetryIncident = _serviceLocator.Resolve<ITelemetryIncident>();
                telemetryIncident.CloseCurrentIncident();

                // inform all connected clients over personal network that incident has been closed
                string sessionId = Guid.NewGuid().ToString();
                using (IServiceBus serviceBus = _telemetryShellViewModelContentFactory.CreateServiceBus(sessionId, _serviceLocator.Resolve<IAlphaPersonalNetworkService>().ServiceBusMessageQueueName))
                {
                    var activityIncidentSwitchEvent = new CommandIncidentClose { IncidentId = telemetryIncident.GetCurrentIncident().ID, EndedAt = endedAt };
                    serviceBus.Message.EnsureProcessing().Send(activityIncidentSwitchEvent);
                }
            });
        }

        private void HandleNotification(IBaseStation baseStation, IBaseStationNotification notification)
        {
            if (notification == null || baseStation == null)
            {
                return;
            }

            // The base station is run through the monitoring filter on its own. An empty result
            // means it is not monitored, and the notification is dropped.
            var filteredNotifications = _telemetryService.MonitoringFilter.Apply(new[] { baseStation }, true);
            if (filteredNotifications.IsEmpty())
            {
                return;
            }

            _notifications.Add(new TelemetryNotificationModelBaseStation(notification, baseStation.Name, _telemetryService, _serviceLocator.Resolve<IIoC>()));
        }

        private void HandleNotification(IIcm icm, IIcmNotification notification)
        {
            if (notification == null || icm == null)
            {
                return;
            }

            var filteredNotifications = _telemetryService.MonitoringFilter.Apply(new[] { icm }, true);
            if (filteredNotifications.IsEmpty())
            {
                return;
            }

            // The model is built before the duplicate check, because the check compares its
            // Details and AdditionalDetails.
            var model = new TelemetryNotificationModelIcm(notification, _telemetryService, _serviceLocator.Resolve<IIoC>());

            /// prevent identical icm alarms showing up twice 
            if (notification.NotificationType != IcmNotificationType.RemainingTimeAlarm
                || _notifications.Count(n => n.Details == model.Details
                    && n.AdditionalDetails == model.AdditionalDetails
                    && n.Notification.GetType() == model.Notification.GetType()
                    && !n.IsConfirmed) == 0)
            {
                _notifications.Add(model);
            }
        }

        private void HandleNotification(ITeam team, ITeamNotification notification)
        {
            if (notification == null || team == null)
            {
                return;
            }

            // Teams pass through the legacy-only filter instead of Apply.
            var filteredNotifications = _telemetryService.MonitoringFilter.ApplyLegacyOnly(new[] { team }, true);
            if (filteredNotifications.IsEmpty())
            {
                return;
            }

            _notifications.Add(new TelemetryNotificationModelTeam(notification, _telemetryService, _serviceLocator.Resolve<IIoC>()));
        }

        private void HandleNotification(IAltair altair, IAltairNotification notification)
        {
            if (notification == null || altair == null)
            {
                return;
            }

            // find owning icm
            IIcm icm = _telemetryService.Icms.FirstOrDefault(item => item.Peripherals.Contains(altair));
            // Altair notifications are filtered through the ICM that carries the device. One with
            // no owning ICM is dropped.
            if (icm == null)
            {
                return;
            }

            var filteredNotifications = _telemetryService.MonitoringFilter.Apply(new[] { icm }, true);
            if (filteredNotifications.IsEmpty())
            {
                return;
            }

            _notifications.Add(new TelemetryNotificationModelAltair(notification, _telemetryService, _serviceLocator.Resolve<IIoC>()));
        }

        private void AttachToService(ITelemetryService telemetryService)
        {
            // These nine subscriptions must match DetachFromService, which Dispose calls to
            // release the shell from the service.
            telemetryService.Tick += TelemetryServiceOnTick;
            telemetryService.PropertyChanged += TelemetryServiceOnPropertyChanged;
            telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
            telemetryService.BaseStationChanged += TelemetryServiceOnBaseStationChanged;
            telemetryService.NodeBaseStationsChanged += TelemetryServiceOnNodeBaseStationsChanged;
            telemetryService.TeamsChanged += TelemetryServiceOnTeamsChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
            telemetryService.NotificationsChanged += TelemetryServiceOnNotificationsChanged;
            telemetryService.NotificationChanged += TelemetryServiceOnNotificationChanged;
        }

        private void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.Tick -= TelemetryServiceOnTick;
            telemetryService.PropertyChanged -= TelemetryServiceOnPropertyChanged;
            telemetryService.NodeBaseStationsChanged -= TelemetryServiceOnNodeBaseStationsChanged;
            telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
            telemetryService.BaseStationChanged -= TelemetryServiceOnBaseStationChanged;
            telemetryService.TeamsChanged -= TelemetryServiceOnTeamsChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;
            telemetryService.NotificationsChanged -= TelemetryServiceOnNotificationsChanged;
            telemetryService.NotificationChanged -= TelemetryServiceOnNotificationChanged;
        }

        private void TelemetryServiceOnTick(object sender, EventArgs e)
        {
            // A notification is due when RemindAt is earlier than the service clock. A null
            // RemindAt counts as DateTime.MaxValue and is never due.
            var toBeReminded = _notifications.Where(notification => notification.RemindAt.GetValueOrDefault(DateTime.MaxValue) < _telemetryService.SystemTime).ToList();
            toBeReminded.ForEach(notification =>
            {
                // Clearing RemindAt makes each reminder fire once; IsReminded marks it for the
                // warnings panel.
                notification.RemindAt = null;
                notification.IsReminded = true;
            });
            if (toBeReminded.Any())
            {
                NotifyOfPropertyChange(() => WarningCount);
                // Only the warnings panel is told which models were reminded; the alarms panel is
                // not refreshed here.
                if (_warningsViewModel != null) _warningsViewModel.InvalidateReminders(toBeReminded);
            }
        }

        private void TelemetryServiceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyNameSystemTime)
            {
                NotifyOfPropertyChange(() => SystemTime);
            }
        }

        private void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            // A changed logon state can move an ICM into or out of the pending list.
            if (e.PropertyName == "LogonState")
            {
                NotifyOfPropertyChange(() => PendingIcmCount);
            }
        }

        private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
        {
            NotifyOfPropertyChange(() => TeamInformation);
            NotifyOfPropertyChange(() => PendingIcmCount);
        }

        private void TelemetryServiceOnTeamsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs args)
        {
            // Teams removed from the service have their timers stopped, so no par-timer warning
            // fires for a team that no longer exists.
            if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems.Count > 0)
            {
                args.OldItems.Cast<ITeam>().ForEach(team =>
                    {
                        // dissolved teams stop their timers
                        _telemetryService.TimerHandler.ByOwner(team).ToList().ForEach(timer => timer.Stop());
                    });
            }
            NotifyOfPropertyChange(() => TeamInformation);
        }

        private void TelemetryServiceOnBaseStationChanged(IBaseStation sender, PropertyChangedEventArgs e)
        {
            // Matches any property name containing "Power", such as Power, PowerSupply or
            // IsPowerLost, but only on alpha bases, which feed LocalAccuBaseState.
            if (e.PropertyName.Contains("Power") && sender is IAlphaBase)
            {
                NotifyOfPropertyChange(() => LocalAccuBaseState);
            }
        }

        private void TelemetryServiceOnNodeBaseStationsChanged(ITelemetryNode sender, NotifyCollectionChangedEventArgs args)
        {
            NotifyOfPropertyChange(() => TeamInformation);
            NotifyOfPropertyChange(() => CanNavigateBaseStations);
            NotifyOfPropertyChange(() => PendingIcmCount);
            NotifyOfPropertyChange(() => LocalAccuBaseState);

            // The settings are read again on every change, so the current list of monitored alpha
            // bases is used.
            TelemetrySettings telemetrySettings = _serviceLocator.Resolve<ISettings>().Read(new TelemetrySettings());

            if (args.NewItems != null)
            {
                args.NewItems
                    .Cast<IBaseStation>()
                    .ForEach(baseStation =>
                    {
                        var alphaBase = baseStation as IAlphaBase;
                        // A new alpha base whose USB serial number is in the saved list is added
                        // to the monitoring filter again.
                        if (alphaBase != null && telemetrySettings.MonitoredAlphabases.Contains(alphaBase.UsbSerialNumber))
                        {
                            _telemetryService.MonitoringFilter.AddMonitoring(alphaBase);
                        }
                    });
            }

            if (args.OldItems != null)
            {
                args.OldItems
                    .Cast<IBaseStation>()
                    .ForEach(baseStation =>
                    {
                        var alphaBase = baseStation as IAlphaBase;
                        // A departing alpha base from the saved list is taken off the monitoring
                        // filter.
                        if (alphaBase != null && telemetrySettings.MonitoredAlphabases.Contains(alphaBase.UsbSerialNumber))
                        {
                            _telemetryService.MonitoringFilter.RemoveMonitoring(alphaBase);
                        }
                    });
            }
        }

        private void RefreshSubViewModels(INotification notification)
        {
            // Alarms refresh the alarm count and panel, warnings the warning count and panel; any
            // other severity changes nothing.
            switch (notification.Severity)
            {
                case Severity.Alarm:
                    NotifyOfPropertyChange(() => AlarmCount);
                    if (_alarmsViewModel != null) _alarmsViewModel.Invalidate();
                    break;
                case Severity.Warning:
                    NotifyOfPropertyChange(() => WarningCount);
                    if (_warningsViewModel != null) _warningsViewModel.Invalidate();
                    break;
            }
        }

        private void TelemetryServiceOnNotificationsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The counts are taken before the changes, so only real differences trigger notices
            // and panel changes below.
            int oldWarningCount = WarningCount;
            int oldAlarmCount = AlarmCount;

            if (e.NewItems != null)
            {
                e.NewItems.Cast<INotification>()
                    .ForEach(notification =>
                        {
                            // A notification whose id already has a model is skipped. All four
                            // overloads are then tried, and only the one whose sender and
                            // notification types match gets past its null check.
                            if (_notifications.All(model => model.Id != notification.Id))
                            {
                                HandleNotification(sender as IBaseStation, notification as IBaseStationNotification);
                                HandleNotification(sender as IIcm, notification as IIcmNotification);
                                HandleNotification(sender as ITeam, notification as ITeamNotification);
                                HandleNotification(sender as IAltair, notification as IAltairNotification);
                            }
                        });
            }

            if (e.OldItems != null)
            {
                e.OldItems.Cast<INotification>()
                          .ForEach(notification =>
                          {
                              var model = _notifications.FirstOrDefault(n => n.Id == notification.Id);
                              if (model != null)
                              {
                                  // A removable model leaves the list when its notification is
                                  // withdrawn, except an ICM RemainingTimeAlarm, which stays.
                                  if (model.CanRemove)
                                  {
                                      IIcmNotification icmNotification = model.Notification as IIcmNotification;
                                      // RemainingTimeAlarm models stay in the list even after the device
                                      // withdraws the notification; they leave only once confirmed
                                      // and flagged as removed.
                                      if (icmNotification == null || icmNotification.NotificationType != IcmNotificationType.RemainingTimeAlarm)
                                      {
                                          this.RemoveNotificationModel(model);
                                      }
                                  }
                                  else
                                  {
                                      // A model that is not removable leaves at once if it shows
                                      // no message. Otherwise it is flagged, and
                                      // TelemetryServiceOnNotificationChanged removes it after
                                      // confirmation.
                                      if (model.Settings.ShowMessage == false)
                                      {
                                          this.RemoveNotificationModel(model);
                                      }
                                      else
                                      {
                                          model.IsRemovedFromInternalNotificationList = true;
                                          this.RefreshSubViewModels(model.Notification);
                                      }
                                  }
                              }
                          });
            }

            int newAlarms = AlarmCount;
            if (oldAlarmCount != newAlarms)
            {
                NotifyOfPropertyChange(() => AlarmCount);
                // When alarms go from 0 to 2, the panel opens through ShowAlarms, which creates it
                // because Alarms is null. When they drop back to 0, an open panel is closed.
                if (newAlarms == 0 && Alarms != null) Alarms = null;
                else if (newAlarms > 0 && Alarms == null) ShowAlarms();
                if (_alarmsViewModel != null) _alarmsViewModel.Invalidate();
            }

            if (oldWarningCount != WarningCount)
            {
                NotifyOfPropertyChange(() => WarningCount);
                if (_warningsViewModel != null) _warningsViewModel.Invalidate();
            }

            PlayAlarmSounds();
        }

        /// <summary>
        /// Plays sounds of all new (not confirmed) alarm notifications
        /// One notification is only played once when it gets confirmed it will be removed from notifications
        /// </summary>
        private void PlayAlarmSounds()
        {
            string newestURL = null;

            // Both the Any test and the ordered loop read the same enumerable taken from the
            // thread-safe list.
            var notificationsArray = _notifications.ToSyncEnumerable();
            if (notificationsArray.Any(t => t.IsConfirmed == false && t is IAlarmSettings)) //Optimizisation to avoid checking a list every heartbeat if there are no notifications
            {
                // Highest severity comes first. OrderByDescending is stable, so among equal
                // severities the list's own order decides.
                foreach (IAlarmSettings model in notificationsArray.Select(t => t).Where(t => t.IsConfirmed == false && t is IAlarmSettings).OrderByDescending(note => note.Severity))
                {
                    // find first found alarm model (the highest & newest!) with file whose sound should be played and break - we want to play only one anyway
                    if (model != null && model.Settings != null && model.Settings.ShowMessage && model.Settings.PlaySound && model.Settings.SoundPath != null && File.Exists(model.Settings.SoundPath))
                    {
                        newestURL = model.Settings.SoundPath;
                        break;
                    }
                }
            }

            // An empty result stops the player, so the sound ends once the last matching alarm is
            // confirmed or removed.
            if (string.IsNullOrEmpty(newestURL))
            {
                _mediaPlayer.Stop();// stop if currently playing but there is no sound needed anymore
            }
            else if (_mediaPlayer.URL != newestURL || !_mediaPlayer.IsPlaying)
            {
                _mediaPlayer.Play(newestURL);
            }
        }

        private void RemoveNotificationModel(ITelemetryNotificationModel model)
        {
            // The contains check means a model that is already gone is neither removed nor
            // disposed a second time.
            if (_notifications.Contains(model))
            {
                _notifications.Remove(model);
                model.Dispose();
            }
        }

        private void TelemetryServiceOnNotificationChanged(INotification notification, PropertyChangedEventArgs e)
        {
            // Reacts only to confirmation. The model's reminder is cleared and, if removable, it
            // is marked confirmed.
            if (e.PropertyName == "ConfirmedBy")
            {
                var model = _notifications.FirstOrDefault(n => n.Id == notification.Id);
                if (model != null)
                {
                    model.RemindAt = null;
                    model.IsReminded = false;

                    if (model.CanRemove)
                    {
                        model.IsConfirmed = true;
                    }
                    // A model whose notification the device already withdrew was kept only until
                    // confirmed, so it leaves the list now.
                    if (model.IsRemovedFromInternalNotificationList)
                    {
                        this.RemoveNotificationModel(model);
                    }

                    this.RefreshSubViewModels(notification);

                    // Confirming can remove the last unconfirmed alarm with a sound, so the player
                    // is checked again.
                    PlayAlarmSounds();
                }
            }
        }
    }
}
