/*
 * Checks a username and password against the database's user records and reports the outcome
 * through Success, ErrorText and LoginResult after Execute runs. On success it builds a user
 * model, fills the supplied principal from it, and saves the username as the last logged-in user
 * in the common settings. Any exception becomes a failed login whose error text is the exception
 * message.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using NLog;
using UserState = UserStateOptions;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class LogInRoutine : RoutineBase
    {
        private readonly string _username;
        private readonly string _password;
        private readonly IAppPrincipal _principal;
        private readonly Logger Logger = NLogManager.GetLogger(typeof(LogInRoutine));
        private UserModel _loginResult;

        public LogInRoutine(string username, string password, IAppPrincipal principal)
        {
            _principal = principal;
            _username = username;
            _password = password;
        }

        public bool Success { get; set; }
        public string ErrorText { get; set; }
        public UserModel LoginResult { get { return _loginResult; } }

        public override void Execute(ActionExecutionContext context)
        {
            try
            {
                using (var repository = new DatabaseRepository<Elronex.AlphaService.Database.User>(true, true, true))
                {
                    // The username match ignores case, and if no record matches, user is null and
                    // both checks below come out false.
                    var user = repository.FirstOrDefault(x => x.UserName.ToLower().Equals(_username.ToLower(), StringComparison.CurrentCultureIgnoreCase));
                    // An empty password passes only for a user flagged as allowed to log in
                    // without one, while a non-empty password passes when its AES-encrypted form
                    // equals the stored value under ordinal comparison.
                    var passwordOK = (user != null) && 
                        ((string.IsNullOrEmpty(_password) && user.HasState(UserState.IsAllowedToLoginWithoutPassword))
                        || ((!string.IsNullOrEmpty(_password)) && (_password.EncryptWithAes().Equals(user.Password, StringComparison.Ordinal))));
                    var userIsActive = (user != null) && (!user.HasState(UserState.IsDeactivated));

                    Success = (passwordOK & userIsActive);
                    if (Success)
                    {
                        _loginResult = user.ToUserModel();
                        _loginResult.BuildPrincipal(_principal);

                        var commonSettings = new CommonSettings() { };
                        // The settings are read first so that writing them back changes only the
                        // last username and keeps the other common settings.
                        IoC.Get<ISettings>().Read(commonSettings);

                        commonSettings.LastLoggedInUserName = _username;
                        IoC.Get<ISettings>().Write(commonSettings);
                    }
                    else if ((passwordOK) && (!userIsActive))
                    {
                        // The deactivated message appears only when the password was right, so an
                        // unknown user and a wrong password both get the invalid-credentials
                        // message.
                        ErrorText = Resources.MessageUserIsDeactivated;
                    }
                    else
                    {
                        ErrorText = Resources.MessageInvalidUsernameOrPassword;
                    }
                }
            }
            catch (Exception ex)
            {
                Success = false;
                ErrorText = ex.Message;
                Logger.ErrorException(string.Format("Login failed: {0}", ex.Message), ex);
            }
            
            // This runs after success, failure and a caught exception alike.
            RaiseCompletedEvent();
        }
    }
}
