/*
 * Checks login and password change against a user table in one Firebird database, created once for
 * the class and dropped after it. Users stored by one test therefore stay for the others, so each
 * test uses its own names. Before each test, StartShell puts a new event aggregator and app
 * principal into the shared ServiceLocator and subscribes the test. LogIn runs the login
 * coroutine, and StoreUser inserts a user with an encrypted password and optional states.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Application.ViewModels.Settings.UserAdministration;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Tests;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// alphaCONTROL's login screen and its account settings against the user table on the Firebird server: the login
    /// view model runs its login coroutine as the screen's button does, the account view model saves a new password.
    /// </summary>
    [TestClass]
    public class LoginTests : IHandle<UserAuthenticatedMessage>
    {
        /// <summary>
        /// Static because the class-level setup and cleanup share it.
        /// </summary>
        private static string path;
        private IAppPrincipal principal;
        private int authenticated;

        [ClassInitialize]
        public static void CreateDatabase(TestContext context)
        {
            path = FirebirdServer.NewDatabasePath("login");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
        }

        [ClassCleanup]
        public static void DropDatabase()
        {
            // Closes pooled connections first, so none still holds the database when it is
            // deleted.
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        [TestInitialize]
        public void StartShell()
        {
            FirebirdServer.UseDatabase(path);
            var messenger = new EventAggregator();
            // MSTest makes a new instance for each test, so the count that Handle keeps starts at
            // zero in every test.
            messenger.Subscribe(this);
            principal = new AppPrincipal();
            ServiceLocator.Instance.Remove<IEventAggregator>();
            ServiceLocator.Instance.Add<IEventAggregator>(messenger);
            ServiceLocator.Instance.Remove<IAppPrincipal>();
            ServiceLocator.Instance.Add(principal);
            // Any IoC lookup, whatever its type or key, gets the settings from the locator.
            IoC.GetInstance = (type, key) => ServiceLocator.Instance.Resolve<ISettings>();
        }

        public void Handle(UserAuthenticatedMessage message)
        {
            authenticated++;
        }

        [TestMethod]
        public void Login_OfAUserStoredInTheUserTable_AuthenticatesThePrincipal()
        {
            StoreUser("jdoe", "secret");

            // The user is stored in lower case and looked up with other casing; the principal's
            // name then shows the stored form.
            var login = LogIn("JDoe", "secret");

            Assert.IsFalse(login.LoginWasInvalid, login.LoginErrorText);
            Assert.AreEqual("jdoe", principal.AppIdentity.Name);
            Assert.IsTrue(principal.AppIdentity.IsAuthenticated);
            // Exactly one authentication message is sent for the successful login.
            Assert.AreEqual(1, authenticated);
        }

        [TestMethod]
        public void Login_IsRefused_ForAWrongOrEmptyPassword_AndForADeactivatedUser_ButNotWhereNoPasswordIsAllowed()
        {
            StoreUser("refused", "secret");
            StoreUser("deactivated", "secret", UserStateOptions.IsDeactivated);
            StoreUser("nopassword", "secret", UserStateOptions.IsAllowedToLoginWithoutPassword);

            // First a password differing only in letter case, then an empty one.
            foreach (var password in new[] { "Secret", string.Empty })
            {
                var refused = LogIn("refused", password);
                Assert.IsTrue(refused.LoginWasInvalid, password);
                Assert.AreEqual(Resources.MessageInvalidUsernameOrPassword, refused.LoginErrorText);
                // A refused login also clears the entered password.
                Assert.IsNull(refused.Password);
            }

            StoreUser("othercase", "secret");
            // Rewrites the stored password as the lower-cased encrypted text, so the refusal below
            // shows that the comparison keeps letter case.
            using (var repository = new DatabaseRepository<User>(true, true, true))
            {
                repository.FirstOrDefault(x => x.UserName == "othercase").Password = "secret".EncryptWithAes().ToLowerInvariant();
                repository.SaveChanges();
            }

            Assert.IsTrue(LogIn("othercase", "secret").LoginWasInvalid, "a stored password differing only in letter case");
            Assert.AreEqual(Resources.MessageUserIsDeactivated, LogIn("deactivated", "secret").LoginErrorText);
            // None of the refused logins above sent an authentication message.
            Assert.AreEqual(0, authenticated);

            Assert.IsFalse(LogIn("nopassword", string.Empty).LoginWasInvalid);
            Assert.AreEqual("nopassword", principal.AppIdentity.Name);
        }

        [TestMethod]
        public void MyAccount_SavesAConfirmedNewPassword_ToTheUserTable_AndNoShortOrUnconfirmedOne()
        {
            StoreUser("account", "secret", UserStateOptions.IsAllowedToChangePassword);
            LogIn("account", "secret");

            // Each pair is a new password and its confirmation: a four-letter one, a mismatched
            // one, then a valid one. Each attempt gets a new view model with a view attached.
            foreach (var entry in new[] { new[] { "abcd", "abcd" }, new[] { "better", "bettor" }, new[] { "better", "better" } })
            {
                var account = new MyAccountViewModel(principal);
                ((IViewAware)account).AttachView(new AccountView());
                account.NewPassword = entry[0];
                account.ConfirmedPassword = entry[1];
                account.SaveNewPassword();
            }

            // Reset before each login, so the principal from the previous login does not carry
            // over.
            principal.Reset();
            // Only the last pair was saved: the old password and the short one are both refused.
            Assert.IsTrue(LogIn("account", "secret").LoginWasInvalid);
            principal.Reset();
            Assert.IsTrue(LogIn("account", "abcd").LoginWasInvalid);
            principal.Reset();
            Assert.IsFalse(LogIn("account", "better").LoginWasInvalid);
        }

        /// <summary>
        /// Starts the coroutine and returns at once; callers read LoginWasInvalid and the error
        /// text straight after, without waiting.
        /// </summary>
        internal static LogInViewModel LogIn(string userId, string password)
        {
            var login = new LogInViewModel(ServiceLocator.Instance) { UserId = userId, Password = password };
            Coroutine.BeginExecute(login.Login().GetEnumerator());
            return login;
        }

        internal static void StoreUser(string name, string password, params UserStateOptions[] states)
        {
            using (var repository = new DatabaseRepository<User>(true, true, true))
            {
                var person = new Person { FirstName = "Jo", LastName = name };
                // person.ID is read before anything is saved, so the Person has its key from
                // creation.
                var user = new User { UserName = name, Password = password.EncryptWithAes(), Person = person, PersonID = person.ID };
                foreach (var state in states)
                {
                    // States are found by key among the existing UserState rows rather than
                    // created.
                    user.UserStates.Add(repository.DbContext.Set<UserState>().Find(UserState.ToKey(state)));
                }

                repository.Insert(user);
                repository.SaveChanges();
            }
        }

        /// <summary>The account screen, as far as the view model calls it.</summary>
        private class AccountView : IDataView
        {
            /// <summary>
            /// The view model calls this, and nothing needs to happen here.
            /// </summary>
            public void ResetControls()
            {
            }
        }
    }
}
