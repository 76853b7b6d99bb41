/*
 * Shell conductor that picks the first screen from the license state, showing login (with an
 * auto-login attempt) when the license is valid and the licensing screen otherwise, and keeps
 * evaluation flags for the view. Event-aggregator messages drive it afterwards: authentication
 * builds the user panel, switches to the user's language and opens the main menu, possibly
 * starting a module named on the command line, while logout returns to login. Overlay requests are
 * counted so that nested show/hide pairs balance, and each screen that gets replaced as active
 * item is disposed. UserInfoViewModel offers logout, exit and profile image change, and
 * ViewModelBase supplies logging, a disposal flag and a cached dark-theme flag that is shared
 * across instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using Elronex.AccessManagement;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.MemberManagement;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Presentation.Converters;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Licensing;
using WPFLocalizeExtension.Providers;

namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// Non-shared creation gives each MEF import its own shell instance; the class subscribes
    /// itself to the event aggregator for the message types listed in its interfaces.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IShell))]
    [Export(typeof(ShellViewModel))]
    public class ShellViewModel : Conductor<object>, IDisposable, IShell,
        IHandle<InvalidateLicenseMessage>, IHandle<UserAuthenticatedMessage>, IHandle<UserLogoutMessage>,
        IHandle<CultureChangeMessage>, IHandle<GoBackMessage>, IHandle<ShellSetActiveItem>,
        IHandle<ShellOverlayShowMessage>, IHandle<ShellOverlayHideMessage>
    {
        /// <summary>
        /// Backing fields for the evaluation properties; InvalidateLicense sets all of them
        /// together from the resolved license.
        /// </summary>
        private bool _isEvaluation;
        private bool _isEvaluationExpired;
        private bool _evaluationHasOnlyOneDayLeft;
        private bool _evaluationHasMultipleDays;
        private int _evaluationDaysLeft;

        /// <summary>
        /// Created first in the constructor so that the trace calls that follow can use it.
        /// </summary>
        private readonly NLog.Logger Logger;

        /// <summary>
        /// Resolved from the service locator on each access rather than stored, so Subscribe in the
        /// constructor and Unsubscribe in Dispose each act on what the locator returns at that
        /// moment.
        /// </summary>
        private IEventAggregator Messenger => ServiceLocator.Instance.Resolve<IEventAggregator>();
        private IAppPrincipal Principal => ServiceLocator.Instance.Resolve<IAppPrincipal>();

        [ImportingConstructor]
        public ShellViewModel()
        {
            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            // Subscription happens before the first screen is chosen, so messages raised while
            // that screen is being created can already be handled here.
            Messenger.Subscribe(this);

            // Evaluation flags are set before the branch, so the view has the license state
            // whichever screen follows.
            InvalidateLicense();

            if (ServiceLocator.Instance.Resolve<IAlphaControlLicense>().IsValid)
            {
                ShowLogin(tryAutologin: true);
            }
            else
            {
                ShowLicensing();
            }
        }

        /// <summary>
        /// The finalizer passes disposing=false, and the shared flag still causes an unsubscribe if
        /// Dispose was not called earlier.
        /// </summary>
        ~ShellViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, ref _disposed);
        }

        public void ShowAppBar()
        {
            Messenger.Publish(new ShowAppBarMessage());
        }

        public object UserInfo { get; private set; }

        public object NetworkingInfo { get; private set; }

        public CultureMenuViewModel CurrentCulture { get; set; }

        /// <summary>
        /// Builds a new collection on every read, containing the available resource cultures for
        /// which the converter finds an image, sorted by name, with the entry matching the current
        /// UI culture marked checked. Because the instances are new each time, CurrentCulture must
        /// be taken from the same read it is compared with.
        /// </summary>
        public BindableCollection<CultureMenuViewModel> Cultures
        {
            get
            {
                CultureNameToImageResourceConverter converter = new CultureNameToImageResourceConverter();

                BindableCollection<CultureMenuViewModel> cultures =
                    new BindableCollection<CultureMenuViewModel>(
                        ResxLocalizationProvider.Instance.AvailableCultures
                            .Select(culture => new CultureMenuViewModel(culture, Messenger))
                            .Where(culture => converter.Convert(culture.Name, typeof(string), "text", null) != null)
                            .OrderBy(culture => culture.Name));

                // The current UI culture name is mapped onto the resource culture names below
                // before the lookup.
                string cultureName = Thread.CurrentThread.CurrentUICulture.Name;

                // workarounds because Resx names do not follow BCP47 standard:

                // taiwan vs hong kong
                // https://www.w3.org/International/core/2005/09/09.c_zhtw_vs_zh-hk
                if ("zh-HK".Equals(cultureName))
                {
                    cultureName = "zh-CHT";
                }

                // china vs singapore
                if ("zh-CN".Equals(cultureName))
                {
                    cultureName = "zh-CHS";  // simplified chinese
                }

                if ("nb-NO".Equals(cultureName))
                {
                    cultureName = "no";  // norway
                }

                if ("sr-Latn-RS".Equals(cultureName))
                {
                    cultureName = "sr-Latn";  // serbian
                }

                // Lookup order is exact name, then the part before the first hyphen, then en, then
                // en-GB. Example: de-AT with only a de resource matches on the second step.
                // SingleOrDefault throws if two entries share the searched name.
                CultureMenuViewModel currentCulture = cultures.SingleOrDefault(vm => vm.Name.Equals(cultureName));
                if (currentCulture == null)
                {
                    currentCulture = cultures.SingleOrDefault(vm => vm.Name.Equals(cultureName.Split('-')[0]));
                }
                if (currentCulture == null)
                {
                    currentCulture = cultures.SingleOrDefault(vm => vm.Name.Equals("en"));
                }
                if (currentCulture == null)
                {
                    currentCulture = cultures.SingleOrDefault(vm => vm.Name.Equals("en-GB"));
                }
                // If none of the four lookups matches, nothing is checked; callers that use Single
                // on IsChecked rely on one of them succeeding.
                if (currentCulture != null)
                {
                    currentCulture.IsChecked = true;
                }
                return cultures;
            }
        }

        /// <summary>
        /// Setting true increments and false decrements a counter clamped at zero, so two shows
        /// followed by one hide leave the overlay visible. The getter reports hidden while any
        /// other overlay kind is counted in _overlayCounter.
        /// </summary>
        public bool IsContentOverlayVisible
        {
            get { return (_contentOverlayCounter > 0) && (_overlayCounter == 0); }
            set
            {
                int oldCounter = _contentOverlayCounter;
                _contentOverlayCounter += (value ? 1 : -1);
                _contentOverlayCounter = Math.Max(0, _contentOverlayCounter);

                // Notifications fire only when the clamped counter actually changes; a hide at
                // zero does nothing.
                if (oldCounter != _contentOverlayCounter)
                {
                    Logger.Trace("Shell content overlay counter changed {0} -> {1} ", oldCounter, _contentOverlayCounter);
                    Logger.Trace(_contentOverlayCounter == 0 ? "Shell content overlay hidden" : "content overlay shown");
                    NotifyOfPropertyChange(() => IsContentOverlayVisible);
                    // The busy overlay follows the content overlay: an increment here passes true
                    // to the busy setter (busy +1), and a decrement passes false (busy −1).
                    IsBusyOverlayVisible = _contentOverlayCounter > oldCounter;
                }
            }
        }

        public bool IsBusyOverlayVisible
        {
            get { return (_busyOverlayCounter > 0) && (_overlayCounter == 0); }
            set
            {
                int oldCounter = _busyOverlayCounter;
                _busyOverlayCounter += (value ? 1 : -1);
                _busyOverlayCounter = Math.Max(0, _busyOverlayCounter);

                if (oldCounter != _busyOverlayCounter)
                {
                    Logger.Trace("Shell busy overlay counter changed {0} -> {1} ", oldCounter, _busyOverlayCounter);
                    Logger.Trace(_busyOverlayCounter == 0 ? "Shell busy overlay hidden" : "Busy overlay shown");
                    NotifyOfPropertyChange(() => IsBusyOverlayVisible);
                }
            }
        }

        /// <summary>
        /// _overlayCounter counts overlays other than Busy and Content; while it is non-zero both
        /// of those report hidden, but their own counters are kept.
        /// </summary>
        private int _busyOverlayCounter;
        private int _contentOverlayCounter;
        private int _overlayCounter;

        /// <summary>
        /// The evaluation properties below raise a notification only when the value differs;
        /// InvalidateLicense writes them.
        /// </summary>
        public bool IsEvaluation
        {
            get { return _isEvaluation; }

            set
            {
                if (!Equals(_isEvaluation, value))
                {
                    _isEvaluation = value;
                    NotifyOfPropertyChange(() => IsEvaluation);
                }
            }
        }

        public bool IsEvaluationExpired
        {
            get { return _isEvaluationExpired; }

            set
            {
                if (!Equals(_isEvaluationExpired, value))
                {
                    _isEvaluationExpired = value;
                    NotifyOfPropertyChange(() => IsEvaluationExpired);
                }
            }
        }

        public bool EvaluationHasMultipleDays
        {
            get { return _evaluationHasMultipleDays; }

            set
            {
                if (!Equals(_evaluationHasMultipleDays, value))
                {
                    _evaluationHasMultipleDays = value;
                    NotifyOfPropertyChange(() => EvaluationHasMultipleDays);
                }
            }
        }

        public bool EvaluationHasOnlyOneDayLeft
        {
            get { return _evaluationHasOnlyOneDayLeft; }

            set
            {
                if (!Equals(_evaluationHasOnlyOneDayLeft, value))
                {
                    _evaluationHasOnlyOneDayLeft = value;
                    NotifyOfPropertyChange(() => EvaluationHasOnlyOneDayLeft);
                }
            }
        }

        public int EvaluationDaysLeft
        {
            get { return _evaluationDaysLeft; }

            set
            {
                if (!Equals(_evaluationDaysLeft, value))
                {
                    _evaluationDaysLeft = value;
                    NotifyOfPropertyChange(() => EvaluationDaysLeft);
                }
            }
        }

        /// <summary>
        /// The _disposed field is passed by reference, so the first call, from here or from the
        /// finalizer, unsubscribes and later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, ref _disposed);
        }
        private bool _disposed;

        /// <summary>
        /// Counts default-kind and content overlays but not busy ones; UserInfoViewModel uses it to
        /// decide whether logout is allowed.
        /// </summary>
        bool IShell.HasOverlay => (_overlayCounter + _contentOverlayCounter) > 0;


        #region IHandle<InvalidateLicenseMessage>

        /// <summary>
        /// Re-checks the license and updates the evaluation state.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Handle(InvalidateLicenseMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());

            InvalidateLicense();
        }

        #endregion

        #region IHandle<UserAuthenticatedMessage>

        /// <summary>
        /// After login the user panel is built, the UI switches to the user's stored language as a
        /// specific culture, and the main menu opens with any module named on the command line.
        /// </summary>
        public void Handle(UserAuthenticatedMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());

            ShowUserInfo();

            CultureMenuViewModel culture = new CultureMenuViewModel(CultureInfo.CreateSpecificCulture(Principal.Language), Messenger);
            culture.SwitchCulture();
            ShowMainMenu(GetStartupModule());
        }

        #endregion

        #region IHandle<UserLogoutMessage>

        public void Handle(UserLogoutMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());

            HideUserInfo();
            ShowLogin(); // no autologin after logout
        }

        #endregion

        #region IHandle<CultureChangeMessage>

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            // Only the Changed phase is handled. Cultures is rebuilt so that the new UI culture
            // decides which entry is checked, and CurrentCulture is taken from that same rebuilt
            // collection.
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                CurrentCulture = Cultures.Single(culture => culture.IsChecked);

                NotifyOfPropertyChange(() => Cultures);
                NotifyOfPropertyChange(() => CurrentCulture);

                AccessManager.Instance.RefreshAccessRightNames();
            }
        }

        #endregion

        #region IHandle<GoBackMessage>

        public void Handle(GoBackMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());

            ShowMainMenu();
        }

        #endregion

        #region IHandle<ShellSetActiveItem>

        /// <summary>
        /// Assigning ActiveItem activates through the conductor and ends in ChangeActiveItem below,
        /// so the previous screen is disposed.
        /// </summary>
        public void Handle(ShellSetActiveItem message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.ViewModel.GetType());
            ActiveItem = message.ViewModel;
        }

        #endregion

        #region IHandle<ShellOverlayShowMessage>

        /// <summary>
        /// Busy and Content go through the property setters so that their counters and
        /// notifications stay consistent; any other overlay kind only increments _overlayCounter.
        /// </summary>
        public void Handle(ShellOverlayShowMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());

            switch (message.ShellOverlay)
            {
                case ShellOverlay.Busy:
                    IsBusyOverlayVisible = true;
                    break;

                case ShellOverlay.Content:
                    IsContentOverlayVisible = true;
                    break;

                default:
                    _overlayCounter++;
                    break;
            }
        }

        #endregion

        #region IHandle<ShellOverlayHideMessage>

        public void Handle(ShellOverlayHideMessage message)
        {
            Logger.Trace("Handling message \"{0}\"", message.GetType());

            switch (message.ShellOverlay)
            {
                case ShellOverlay.Busy:
                    IsBusyOverlayVisible = false;
                    break;

                case ShellOverlay.Content:
                    IsContentOverlayVisible = false;
                    break;

                default:
                    // The decrement is clamped at zero, and both visibility properties are
                    // re-announced because their getters depend on _overlayCounter reaching zero.
                    _overlayCounter = (_overlayCounter > 0) ? _overlayCounter - 1 : 0;

                    NotifyOfPropertyChange(() => IsBusyOverlayVisible);
                    NotifyOfPropertyChange(() => IsContentOverlayVisible);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// The flag belongs to the caller. The unsubscription runs only on the first call, and the
        /// flag is set whatever the value of disposing.
        /// </summary>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            if (!disposed)
            {
                Messenger.Unsubscribe(this);
            }
            disposed = true;
        }

        /// <summary>
        /// Once the view exists, the networking panel is created and the culture matched from the
        /// current UI culture is applied, so the checked entry and the active culture agree at
        /// startup.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            ShowNetworkingInfo();

            #region Discovery

            CurrentCulture = Cultures.Single(culture => culture.IsChecked);
            CurrentCulture.SwitchCulture();
            NotifyOfPropertyChange(() => CurrentCulture);

            #endregion
        }

        /// <summary>
        /// The previous item is captured before the base switch and disposed in finally, so it is
        /// released even if the base call throws. It is skipped while it is still the active item,
        /// as when the same screen is activated again.
        /// </summary>
        protected override void ChangeActiveItem(object newItem, bool closePrevious)
        {
            object previousItem = ActiveItem;

            try
            {
                base.ChangeActiveItem(newItem, closePrevious);

                // IsLanguageSelectionEnabled depends on the type of the active item, so it is
                // re-announced after each switch.
                NotifyOfPropertyChange(() => IsLanguageSelectionEnabled);
            }
            finally
            {
                // dispose old view model
                if (previousItem != null && previousItem != ActiveItem)
                {
                   if (previousItem is IDisposable disposable)
                   {
                      disposable.Dispose();
                   }
                }
            }
        }

        /// <summary>
        /// If a user is already authenticated when a view attaches, the user panel is rebuilt for
        /// it.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            if (Principal.AppIdentity.IsAuthenticated)
            {
                ShowUserInfo();
            }
        }

        /// <summary>
        /// IoC.BuildUp fills MEF imports into an instance created with new; the screens below are
        /// created the same way.
        /// </summary>
        private void ShowNetworkingInfo()
        {
            NetworkingInfoViewModel networkingInfo = new NetworkingInfoViewModel(ServiceLocator.Instance);
            IoC.BuildUp(networkingInfo);

            NetworkingInfo = networkingInfo;
            NotifyOfPropertyChange(() => NetworkingInfo);
        }

        private void ShowLogin(bool tryAutologin = false)
        {
            LogInViewModel vm = new LogInViewModel(ServiceLocator.Instance);
            IoC.BuildUp(vm);

            // Without tryAutologin the login screen is always activated. With it, the screen is
            // skipped when a user is already authenticated (AutoLogin is then not called) or when
            // AutoLogin returns true. Example: at startup, unauthenticated and AutoLogin false,
            // the login screen is shown.
            if (!tryAutologin || (!Principal.AppIdentity.IsAuthenticated && !vm.AutoLogin()))
            {
                ActivateItem(vm);
            }
        }

        private void ShowLicensing()
        {
            SystemLicenseMinimalViewModel vm = new SystemLicenseMinimalViewModel();
            IoC.BuildUp(vm);
            ActivateItem(vm);
        }

        private void ShowUserInfo()
        {
            UserInfoViewModel userInfo = new UserInfoViewModel(ServiceLocator.Instance, this);
            IoC.BuildUp(userInfo);

            UserInfo = userInfo;
            NotifyOfPropertyChange(() => UserInfo);
        }

        private void HideUserInfo()
        {
            UserInfo = null;
            NotifyOfPropertyChange(() => UserInfo);
        }

        /// <summary>
        /// True only for the exact types MainMenuViewModel and LogInViewModel, because Type objects
        /// are compared; subclasses do not count.
        /// </summary>
        public bool IsLanguageSelectionEnabled => 
            (ActiveItem != null) && 
            ((ActiveItem.GetType() == typeof(MainMenuViewModel)) || 
             (ActiveItem.GetType() == typeof(LogInViewModel)));

        /// <summary>
        /// An evaluation license (no license type) with no days left clears the active item instead
        /// of opening the menu.
        /// </summary>
        internal void ShowMainMenu(MainMenuActionItem? autoloadModule = null)
        {
            var license = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();
            if (license.LicenseType == null && license.DaysLeft <= 0)
            {
                ActivateItem(null);
                return;
            }

            MainMenuViewModel vm = new MainMenuViewModel(ServiceLocator.Instance);
            IoC.BuildUp(vm);

            // Priority: an explicit module wins and clears the principal's pending startup action;
            // otherwise a pending StartupAction is started once and then reset. The menu itself is
            // activated only when there is neither, since the other branches call Start without
            // activating vm here.
            if (autoloadModule.HasValue)
            {
                Principal.StartupAction = MainMenuActionItem.Nothing;
                vm.Start(autoloadModule.Value);
            }
            else if (Principal.StartupAction != MainMenuActionItem.Nothing)
            {
                vm.Start(Principal.StartupAction);
                Principal.StartupAction = MainMenuActionItem.Nothing;
            }
            else
            {
                ActivateItem(vm);
            }
        }

        /// <summary>
        /// Finds the first argument equal to /MODULE or -MODULE, ignoring case through ToUpper, and
        /// parses the argument after it, also ignoring case, as a MainMenuActionItem. Example:
        /// "-module X" yields X if the enum has such a member; a missing or unparseable value
        /// yields null.
        /// </summary>
        private MainMenuActionItem? GetStartupModule()
        {
            MainMenuActionItem? autoloadModule = null;

            List<string> args = Environment.GetCommandLineArgs().ToList();
            if (args != null && args.Any())
            {
                string moduleArgument = args.FirstOrDefault(a => a.ToUpper() == "/MODULE" || a.ToUpper() == "-MODULE");
                if (moduleArgument != null)
                {
                    int iArgument = args.IndexOf(moduleArgument);
                    if (Enum.TryParse(args.Skip(iArgument + 1).Take(1).FirstOrDefault(), true, out MainMenuActionItem item))
                    {
                        autoloadModule = item;
                    }
                }
            }

            return autoloadModule;
        }

        /// <summary>
        /// The flags follow DaysLeft: 0 or less means expired, exactly 1 means one day left, more
        /// than 1 means multiple days. Example: DaysLeft=1 gives expired false, multiple false and
        /// one-day true. IsEvaluation depends only on LicenseType being null.
        /// </summary>
        private void InvalidateLicense()
        {
            IAlphaControlLicense license = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();
            IsEvaluation = license.LicenseType == null;
            EvaluationDaysLeft = license.DaysLeft;
            IsEvaluationExpired = EvaluationDaysLeft <= 0;
            EvaluationHasMultipleDays = EvaluationDaysLeft > 1;
            EvaluationHasOnlyOneDayLeft = (EvaluationDaysLeft == 1);
        }
    }

    /// <summary>
    /// Panel for the signed-in user. Its values come from the principal resolved through the
    /// injected locator, and the shell is consulted only for overlay state.
    /// </summary>
    [Export(typeof(UserInfoViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class UserInfoViewModel : ViewModelBase
    {
        private IServiceLocator _serviceLocator;
        private IShell _shell;

        private IAppPrincipal Principal => _serviceLocator.Resolve<IAppPrincipal>();
        private IEventAggregator Messenger => _serviceLocator.Resolve<IEventAggregator>();

        [ImportingConstructor]
        public UserInfoViewModel(IServiceLocator serviceLocator, IShell shell)
        {
            _serviceLocator = serviceLocator;
            _shell = shell;
            // DisplayName is read once at construction; ShowUserInfo builds a new instance each
            // time.
            DisplayName = Principal.AppIdentity.DisplayName;
        }

        public string Role
        {
            get { return Principal.IsAdministrator ? global::Elronex.AlphaControl.Properties.Resources.UserRoleAdministrator : global::Elronex.AlphaControl.Properties.Resources.UserRoleDefault; }
        }

        public bool IsAdmin
        {
            get { return Principal.IsAdministrator; }
        }

        public ImageSource Image
        {
            get { return Principal.AppIdentity.Image;  }
        }

        /// <summary>
        /// Logout is allowed when no shell is set or the shell counts no overlay, and the principal
        /// may change user. DetailsOpened re-announces this because HasOverlay raises no
        /// notification.
        /// </summary>
        public bool CanProfileLogout
        {
            get { return ((_shell == null || !_shell.HasOverlay) && Principal.IsAllowedToChangeUser); }
        }

        public void DetailsOpened()
        {
            NotifyOfPropertyChange(() => CanProfileLogout);
        }

        /// <summary>
        /// Caliburn coroutine: when unsaved settings exist, the confirmation result is yielded
        /// first, and the logout message is published only if the sequence continues past it.
        /// </summary>
        public IEnumerable<IResult> ProfileLogout()
        {
            if (SettingsSingleton.Instance.UnsavedDataAvailable)
            {
                yield return new MessengerConfirmationRoutine(global::Elronex.AlphaControl.Properties.Resources.DiscardChangedDataDialogHeader,
                                                              global::Elronex.AlphaControl.Properties.Resources.DiscardChangedDataDialogText);
            }

            Messenger.Publish(new UserLogoutMessage());
        }

        public IEnumerable<IResult> ProfileExit()
        {
            if (SettingsSingleton.Instance.UnsavedDataAvailable)
            {
                yield return new MessengerConfirmationRoutine(global::Elronex.AlphaControl.Properties.Resources.DiscardChangedDataDialogHeader,
                                                              global::Elronex.AlphaControl.Properties.Resources.DiscardChangedDataDialogText);
            }

            // Shuts down the WPF application once the sequence reaches this point, with the same
            // confirmation step as logout.
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// The repository stays open across the yielded routine, so the entity loaded before it is
        /// the one updated afterwards. The principal and database are updated only when the size
        /// limit was not exceeded, and Image is re-announced in both cases.
        /// </summary>
        public IEnumerable<IResult> ProfileImageChange()
        {
            using (DatabaseRepository<User> userRepo = new DatabaseRepository<User>(true, true, true))
            {
                User dbUser = userRepo.FirstOrDefault(u => u.ID == Principal.AppIdentity.Id);
                UserModel activeUser = UserMapper.ToUserModel(dbUser);

                ChangeImageOfUserModelRoutine routine = new ChangeImageOfUserModelRoutine(activeUser);
                yield return routine;

                if (routine.ImageSizeLimitExceeded)
                {
                    yield return new MessengerErrorRoutine("Image file has to be smaller than 100kBytes.");
                }
                else
                {
                    activeUser.BuildPrincipal(Principal);
                    dbUser.UserImage = activeUser.RawImage.ToArray();
                    userRepo.Update(dbUser);
                    userRepo.SaveChanges();
                }
            }

            NotifyOfPropertyChange(() => Image);
        }

        /// <summary>
        /// Drops the shell reference before base disposal so that this panel no longer keeps the
        /// shell referenced.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            _shell = null;
            base.Dispose(disposing, disposed);
        }
    }

    /// <summary>
    /// Base for screens, with a per-type logger, a repository factory, the shared theme flag and a
    /// disposal flag.
    /// </summary>
    public class ViewModelBase : Screen, IDisposable, IViewModelBase
    {
        private bool _disposed;

        public ViewModelBase()
        {
            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);
        }

        ~ViewModelBase()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            // The flag is passed by value, and the base overload sets the field itself.
            Dispose(false, _disposed);
        }

        /// <summary>
        /// Virtual so that derived view models can supply another repository; each call returns a
        /// new instance.
        /// </summary>
        public virtual IDatabaseRepository<TEntity> NewDatabaseRepository<TEntity>() where TEntity : class
        {
            return new DatabaseRepository<TEntity>(true, true, true);
        }

        // global ThemeManager has no RelativeSource or dynamic DataBinding functionality.
        // workaround: we store the state in a local static variable.
        private static bool? isDarkState;

        /// <summary>
        /// Setting it to null makes the next IsDark read load the theme from settings again.
        /// </summary>
        public static bool? IsDarkState
        {
            get
            {
                return isDarkState;
            }
            set
            {
                isDarkState = value;
            }
        }

        public bool IsDark
        {
            get
            {
                // to avoid performance penalty, we read the state from settings on first time request,
                // and store the state in local isDarkState, if needed.
                if (!IsDarkState.HasValue)
                {
                    CommonSettings settings = new CommonSettings();
                    ServiceLocator.Instance.Resolve<global::Elronex.Library.Settings.ISettings>().Read(settings);
                    IsDarkState = settings.Theme == global::Elronex.AlphaControl.Domain.Settings.Theme.Dark;
                }

                return IsDarkState.Value;
            }
        }

        public bool IsInDesignMode
        {
            get
            {
                return global::Elronex.Theme.Extensions.DependencyObjectExtensions.IsInDesignMode(null);
            }
        }

        protected NLog.Logger Logger { get; private set; }

        public void Dispose()
        {
            Logger.Trace($"Disposing ViewModel \"{GetType().FullName}\"");
            Dispose(true, _disposed);
        }

        /// <summary>
        /// Only marks the instance disposed; overrides such as UserInfoViewModel's call base so
        /// that the flag is still set.
        /// </summary>
        public virtual void Dispose(bool disposing, bool disposed)
        {
            _disposed = true;
        }

        #region IViewModelBase interface members

        /// <summary>
        /// Explicit implementation that forwards to Screen, so code holding only the interface can
        /// raise notifications.
        /// </summary>
        void IViewModelBase.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }

        #endregion IViewModelBase interface members
    }
}
