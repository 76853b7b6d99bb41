/*
 * Conducts the application's root screen. It keeps one active item at a time: the shell at
 * start-up, or a telemetry shell when telemetry is shown. It handles event aggregator messages for
 * the bottom app bar, overlay, modal dialogs and confirmation popups, and drives the attached
 * IRootView. Each Can... property queries other subscribers by publishing a
 * CanShowAppBarButtonMessage and reading the answer back. Each user action checks its Can
 * property, usually hides the bottom app bar and then publishes a command message. An item that
 * stops being the active item is disposed if it is IDisposable. The aggregator subscription lasts
 * until Dispose.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.A2.Core;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Database;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Properties;
using Elronex.Library;
using NLog;
using StringExtensions = Elronex.Library.Extensions.StringExtensions;

namespace Elronex.AlphaControl.Application.ViewModels
{
    [Export(typeof(RootViewModel))]
    public class RootViewModel : Conductor<object>, IDisposable, IHandle<ShowTelemetryMessage>, IHandle<ShowShellMessage>, IHandle<ShowAppBarMessage>, IHandle<HideAppBarMessage>, IHandle<ShellModalDialogShowMessage>, IHandle<ShellModalDialogHideMessage>, IHandle<ShellOverlayShowMessage>, IHandle<ShellOverlayHideMessage>, IHandle<ShowConfirmationMessage>, IHandle<CanShowAppBarButtonMessage>
    {
        private readonly Logger Logger;

        // Confirmation
        private ContextConfirmViewModel _confirmViewModel;

        // Overlay counter
        private int _overlayCounter;
        /// <summary>
        /// Cleared by Dispose after unsubscribing, so the unsubscribe happens only once.
        /// </summary>
        private IEventAggregator _messenger;

        [ImportingConstructor]
        public RootViewModel(IEventAggregator messenger)
        {
            // Set first so the splash screen reports view loading while the rest of construction
            // runs.
            AppMain.SplashScreenStatusText = Resources.SplashStatusLoadingView;

            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            _messenger = messenger;
            // Subscribing before the shell is activated means messages published during that
            // activation already reach this instance.
            _messenger.Subscribe(this);
            DisplayName = "A2";

            // Starts on the shell without its main menu; a later ShowShellMessage reactivates it
            // with the menu shown.
            ShowShellView(false);
        }

        ~RootViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            // Dispose only unsubscribes from the aggregator, so running it from here has an effect
            // only if that has not happened yet.
            Dispose();
        }

        /// <summary>
        /// Null until a view is attached; the show/hide helpers below check for that before calling
        /// into it.
        /// </summary>
        private IRootView AttachedView
        {
            get { return GetView() as IRootView; }
        }

        

        

        /// <summary>
        /// The open modal dialog, or null; only the modal dialog show and hide handlers change it.
        /// </summary>
        public IModelDialogViewModel ModalDialogViewModel { get; private set; }

        

        

        #region Can State

        /// <summary>
        /// True when at least two of the three add actions are allowed. For example, team and
        /// person allowed but sector not gives i = 2, so true. The ...Exclusive properties use this
        /// so that each is true only when its action is the sole add action allowed.
        /// </summary>
        public bool CanAddMultiple 
        {
            get
            {
                int i = 0;
                if (CanTelemetryAddNewTeam)
                    i++;
                if (CanTelemetryAddNewPerson)
                    i++;
                if (CanTelemetryAddNewSector)
                    i++;
                return i > 1;
            }
        }

        public bool CanTelemetryAddNewSector
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryAddSector); }
        }

        public bool CanTelemetryAddNewTeam
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryAddTeam); }
        }

        public bool CanTelemetryAddNewPerson
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryAddPerson); }
        }

        public bool CanTelemetryAddNewSectorExclusive
        {
            get { return CanTelemetryAddNewSector && !CanAddMultiple; }
        }

        public bool CanTelemetryAddNewTeamExclusive
        {
            get { return CanTelemetryAddNewTeam && !CanAddMultiple; }
        }

        public bool CanTelemetryEditTeam
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryEditTeam); }
        }

        public bool CanCloseApp 
        {
            get { return CanShowAppBarButton(AppBarButton.CloseApp); }
        }

        public bool CanShutDown
        {
            get { return CanShowAppBarButton(AppBarButton.ShutDown); }
        }

        public bool CanTelemetryAddNewPersonExclusive
        {
            get { return CanTelemetryAddNewPerson && !CanAddMultiple; }
        }

        public bool CanTelemetryIncidentData
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryIncidentData); }
        }

        public bool CanTelemetryTaskForAll
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryTaskForAll); }
        }

        public bool CanTelemetryEvacuateAll
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryEvacuateAll); }
        }

        public bool CanSelectAll
        {
            get { return CanShowAppBarButton(AppBarButton.SelectAll); }
        }

        public bool CanSelectNone
        {
            get { return CanShowAppBarButton(AppBarButton.SelectNone); }
        }

        public bool CanSelectInvert
        {
            get { return CanShowAppBarButton(AppBarButton.SelectInverse); }
        }

        /// <summary>
        /// True when any grouping or any of the four view switches is allowed.
        /// </summary>
        public bool CanChangeView
        {
            get { return CanGroupBy || CanShowTelemetryFilter || CanShowTelemetryTeams || CanShowTelemetryBaseStations || CanShowTelemetrySectors; }
        }

        public bool CanGroupBy
        {
            get { return CanGroupByNone || CanGroupByState || CanGroupByPressure; }
        }

        public bool CanGroupByNone
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryGroupByNone); }
        }

        public bool CanGroupByState
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryGroupByState); }
        }

        public bool CanGroupByPressure
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryGroupByPressure); }
        }

        public bool CanShowTelemetryFilter
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryShowTelemetryFilter); }
        }

        public bool CanShowTelemetrySectors
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryShowTelemetrySectors); }
        }

        public bool CanShowTelemetryTeams
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryShowTelemetryTeams); }
        }

        public bool CanShowTelemetryBaseStations
        {
            get { return CanShowAppBarButton(AppBarButton.TelemetryShowTelemetryBaseStations); }
        }

        #region GroupedBy

        public bool IsGroupedByNone
        {
            get { return IsGroupedBy(TelemetryGrouping.None); }
            // Setters do nothing, so a two-way binding cannot change the grouping; the getter
            // always asks subscribers through IsGroupedBy, and the GroupByTelemetry... actions
            // change it by publishing.
            set { /*no-op*/ }
        }

        public bool IsGroupedByState
        {
            get { return IsGroupedBy(TelemetryGrouping.State); }
            set { /*no-op*/ }
        }

        public bool IsGroupedByPressure
        {
            get { return IsGroupedBy(TelemetryGrouping.Pressure); }
            set { /*no-op*/ }
        }
        #endregion // GroupedBy

        #endregion Can State

        #region Confirm

        public ContextConfirmViewModel ConfirmViewModel
        {
            get { return _confirmViewModel; }
            set
            {
                // Assigning the current instance again does nothing, so a confirmation is never
                // disposed while it is still current.
                if (!ReferenceEquals(value, _confirmViewModel))
                {
                    var oldConfirm = _confirmViewModel;
                    _confirmViewModel = value;
                    // Notifies before disposing the old model, so the view has switched to the new
                    // value by the time the old callbacks are cleared.
                    NotifyOfPropertyChange(() => ConfirmViewModel);
                    // Clearing the confirmation also closes the bottom app bar that hosts it.
                    if (_confirmViewModel == null)
                        HideBottomAppBar();

                    if (oldConfirm != null)
                        oldConfirm.Dispose();
                }
            }
        }

        #endregion Confirm

        #region Overlay

        /// <summary>Get or set the visibility state of the overlay. This property is "synced" - each "true" increments a counter that can be decremented by setting it to false.
        /// This allows multiple scopes and bypasses cross-handing when showing and hiding overlay.
        /// </summary>
        public bool IsOverlayVisible
        {
            get { return _overlayCounter > 0; }
            set
            {
                var old = _overlayCounter;
                // Example: two shows then three hides give 0, 1, 2, 1, 0, 0. The clamp stops
                // surplus hides from going negative, and when the count stays at 0 nothing is
                // logged or notified.
                _overlayCounter += value ? 1 : -1;
                _overlayCounter = Math.Max(0, _overlayCounter);
                if (old != _overlayCounter)
                {
                    Logger.Trace("Root overlay counter changed {0} -> {1} ", old, _overlayCounter);
                    Logger.Trace(_overlayCounter == 0 ? "Root overlay hidden" : "Overlay shown");
                    NotifyOfPropertyChange(() => IsOverlayVisible);
                }
            }
        }

        #endregion

        #region Handle Messages

        public void Handle(CanShowAppBarButtonMessage message)
        {
            // Answers the queries for CloseApp and ShutDown by always allowing them and clearing
            // IsCanShowLocked. Other buttons are left for other subscribers. The query published
            // by CanShowAppBarButton reaches this handler too.
            switch (message.Button)
            {
                case AppBarButton.CloseApp:
                case AppBarButton.ShutDown:
                    message.IsCanShowLocked = false;
                    message.CanShow = true;
                    break;
                }
        }

        public void Handle(ShowTelemetryMessage message)
        {
            // Chooses the live telemetry service, or the replay service for a replay. It then
            // builds a TelemetryShellViewModel with settings read through the database repository
            // factory and makes it the active item, which replaces the shell. Window buttons and
            // the app bar are hidden afterwards.
            var serviceLocator = ServiceLocator.Instance;

            ITelemetryService telemetryService;
            if (!message.IsReplay)
            {
                telemetryService = ServiceLocator.Instance.Resolve<ITelemetryService>();
            }
            else
            {
                var replay = ServiceLocator.Instance.Resolve<ITelemetryReplay>();
                telemetryService = replay;
            }
            var telemetrySettings = new TelemetrySettingsFromDB(ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>());
            var contentFactory = new TelemetryShellViewModelContentFactory();
            // The replay object is passed only when IsReplay is set; otherwise null.
            var pm = new TelemetryShellViewModel(serviceLocator, telemetryService, telemetrySettings, contentFactory, message.IsReplay ? message.Replay : null);
            ActivateItem(pm);
            HideWindowButtons();
            HideBottomAppBar();
        }

        public void Handle(GoBackMessage message)
        {
            ShowWindowButtons();
        }

        public void Handle(ShowShellMessage message)
        {
            ShowShellView(true);
        }

        public void Handle(ShowAppBarMessage message)
        {
            ShowBottomAppBar();
        }

        public void Handle(HideAppBarMessage message)
        {
            HideBottomAppBar();
        }

        public void Handle(ShowConfirmationMessage message)
        {
            // The popup is placed against the message's target before the confirmation model is
            // set, so the view has its position when the model arrives.
            AttachedView.PrepareContextPopup(message.PlacementTarget, message.Placement);
            ShowConfirmation(message.Header, message.Message, message.YesAction, message.NoAction);
        }

        #endregion // Handle Messages

        #region Show views in root

        public void Handle(ShellModalDialogShowMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());
            // Only the first open dialog raises the overlay count. Showing a second dialog swaps
            // it without another increment, so one hide message balances any number of shows.
            if (ModalDialogViewModel == null)
                IsOverlayVisible = true;

            // The previous dialog is deactivated with close = true before the new one is
            // activated.
            if (ModalDialogViewModel != null)
                ModalDialogViewModel.Deactivate(true);

            ModalDialogViewModel = message.ViewModel;
            ModalDialogViewModel.Activate();
            NotifyOfPropertyChange(() => ModalDialogViewModel);
        }

        public void Handle(ShellModalDialogHideMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());
            // Decrements even when no dialog is open; the clamp in IsOverlayVisible keeps the
            // count at zero or above.
            IsOverlayVisible = false;

            if (ModalDialogViewModel != null)
                ModalDialogViewModel.Deactivate(true);

            ModalDialogViewModel = null;
            NotifyOfPropertyChange(() => ModalDialogViewModel);
        }

        public void Handle(ShellOverlayShowMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());

            // Only the Overlay kind changes the counter; other ShellOverlay values are ignored
            // here and in the hide handler.
            switch (message.ShellOverlay)
            {
                case ShellOverlay.Overlay:
                    IsOverlayVisible = true;
                    break;
            }
        }

        public void Handle(ShellOverlayHideMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());

            switch (message.ShellOverlay)
            {
                case ShellOverlay.Overlay:
                    IsOverlayVisible = false;
                    break;
            }
        }

        #endregion // Show views in root

        #region User Actions

        // Telemetry

        public void GroupByTelemetryNone()
        {
            // Each action checks its Can property first, so a call while the action is not
            // allowed, or while the overlay is visible, does nothing.
            if (CanGroupByNone)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryGroupByMessage(TelemetryGrouping.None));
            }
        }

        public void GroupByTelemetryState()
        {
            if (CanGroupByState)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryGroupByMessage(TelemetryGrouping.State));
            }
        }

        public void GroupByTelemetryPressure()
        {
            if (CanGroupByPressure)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryGroupByMessage(TelemetryGrouping.Pressure));
            }
        }
        public void ShowTelemetryFilter()
        {
            if (CanShowTelemetryFilter)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryShowFilterMessage());
            }
        }

        public void ShowTelemetrySectors()
        {
            if (CanShowTelemetrySectors)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryShowSectorsMessage());
            }
        }

        public void ShowTelemetryTeams()
        {
            if (CanShowTelemetryTeams)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryShowTeamsMessage());
            }
        }

        public void ShowTelemetryBaseStations()
        {
            if (CanShowTelemetryBaseStations)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryShowBaseStationsMessage());
            }
        }

        public void OnOpenBottomAppBar()
        {
            // An empty property name notifies every property. Bindings then re-read all Can... and
            // IsGroupedBy... getters, and each read publishes its query message.
            NotifyOfPropertyChange(string.Empty);

        }

        public void OnCloseBottomAppBar()
        {
            // The setter disposes the confirmation and hides the app bar. The extra notification
            // is also raised when the value was already null.
            ConfirmViewModel = null;
            NotifyOfPropertyChange(() => ConfirmViewModel);
        }

        public void TelemetryAddNewSector()
        {
            if (CanTelemetryAddNewSector)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetrySectorNewMessage());
            }
        }

        public void TelemetryAddNewTeam()
        {
            if (CanTelemetryAddNewTeam)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryTeamNewMessage());
            }
        }

        public void TelemetryEditTeam()
        {
            if (CanTelemetryEditTeam)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryTeamEditMessage());
            }
        }

        public void TelemetryAddNewPerson()
        {
            if (CanTelemetryAddNewPerson)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryPersonNewMessage());
            }
        }

        public void TelemetryIncidentData()
        {
            if (CanTelemetryIncidentData)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryIncidentDataMessage());
            }
        }

        public void TelemetryEvacuateAll()
        {
            // Unlike the other actions, this one keeps the app bar open and shows a confirmation.
            // The evacuate message is published only from the Yes callback, and No only closes the
            // popup.
            if (!CanTelemetryEvacuateAll)
                return;

            ShowConfirmation(
                    Resources.TelemetryConfirmEvacuateAllHeader,
                    Resources.TelemetryConfirmEvacuateAllMessage,
                    () => _messenger.Publish(new TelemetryEvacuateAllMessage()),
                    null
                );
        }

        public void TelemetryTaskForAll()
        {
            if (CanTelemetryTaskForAll)
            {
                HideBottomAppBar();
                _messenger.Publish(new TelemetryTaskForAllMessage());
            }
        }

        public void SelectAll()
        {
            if (CanSelectAll)
            {
                HideBottomAppBar();
                _messenger.Publish(new SelectionMessage(Selection.All));
            }
        }

        public void SelectNone()
        {
            if (CanSelectNone)
            {
                HideBottomAppBar();
                _messenger.Publish(new SelectionMessage(Selection.None));
            }
        }

        public void SelectInvert()
        {
            if (CanSelectInvert)
            {
                HideBottomAppBar();
                _messenger.Publish(new SelectionMessage(Selection.Inverse));
            }
        }

        #endregion // User Action

        #region IDispose

        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);

            // A second call finds _messenger null and only logs.
            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }
        }

        protected override void ChangeActiveItem(object newItem, bool closePrevious)
        {
            // The old item is captured before the switch and handled in finally, so it is disposed
            // even if the base switch throws. It is disposed only when it is no longer the active
            // item, so reactivating the same item disposes nothing.
            var oldItem = ActiveItem;
            try
            {
                base.ChangeActiveItem(newItem, closePrevious);
            }
            finally
            {
                if (oldItem != null && !ReferenceEquals(oldItem, ActiveItem))
                {
                    var disposable = oldItem as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        #endregion // IDispose

        #region Confirmation dialog

        private void ShowConfirmation(string header, string message, Action yesAction, Action noAction)
        {
            // Each wrapper first clears ConfirmViewModel, which disposes the model and nulls its
            // callbacks, and then runs the caller's action held in this closure. The wrapper that
            // is already running finishes normally.
            Action yesActionWithHide = () =>
                {
                    ConfirmViewModel = null;
                    if (yesAction != null)
                        yesAction();
                };

            Action noActionWithHide = () =>
                {
                    ConfirmViewModel = null;
                    if (noAction != null)
                        noAction();
                };

            // Setting the property disposes any confirmation still open, so only one is shown at a
            // time.
            ConfirmViewModel = new ContextConfirmViewModel()
            {
                Header = header,
                Message = message,
                YesAction = yesActionWithHide,
                NoAction = noActionWithHide
            };
        }

        #endregion // Confirmation dialog

        #region Helpers

        /// <summary>
        /// Every Can... property goes through here. Nothing is allowed while the overlay is
        /// visible. Otherwise the query is published, subscribers such as
        /// Handle(CanShowAppBarButtonMessage) may set CanShow, and the value is read back after
        /// Publish returns.
        /// </summary>
        private bool CanShowAppBarButton(AppBarButton button)
        {
            if (IsOverlayVisible)
                return false;

            var message = new CanShowAppBarButtonMessage()
                {
                    Button = button
                };

            _messenger.Publish(message);
            return message.CanShow;
        }

        private bool IsGroupedBy(TelemetryGrouping groupingType)
        {
            // Uses the same query pattern: subscribers fill IsGroupedBy for the requested
            // grouping.
            var message = new TelemetryIsGroupedByMessage(groupingType);

            _messenger.Publish(message);
            return message.IsGroupedBy;
        }

        private void HideBottomAppBar()
        {
            // Calls into the view only when one is attached; the show and window-button helpers
            // below do the same.
            if (AttachedView != null)
                AttachedView.HideBottomAppBar();
        }

        private void ShowBottomAppBar()
        {
            if (AttachedView != null)
                AttachedView.ShowBottomAppBar();
        }

        private void ShowShellView(bool showMainMenu)
        {
            // The shell comes from the IoC container. Its main menu is shown before activation
            // when requested. The window buttons reach the view only once one is attached, so the
            // call from the constructor changes nothing on screen.
            var shell = IoC.Get<ShellViewModel>();

            if (showMainMenu)
                shell.ShowMainMenu();

            ActivateItem(shell);
            ShowWindowButtons();
        }

        private void ShowWindowButtons()
        {
            if (AttachedView != null)
                AttachedView.ShowWindowButtons();
        }

        private void HideWindowButtons()
        {
            if (AttachedView != null)
                AttachedView.HideWindowButtons();
        }
        #endregion // Helpers

    }
}
