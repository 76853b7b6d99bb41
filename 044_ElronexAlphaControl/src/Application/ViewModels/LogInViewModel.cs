/*
 * Drives a login screen and an unattended login path against the shared application principal.
 * Interactive login runs as a Caliburn.Micro coroutine from Login. AutoLogin tries command-line
 * credentials, then the last user without a password, then a fixed database user, and stops at the
 * first success. Both paths build a LogInRoutine; on success they replace the principal's identity
 * and publish UserAuthenticatedMessage. IsBusy brackets each attempt so the shell's busy overlay
 * is shown and then hidden.
 */
using Caliburn.Micro;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Application.Coroutines;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using Elronex.AlphaControl.Domain;

namespace Elronex.AlphaControl.Application.ViewModels
{
    public sealed class LogInViewModel : ViewModelBase
    {
        IServiceLocator _serviceLocator;
        private bool _isBusy;
        private string _userId;
        private string _password;
        private bool _canChangeUserId;
        private bool _loginWasInvalid;
        private string _loginErrorText;
        /// <summary>
        /// Messenger and Principal are resolved from the service locator on every access rather
        /// than held in fields.
        /// </summary>
        private IEventAggregator Messenger { get { return _serviceLocator.Resolve<IEventAggregator>(); } }
        private IAppPrincipal Principal { get { return this._serviceLocator.Resolve<IAppPrincipal>(); } }

        #region Constructors

        [ImportingConstructor]
        public LogInViewModel(IServiceLocator serviceLocator)
        {
            _serviceLocator = serviceLocator;
            // Seeds the form from the current identity. If it carries no name, _canChangeUserId
            // becomes true and the user can type one; otherwise UserId's setter ignores edits
            // until AllowOtherUser unlocks it.
            _userId = Principal.AppIdentity.Name;
            FullName = Principal.AppIdentity.DisplayName;
            Image = Principal.AppIdentity.Image;
            _canChangeUserId = String.IsNullOrWhiteSpace(_userId);
        }

        #endregion
        #region AutoLogin + private methods

        public bool AutoLogin()
        {
            // The short-circuit order matters. Command-line credentials are tried first. The last
            // user is tried only if those are absent or fail, and the default user only after
            // that. Returns false when all three fail.
            return LoginWithCmdLines() || LoginLastUserWithoutPwd() || LoginDefaultUser();
        }

        private bool LoginWithCmdLines()
        {
            var args = Environment.GetCommandLineArgs().ToList();

            if (args == null || !args.Any())
                return false;

            // Matching is case-insensitive through ToUpper, so /autologin and -AutoLogin both
            // count; only the first occurrence is used.
            var loginArgument = args.FirstOrDefault(a => a.ToUpper() == "/AUTOLOGIN" || a.ToUpper() == "-AUTOLOGIN");

            if (loginArgument == null)
                return false;

            var loginArgumentIndex = args.IndexOf(loginArgument);

            // The two arguments right after the switch are the user and the password. For example,
            // app.exe /autologin alice secret gives user alice and password secret. If either is
            // missing or empty, no login is attempted.
            var user = args.Skip(loginArgumentIndex + 1).Take(1).FirstOrDefault();
            var password = args.Skip(loginArgumentIndex + 2).Take(1).FirstOrDefault();

            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
                return false;

            return TryLogin(user, password);
        }

        private bool LoginLastUserWithoutPwd()
        {
            // Uses the identity loaded into the principal, with an empty password. TryLogin is
            // reached only when the principal is not deactivated and allows password-free login.
            return !Principal.IsDeactivated && Principal.IsAllowedToLoginWithoutPassword && TryLogin(Principal.AppIdentity.Name, String.Empty);
        }

        private bool LoginDefaultUser()
        {
            var autoLogin = GetDefaultLogin();
            return autoLogin.IsDefaultLoginEnabled && TryLogin(autoLogin.DbUser.UserName, String.Empty);
        }

        private struct DefaultLoginResult
        {
            public bool IsDefaultLoginEnabled { get; set; }
            public AlphaService.Database.User DbUser { get; set; }
        }

        private DefaultLoginResult GetDefaultLogin()
        {
            // Fixed ID of the single user record this path may log in as.
            var DEFAULT_LOGIN_USER = Guid.Parse("00000000-0000-0000-0000-000000000002");

            var defaultLoginResult = new DefaultLoginResult();
            // The database is queried only while no one is authenticated. Otherwise the default
            // result is returned, with the flag false and DbUser null, and LoginDefaultUser then
            // skips TryLogin.
            if (!Principal.AppIdentity.IsAuthenticated)
            {
                using (var db = new AlphaService.Database.DatabaseRepository<AlphaService.Database.User>(true, true, true))
                {
                    // The default user logs in by itself only while it may log in without a
                    // password and is not deactivated.
                    var autoLogin = db.SelectContext(record => record.ID == DEFAULT_LOGIN_USER && record.HasState(UserStateOptions.IsAllowedToLoginWithoutPassword) && !record.HasState(UserStateOptions.IsDeactivated)).FirstOrDefault();
                    if (autoLogin != null)
                    {
                        defaultLoginResult.DbUser = autoLogin;
                        defaultLoginResult.IsDefaultLoginEnabled = true;
                    }
                }
            }

            return defaultLoginResult;
        }

