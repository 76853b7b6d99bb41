/*
 * Tests for the jobs run against a Firebird database created once per class in the temp folder and
 * dropped after the last test. Before every test the settings are re-registered to point the
 * repositories at that database. Each test seeds rows through DatabaseRepository and saves them,
 * then lets TelemetryIncident, TelemetryDB or LogDB do its job. A new repository then reads back
 * what the job wrote. All tests share the one database and its rows.
 */
using System;
using System.IO;
using System.Linq;
using Elronex.AlphaService.Database.Messages;
using Elronex.AlphaService.Telemetry.Messages;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Tests
{
    /// <summary>
    /// The jobs the service's database add-in runs on its database: closing incidents at start, storing telemetry
    /// states, the Alpha Scout settings log.
    /// </summary>
    [TestClass]
    public class DatabaseJobsTests
    {
        /// <summary>
        /// Static because ClassInitialize and ClassCleanup are static; CreateDatabase sets it once,
        /// and the setup and cleanup of every later test read it.
        /// </summary>
        private static string path;

        [ClassInitialize]
        public static void CreateDatabase(TestContext context)
        {
            path = FirebirdServer.NewDatabasePath("jobs");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
        }

        [ClassCleanup]
        public static void DropDatabase()
        {
            // Pooled connections left by the repositories keep the database attached, so they are
            // cleared before the installer drops the file.
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        [TestInitialize]
        public void UseDatabase()
        {
            // Runs before every test, because DatabaseRepositoryTests registers its own ISettings
            // with a different path in the same process-wide locator.
            FirebirdServer.UseDatabase(path);
        }

        [TestMethod]
        public void CloseAllOpenIncidents_EndsIncidentsAtTheirNewestStateAndDeletesEmptyOnes()
        {
            var newest = new DateTime(2021, 5, 6, 7, 8, 9);
            // Its two states are stamped 07:03:09 and 07:08:09, and it started at 06:08:09, so the
            // expected EndedAt of 07:08:09 is the newest state's time and not the start.
            var withStates = new Incident { TimeStamp = newest, StartedAt = newest.AddHours(-1) };
            withStates.IncidentProtoBufs.Add(new IncidentProtoBuf { TimeStamp = newest.AddMinutes(-5), TelemetryState = new byte[1], TelemetryStateHashMd5 = "a" });
            withStates.IncidentProtoBufs.Add(new IncidentProtoBuf { TimeStamp = newest, TelemetryState = new byte[1], TelemetryStateHashMd5 = "b" });
            // No states and a 2021 time stamp, so the job is expected to delete it rather than
            // close it.
            var empty = new Incident { TimeStamp = newest, StartedAt = newest };
            using (var repository = new DatabaseRepository<Incident>())
            {
                repository.Insert(withStates);
                repository.Insert(empty);
                // Saved before the job runs, so the job's own connection sees both rows.
                repository.SaveChanges();
            }

            new TelemetryIncident(Guid.NewGuid(), false, new RepositoryIncidentFactory()).CloseAllOpenIncidents();

            using (var repository = new DatabaseRepository<Incident>())
            {
                Assert.AreEqual(newest, repository.FirstOrDefault(i => i.ID == withStates.ID).EndedAt);
                Assert.IsNull(repository.FirstOrDefault(i => i.ID == empty.ID));
            }
        }

        [TestMethod]
        public void CloseAllOpenIncidents_KeepsAnEmptyIncidentAnotherNodeHasJustCreated()
        {
            // Unlike the empty incident in the previous test, this one is stamped now, and that
            // age is what keeps it.
            var fresh = new Incident { TimeStamp = DateTime.Now, StartedAt = DateTime.Now };
            using (var repository = new DatabaseRepository<Incident>())
            {
                repository.Insert(fresh);
                repository.SaveChanges();
            }

            new TelemetryIncident(Guid.NewGuid(), false, new RepositoryIncidentFactory()).CloseAllOpenIncidents();

            using (var repository = new DatabaseRepository<Incident>())
            {
                var kept = repository.FirstOrDefault(i => i.ID == fresh.ID);
                Assert.IsNotNull(kept);
                // Removed so that an open incident does not stay behind in the shared database.
                repository.Delete(kept);
                repository.SaveChanges();
            }
        }

        [TestMethod]
        public void SaveState_StoresTheStateUnderTheCurrentIncident()
        {
            var telemetryIncident = new TelemetryIncident(Guid.NewGuid(), false, new RepositoryIncidentFactory());
            var node = Guid.NewGuid();
            var state = new TelemetryState();

            new TelemetryDB(node, false, telemetryIncident).SaveState(node, state);

            // The incident the state was filed under, read back from the same TelemetryIncident
            // that TelemetryDB was given.
            var incident = telemetryIncident.GetCurrentIncident();
            using (var repository = new DatabaseRepository<IncidentProtoBuf>())
            {
                var stored = repository.Select(p => p.IncidentID == incident.ID).Single();
                Assert.AreEqual(node, stored.NodeID);
                // The state is stored as protobuf bytes, so a successful deserialize shows that
                // the blob round-trips.
                using (var stream = new MemoryStream(stored.TelemetryState))
                {
                    Assert.IsNotNull(Serializer.Deserialize<TelemetryState>(stream));
                }
            }

            Assert.IsTrue(telemetryIncident.HasCurrentIncident());
        }

        [TestMethod]
        public void AddLog_SerialNumberLogIsListedForAlphaScouts()
        {
            // key1 carries the unit's serial, which the listing returns as serial_number.
            var log = new DatabaseLog { logtype = DatabaseLogType.ALPHASCOUT, user = "tester", name_of_setting = "Pressure", old_value = "1", new_value = "2", key1 = "4711" };

            Assert.IsTrue(new LogDB().AddLog(new[] { log }).succeeded);

            var listed = new LogDB().GetAllLogAlphaScout();
            Assert.IsTrue(listed.succeeded, listed.error);
            // Single requires this to be the only Alpha Scout log in the database.
            var entry = listed.logs.Single();
            Assert.AreEqual("4711", entry.serial_number);
            Assert.AreEqual("2", entry.new_value);
        }
    }
}
