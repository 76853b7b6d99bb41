/*
 * Drives DatabaseRepository through insert, query, update and delete, then checks the raw-SQL
 * helpers for server time and incident time stamps through RepositoryIncident. Each step opens its
 * own repository and saves before disposing it. A later step therefore finds only what an earlier
 * one committed. Database setup and teardown follow the same pattern as the jobs tests.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaService.Database.Tests
{
    /// <summary>
    /// The repository and its raw SQL against a database the installer created on the Firebird server.
    /// </summary>
    [TestClass]
    public class DatabaseRepositoryTests
    {
        private static string path;

        [ClassInitialize]
        public static void CreateDatabase(TestContext context)
        {
            path = FirebirdServer.NewDatabasePath("repository");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
        }

        [TestInitialize]
        public void UseDatabase()
        {
            FirebirdServer.UseDatabase(path);
        }

        [ClassCleanup]
        public static void DropDatabase()
        {
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        [TestMethod]
        public void Repository_InsertQueryUpdateDelete_RoundTripsThroughTheDatabase()
        {
            var incident = new Incident { TimeStamp = DateTime.Now, StartedAt = DateTime.Now, CreatedBy = "test" };
            // One child state under the incident, so the save below is expected to write two rows:
            // the parent and the child.
            incident.IncidentProtoBufs.Add(new IncidentProtoBuf { ID = Guid.NewGuid(), TimeStamp = DateTime.Now, TelemetryState = new byte[] { 1, 2, 3 }, TelemetryStateHashMd5 = "00112233445566778899aabbccddeeff" });
            using (var repository = new DatabaseRepository<Incident>(true, true, true))
            {
                repository.Insert(incident);
                Assert.AreEqual(2, repository.SaveChanges());
            }

            using (var repository = new DatabaseRepository<Incident>(false, true, true))
            {
                // One query combines the key, an Any over the child collection and a null
                // comparison, so all three must translate to SQL.
                var stored = repository.Query().FirstOrDefault(i => i.ID == incident.ID && i.IncidentProtoBufs.Any() && i.EndedAt == null);
                Assert.IsNotNull(stored);
                Assert.AreEqual("test", stored.CreatedBy);
                stored.EndedAt = new DateTime(2020, 1, 2, 3, 4, 5);
                stored.Private = true;
                repository.Update(stored);
                repository.SaveChanges();
            }

            using (var repository = new DatabaseRepository<Incident>(true, true, true))
            {
                // Select filters on the updated fields in the database, and Single then picks this
                // incident; the three-byte TelemetryState shows the blob survived the update.
                var stored = repository.Select(i => i.Private && i.EndedAt != null).Single(i => i.ID == incident.ID);
                Assert.AreEqual(new DateTime(2020, 1, 2, 3, 4, 5), stored.EndedAt);
                Assert.AreEqual(3, stored.IncidentProtoBufs.Single().TelemetryState.Length);
            }

            using (var protoBufs = new DatabaseRepository<IncidentProtoBuf>(true, true, true))
            {
                // The child state row is removed before its parent incident, in its own repository
                // and save.
                protoBufs.Delete(protoBufs.FirstOrDefault(p => p.IncidentID == incident.ID));
                protoBufs.SaveChanges();
            }

            using (var repository = new DatabaseRepository<Incident>(true, true, true))
            {
                // An Incident carrying only the ID is enough to delete the row; no loaded entity
                // is needed.
                repository.Delete(new Incident { ID = incident.ID });
                repository.SaveChanges();
                Assert.IsNull(repository.FirstOrDefault(i => i.ID == incident.ID));
            }
        }

        [TestMethod]
        public void DbExtensionDefault_ServerTimeAndIncidentTimeStamps_UseTheServerWithNumberedParameters()
        {
            // Stamped in 2000, far outside the 15-minute window, so GetRunningIncident finds
            // nothing until RefreshIncidentTimeStamp moves the stamp.
            var incident = new Incident { TimeStamp = new DateTime(2000, 1, 1), StartedAt = DateTime.Now };
            using (var repository = new RepositoryIncident(true, true, true))
            {
                repository.Insert(incident);
                repository.SaveChanges();

                var serverTime = repository.AlphaControlContext.DbExtension.GetDateTimeFromDatabaseServer();
                // Allows up to five minutes between the server clock and this machine; on failure
                // the message shows the server time in round-trip format.
                Assert.IsTrue(Math.Abs((serverTime - DateTime.Now).TotalMinutes) < 5, serverTime.ToString("O"));
                Assert.IsNull(repository.GetRunningIncident(DateTime.Now.AddMinutes(-15)));

                repository.RefreshIncidentTimeStamp(incident.ID);
                var running = repository.GetRunningIncident(DateTime.Now.AddMinutes(-15));
                // After the refresh, the same 15-minute cutoff returns this incident.
                Assert.AreEqual(incident.ID, running?.ID);
            }
        }
    }
}
