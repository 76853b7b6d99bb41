/*
 * Checks licence seat cleanup on one Firebird database created for the whole class. Two seats are
 * stamped relative to the database server's clock. A timeout sweep must remove only the older
 * seat, and removing the other by its system ID must leave the table empty.
 */
using System;
using System.Linq;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The licence seat table on the Firebird server: each running alphaCONTROL keeps one row stamped with the
    /// database server's time, and rows not renewed within the timeout are removed.
    /// </summary>
    [TestClass]
    public class LicenceSeatTests
    {
        private static string path;

        [ClassInitialize]
        public static void CreateDatabase(TestContext context)
        {
            path = FirebirdServer.NewDatabasePath("seat");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
        }

        [ClassCleanup]
        public static void DropDatabase()
        {
            // Clearing the pools first means no pooled connection still holds the database open
            // while it is deleted.
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        [TestInitialize]
        public void UseDatabase()
        {
            // Other test classes point the shared server at their own databases, so each test
            // switches back to this one.
            FirebirdServer.UseDatabase(path);
        }

        [TestMethod]
        public void Seats_NotRenewedWithinTheTimeout_AreRemoved_ByTheServerClock_AndAMachineRemovesItsOwn()
        {
            var stale = new LicenseInfo { SystemID = Guid.NewGuid(), LicenseKey = 11, Name = "stale" };
            var live = new LicenseInfo { SystemID = Guid.NewGuid(), LicenseKey = 22, Name = "live" };
            using (var repository = new RepositoryLicenseInfo())
            {
                // The stamps come from the same server clock that the sweep compares against, so
                // the test machine's clock cannot change which seat counts as stale.
                var serverNow = repository.GetDateTimeFromDatabaseServer();
                stale.TimeStamp = serverNow.AddMinutes(-4);
                live.TimeStamp = serverNow;
                repository.Insert(stale);
                repository.Insert(live);
                repository.SaveChanges();
            }

            using (var repository = new RepositoryLicenseInfo())
            {
                // With a three-minute timeout, the seat stamped four minutes back goes and the one
                // stamped now stays; 1 is the count of rows removed.
                Assert.AreEqual(1, repository.DeleteIfOlderThan(TimeSpan.FromMinutes(3)));
                Assert.AreEqual(1, repository.Delete(live.SystemID));
            }

            using (var repository = new RepositoryLicenseInfo())
            {
                Assert.IsFalse(repository.SelectContext(x => true).Any());
            }
        }
    }
}