        /// <summary>
        /// try to login with userId and password.
        /// </summary>
        /// <returns>True if login successfully, otherwise false.</returns>
        public bool TryLogin(string userId, string password)
        {
            // IsBusy is reset in finally, so the busy overlay is hidden even if LogInRoutine
            // throws.
            IsBusy = true;
            try
            {
                var login = new LogInRoutine(userId, password, Principal);
                // Runs the routine directly with a null context and reads Success as soon as
                // Execute returns.
                login.Execute(null);
                if (login.Success)
                {
                    Logger.Info("Autologin succeeded: {0}", userId);
                    Principal.ChangeIdentity(new AppIdentity(login.LoginResult, login.LoginResult.Image, null, login.Success));
                    // The authentication message is queued through Invoke.Async, whereas Login
                    // publishes it inline.
                    Invoke.Async(() => Messenger.Publish(new Messages.UserAuthenticatedMessage()));
                    return true;
                }
                else
                {
                    Logger.Error("Autologin failed ({0}): {1}", userId, login.ErrorText);
                }
            }
            finally
            {
                IsBusy = false;
            }
            return false;
        }
        #endregion
        #region OnViewLoaded, Dispose

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Focuses UserId only when it is editable and still empty, otherwise Password. For
            // example, a returning user whose name is already known gets the cursor in Password.
            var routine = new List<IResult>() { CanChangeUserId && String.IsNullOrWhiteSpace(UserId) ? SetFocusRoutine.ByProperty(() => UserId) : SetFocusRoutine.ByProperty(() => Password) }.GetEnumerator();
            Coroutine.BeginExecute(routine, new ActionExecutionContext() { View = (System.Windows.DependencyObject)view });
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            // Clears the held credentials before base disposal runs.
            _userId = null;
            _password = null;
            base.Dispose(disposing, disposed);
        }
        #endregion
        #region Properties

        #region Messages

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // The overlay message is published on every set, even when the value is unchanged;
                // only the change notification is guarded.
                if (value)
                    Messenger.Publish(new Messages.ShellOverlayShowMessage(Messages.ShellOverlay.Busy));
                else
                    Messenger.Publish(new Messages.ShellOverlayHideMessage(Messages.ShellOverlay.Busy));

                if (_isBusy != value)
                {
                    _isBusy = value;
                    NotifyOfPropertyChange(() => IsBusy);
                }
            }
        }

        public bool LoginWasInvalid
        {
            get { return _loginWasInvalid; }
            set
            {
                if (_loginWasInvalid != value)
                {
                    _loginWasInvalid = value;
                    NotifyOfPropertyChange(() => LoginWasInvalid);
                }
            }
        }

        public string LoginErrorText
        {
            get { return _loginErrorText; }
            set
            {
                if (_loginErrorText != value)
                {
                    _loginErrorText = value;
                    NotifyOfPropertyChange(() => LoginErrorText);
                }
            }
        }

        public string UserId
        {
            get { return _userId; }
            set
            {
                // Edits are dropped silently while _canChangeUserId is false. An accepted change
                // also refreshes CanLogin, which depends on UserId.
                if (_canChangeUserId && _userId != value)
                {
                    _userId = value;
                    NotifyOfPropertyChange(() => UserId);
                    NotifyOfPropertyChange(() => CanLogin);
                }
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    NotifyOfPropertyChange(() => Password);
                    NotifyOfPropertyChange(() => CanLogin);
                }
            }
        }

        public bool CanChangeUserId
        {
            get { return _canChangeUserId; }
            set
            {
                if (_canChangeUserId != value)
                {
                    _canChangeUserId = value;
                    NotifyOfPropertyChange(() => CanChangeUserId);
                }
            }
        }

        public bool CanLogin
        {
            // Only UserId is checked, so an empty or null password still enables Login.
            get { return !String.IsNullOrWhiteSpace(UserId); }
        }

        public string FullName { get; private set; }

        public ImageSource Image { get; private set; }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Caliburn.Micro coroutine. Yielding the LogInRoutine hands it to the coroutine runner,
        /// and the code after the yield resumes once the routine completes. On failure the password
        /// is cleared and focus returns to an input for a retry.
        /// </summary>
        public IEnumerable<IResult> Login()
        {
            IsBusy = true;
            LogInRoutine login;
            try
            {
                login = new LogInRoutine(this._userId, this._password, this.Principal);
                yield return login;

                // The outcome is copied to bindable properties so the view can show the error
                // state and text; a success resets both.
                LoginWasInvalid = !login.Success;
                LoginErrorText = login.ErrorText;

                if (!login.Success)
                {
                    Password = null;
                }
            }
            finally
            {
                // The finally block also runs if the coroutine's enumerator is disposed early, so
                // the overlay is not left showing.
                IsBusy = false;
            }

            // login is definitely assigned here, because control only passes the try after the
            // routine was created and yielded.
            if (login.Success)
            {
                Logger.Info("Login succeeded: {0}", UserId);
                Principal.ChangeIdentity(new AppIdentity(login.LoginResult, login.LoginResult.Image, null, true));
                Messenger.Publish(new Messages.UserAuthenticatedMessage());
            }
            else
            {
                Logger.Error("Login failed ({0}): {1}", UserId, login.ErrorText);
                // Makes the same choice as on load but without the emptiness check, so an editable
                // UserId always gets focus.
                yield return CanChangeUserId ? SetFocusRoutine.ByProperty(() => UserId) : SetFocusRoutine.ByProperty(() => Password);
            }
        }

        public System.Collections.Generic.IEnumerable<IResult> AllowOtherUser()
        {
            // CanChangeUserId is set first because UserId's setter ignores the null assignment
            // while editing is locked.
            CanChangeUserId = true;
            UserId = null;
            Password = null;
            Image = null;
            FullName = null;

            // Image and FullName use private auto-setters that raise no notification, so the view
            // is told explicitly.
            NotifyOfPropertyChange(() => Image);
            NotifyOfPropertyChange(() => FullName);

            yield return SetFocusRoutine.ByProperty(() => UserId);
        }
        #endregion
    }
}
