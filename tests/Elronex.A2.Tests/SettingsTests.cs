/*
 * Exercises alphaCONTROL's settings list pages against a fresh Firebird database for each test. An
 * administrator is stored and logged in, and the settings menu opens a list page. The page's
 * returned steps are enumerated with ToList so they run at once. Results are checked in the stored
 * ComboBoxContent entries and through a page reopened from the menu items.
 */
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl;
using Elronex.AlphaControl.Application.ViewModels.Settings.UserAdministration;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Repositories;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Tests;
using Elronex.Library;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// alphaCONTROL's settings screen against the Firebird database: an administrator opens the team list page from the
    /// settings menu, adds a team name, is kept from adding it twice, and deletes it again; a sector added on the sectors
    /// page is offered on the incident screen and not shown on the orders page.
    /// </summary>
    [TestClass]
    public class SettingsTests
    {
        /// <summary>
        /// An instance field rather than static, because each test creates and drops its own
        /// database.
        /// </summary>
        private string path;

        [TestInitialize]
        public void CreateDatabase()
        {
            path = FirebirdServer.NewDatabasePath("settings");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            FirebirdServer.UseDatabase(path);
            // Remove before Add replaces registrations that other tests left in the shared
            // ServiceLocator.
            ServiceLocator.Instance.Remove<IEventAggregator>();
            ServiceLocator.Instance.Add<IEventAggregator>(new EventAggregator());
            ServiceLocator.Instance.Remove<IDatabaseRepositoryFactory>();
            ServiceLocator.Instance.Add<IDatabaseRepositoryFactory>(new DatabaseRepositoryFactory());
        }

        [TestCleanup]
        public void DropDatabase()
        {
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        [TestMethod]
        public void TeamListPage_OfTheSettingsMenu_StoresANewTeamName_RefusesItTwice_AndDeletesIt()
        {
            var menu = MenuOfAnAdministrator();
            var teams = ListPage(menu, SettingMenuPage.AlphaControlTeamSettings);
            // ToList enumerates the returned steps, so all of them run before the next line.
            teams.AddNewRecord().ToList();
            teams.ActiveRecord.Name = "Ladder 7";
            Assert.IsTrue(teams.CanSave);
            teams.SaveRecord().ToList();

            // The new name is stored as an entry named TeamNames, with the team name as its value.
            Assert.AreEqual("TeamNames", StoredEntries().Single(entry => entry.Value == "Ladder 7").Name);
            teams.AddNewRecord().ToList();
            teams.ActiveRecord.Name = "ladder 7";
            // The same name in different case cannot be saved, so the duplicate check ignores
            // case.
            Assert.IsFalse(teams.CanSave);

            // A page built anew from the menu items reads the stored entries, so the deletion goes
            // through a page that never held the record in memory.
            var reopened = (AlphaControlListSettingsBaseViewModel)new SettingsSubViewItems().Items
                .Single(item => item.Page == SettingMenuPage.AlphaControlTeamSettings).GetView();
            reopened.SelectedRecord = reopened.DataCollection.Single(entry => entry.Value == "Ladder 7");
            reopened.DeleteRecord().ToList();
            Assert.IsFalse(StoredEntries().Any(entry => entry.Value == "Ladder 7"));
        }

        [TestMethod]
        public void TeamListPage_AfterDeletingAnEditedTeamName_ShowsTheTeamNameSelectedNext()
        {
            var teams = ListPage(MenuOfAnAdministrator(), SettingMenuPage.AlphaControlTeamSettings);
            foreach (var name in new[] { "Ladder 7", "Engine 3" })
            {
                teams.AddNewRecord().ToList();
                teams.ActiveRecord.Name = name;
                teams.SaveRecord().ToList();
            }

            teams.SelectedRecord = teams.DataCollection.Single(entry => entry.Value == "Ladder 7");
            // The edit is not saved; after the deletion, the next selected entry must show its own
            // name, not the edited text.
            teams.ActiveRecord.Name = "Ladder 8";
            teams.DeleteRecord().ToList();
            teams.SelectedRecord = teams.DataCollection.Single(entry => entry.Value == "Engine 3");

            Assert.AreEqual("Engine 3", teams.ActiveRecord.Name);
        }

        [TestMethod]
        public void SectorListPage_StoresASector_ThatTheIncidentScreenOffers_AndTheOrderListPageDoesNotShow()
        {
            var menu = MenuOfAnAdministrator();
            var sectors = ListPage(menu, SettingMenuPage.AlphaControlSectorSettings);
            sectors.AddNewRecord().ToList();
            sectors.ActiveRecord.Name = "North wing";
            sectors.SaveRecord().ToList();

            using (var repository = new ComboBoxContentRepository())
                CollectionAssert.Contains(repository.IncidentSections.GetAll().ToList(), "North wing");
            var orders = ListPage(menu, SettingMenuPage.AlphaControlOrderSettings);
            // Orders and sectors are separate lists on separate pages.
            Assert.IsFalse(orders.DataCollection.Any(entry => entry.Value == "North wing"));
        }

        private static SettingsMenuViewModel MenuOfAnAdministrator()
        {
            var principal = new AppPrincipal();
            ServiceLocator.Instance.Remove<IAppPrincipal>();
            ServiceLocator.Instance.Add<IAppPrincipal>(principal);
            // Any request other than MyAccountViewModel gets the registered settings, whatever
            // type was asked for.
            IoC.GetInstance = (type, key) => type == typeof(MyAccountViewModel)
                ? new MyAccountViewModel(principal)
                : (object)ServiceLocator.Instance.Resolve<ISettings>();
            IoC.BuildUp = instance => { };
            // The login uses the stored user; LoginWasInvalid being false means the administrator
            // is logged in on the principal the menu receives.
            LoginTests.StoreUser("chief", "secret", UserStateOptions.IsAdministrator);
            Assert.IsFalse(LoginTests.LogIn("chief", "secret").LoginWasInvalid);
            return new SettingsMenuViewModel(principal, ServiceLocator.Instance.Resolve<IEventAggregator>(), new SettingsSubViewItems());
        }

        private static AlphaControlListSettingsBaseViewModel ListPage(SettingsMenuViewModel menu, SettingMenuPage page)
        {
            menu.ShowView(page).ToList();
            // Valid only for list pages, and ShowView must already have been enumerated before
            // ViewModelSettings is read.
            return (AlphaControlListSettingsBaseViewModel)menu.ViewModelSettings;
        }

        private static ComboBoxContent[] StoredEntries()
        {
            // Read in its own repository, after the page's saves.
            using (var repository = new DatabaseRepository<ComboBoxContent>(true, true, true))
            {
                return repository.Query().ToArray();
            }
        }
    }
}
