/*
 * Runs the database tool as a separate process with create, update and delete jobs against the
 * Firebird server, then checks the result with direct queries through Scalar. Several tests first
 * damage a fresh database with DDL or data changes, then check what update does with it. Others
 * call the installer classes in this process. Each test creates its own file and deletes it in
 * finally. RunTool builds the command line and returns the tool's exit code; Scalar runs one
 * statement on an unpooled connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Elronex.Database.Installer.Migration;
using Elronex.Library.Threading;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SqlDataType = Microsoft.SqlServer.Management.Smo.SqlDataType;

namespace Elronex.AlphaService.Database.Tests
{
    /// <summary>
    /// The database tool (Elronex.DatabaseCompare.exe) run as its users run it, against the Firebird server.
    /// </summary>
    [TestClass]
    public class DatabaseToolTests
    {
        [TestMethod]
        public void Create_MakesTablesSeedDataAndAccount()
        {
            var path = FirebirdServer.NewDatabasePath("create");
            try
            {
                // Exit code 0 means the job succeeded.
                Assert.AreEqual(0, RunTool("create firebird", path, FirebirdServer.Password, "language en"));

                // The table and seed-row counts are fixed expectations of the current schema; any
                // change to it changes them.
                Assert.AreEqual(50, Scalar(path, "SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$SYSTEM_FLAG = 0"));
                Assert.AreEqual(33, Scalar(path, "SELECT COUNT(*) FROM \"Events\""));
                Assert.AreEqual(109, Scalar(path, "SELECT COUNT(*) FROM \"AltairGasSetting\""));
                // Scaling by 1000 and casting lets a fractional multiplier be compared as an
                // integer.
                Assert.AreEqual(1124, Scalar(path, "SELECT CAST(\"Multiplier\" * 1000 AS INTEGER) FROM \"AltairGasSetting\" WHERE \"GasNumber\" = 35"));
                Assert.AreEqual(1, Scalar(path, "SELECT COUNT(*) FROM \"BottleSize\" WHERE \"VolumeLiter\" = CAST(1274.26 AS DOUBLE PRECISION)"));
                // The create job must also add the server account APN.
                Assert.AreEqual(1, Scalar(path, "SELECT COUNT(*) FROM SEC$USERS WHERE SEC$USER_NAME = 'APN'"));
            }
            finally
            {
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void Update_MigratesToTheCurrentDataVersion()
        {
            var path = FirebirdServer.NewDatabasePath("update");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            try
            {
                // A database from before the data versions holds no version row.
                var installer = FirebirdServer.Installer(path);
                // Removes the version row with a parameter, which makes the database look older
                // than the data versions.
                installer.ExecuteCommand("DELETE FROM \"GlobalSetting\" WHERE \"Key\" = @P0", new[] { installer.CreateParameter("@P0", "DatabaseMigrationVersion") });
                // Closes this process's pooled connections before the tool works on the file.
                FbConnection.ClearAllPools();
                Assert.AreEqual(0, Scalar(path, "SELECT COUNT(*) FROM \"GlobalSetting\" WHERE \"Key\" = 'DatabaseMigrationVersion'"));

                Assert.AreEqual(0, RunTool("update firebird", path, FirebirdServer.Password, "language en"));

                // The version comes back as the string "1" because Scalar returns text trimmed
                // instead of converted.
                Assert.AreEqual("1", Scalar(path, "SELECT \"Value\" FROM \"GlobalSetting\" WHERE \"Key\" = 'DatabaseMigrationVersion'"));
                Assert.AreEqual(50, Scalar(path, "SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$SYSTEM_FLAG = 0"));
                Assert.AreEqual(33, Scalar(path, "SELECT COUNT(*) FROM \"Events\""));
            }
            finally
            {
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void Update_GivesAColumnTheDefaultItLacks()
        {
            var path = FirebirdServer.NewDatabasePath("default");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            const string passwordDefault = "SELECT COALESCE(CAST(RDB$DEFAULT_SOURCE AS VARCHAR(50)), 'none') FROM RDB$RELATION_FIELDS " +
                                           "WHERE RDB$RELATION_NAME = 'User' AND RDB$FIELD_NAME = 'Password'";
            try
            {
                // The result of a DDL statement is ignored; Scalar turns its null result into 0.
                Scalar(path, "ALTER TABLE \"User\" ALTER COLUMN \"Password\" DROP DEFAULT");
                Assert.AreEqual("none", Scalar(path, passwordDefault));

                Assert.AreEqual(0, RunTool("update firebird", path, FirebirdServer.Password, "language en"));

                // The default source text is trimmed by Scalar before the comparison.
                Assert.AreEqual("default ''", Scalar(path, passwordDefault));
            }
            finally
            {
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void Update_LeavesADecimalOfNineDigitsAsItIs()
        {
            // Uses the installer directly instead of the tool.
            var installer = FirebirdServer.Installer(FirebirdServer.NewDatabasePath("decimal"));
            Assert.IsTrue(installer.CreateDatabase());
            try
            {
                // Precision 9 with scale 2; CompareColumns returning true means update would see
                // nothing to change.
                var column = new Elronex.Database.Installer.Column { Name = "Value", DbType = SqlDataType.Decimal, MaxLength = 5, Precision = 9, Scale = 2 };
                var table = new Elronex.Database.Installer.Table { Name = "Amount", Columns = { column } };
                Assert.IsTrue(installer.CreateTable(table));

                Assert.IsTrue(installer.CompareColumns(column, installer.GetTableInfo(table).Columns[0]));
            }
            finally
            {
                // The installer connected from this process, so its pooled connections are closed
                // before the delete.
                FbConnection.ClearAllPools();
                installer.DeleteDatabase();
            }
        }

        [TestMethod]
        public void Update_KeepsTheDataOfAColumnItCannotChange()
        {
            var path = FirebirdServer.NewDatabasePath("alter");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            try
            {
                // A wider column than the current one: the narrower NOT NULL column cannot be added to the filled table.
                Scalar(path, "ALTER TABLE \"GlobalSetting\" ALTER COLUMN \"Value\" TYPE VARCHAR(1000)");

                // The exit code is not checked here; only the data has to survive.
                RunTool("update firebird", path, FirebirdServer.Password, "language en");

                // Equal counts mean no row lost its Value during the update.
                Assert.AreEqual(Scalar(path, "SELECT COUNT(*) FROM \"GlobalSetting\""), Scalar(path, "SELECT COUNT(\"Value\") FROM \"GlobalSetting\""));
            }
            finally
            {
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void Update_KeepsThePrimaryKeyOfAColumnItChanges()
        {
            var path = FirebirdServer.NewDatabasePath("key");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            try
            {
                // A key column wider than the current one.
                Scalar(path, "ALTER TABLE \"TeamLog\" DROP CONSTRAINT \"PK_Team\"");
                // Widened to 20 bytes; the assert below expects 16 bytes again after the update.
                Scalar(path, "ALTER TABLE \"TeamLog\" ALTER COLUMN \"ID\" TYPE CHAR(20) CHARACTER SET OCTETS");
                Scalar(path, "ALTER TABLE \"TeamLog\" ADD CONSTRAINT \"PK_Team\" PRIMARY KEY (\"ID\")");

                Assert.AreEqual(0, RunTool("update firebird", path, FirebirdServer.Password, "language en"));

                // Exactly one primary key must remain on the table after its key column is
                // changed.
                Assert.AreEqual(1, Scalar(path, "SELECT COUNT(*) FROM RDB$RELATION_CONSTRAINTS WHERE RDB$RELATION_NAME = 'TeamLog' AND RDB$CONSTRAINT_TYPE = 'PRIMARY KEY'"));
                Assert.AreEqual(16, Scalar(path, "SELECT f.RDB$FIELD_LENGTH FROM RDB$RELATION_FIELDS r JOIN RDB$FIELDS f ON f.RDB$FIELD_NAME = r.RDB$FIELD_SOURCE " +
                                                 "WHERE r.RDB$RELATION_NAME = 'TeamLog' AND r.RDB$FIELD_NAME = 'ID'"));
            }
            finally
            {
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void Update_ReadsAnIndexOfTwoColumnsBackOnce()
        {
            var path = FirebirdServer.NewDatabasePath("index");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            try
            {
                // Reads the table back using its definition; the two-column index must appear
                // once, not once per column.
                var table = FirebirdServer.Installer(path).GetTableInfo(new Elronex.Database.Installer.Database.TableDefinition.IncidentLink().GetDefinition());

                Assert.AreEqual(1, table.Indexes.Count(index => index.Name == "IX_MasterDetail"));
            }
            finally
            {
                FbConnection.ClearAllPools();
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void Update_FailsWhenAForeignKeyCannotBeAddedAgain()
        {
            var path = FirebirdServer.NewDatabasePath("foreignkey");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            try
            {
                // Bottle sizes of a standard that is not there, in a database without the key.
                Scalar(path, "ALTER TABLE \"BottleSize\" DROP CONSTRAINT \"FK_BottleSize_BottleStandard\"");
                var installer = FirebirdServer.Installer(path);
                // Every row gets the same random GUID, which matches no standard, so the foreign
                // key cannot be added again.
                installer.ExecuteCommand("UPDATE \"BottleSize\" SET \"BottleStandardID\" = @P0", new[] { installer.CreateParameter("@P0", Guid.NewGuid().ToByteArray()) });
                FbConnection.ClearAllPools();

                // Exit code 1 reports the failed update.
                Assert.AreEqual(1, RunTool("update firebird", path, FirebirdServer.Password, "language en"));
            }
            finally
            {
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void Update_ReportsTelemetryStatesItCannotConvert()
        {
            var path = FirebirdServer.NewDatabasePath("convert");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            try
            {
                // The repository below writes into this database.
                FirebirdServer.UseDatabase(path);
                var incident = new Incident { TimeStamp = DateTime.Now, StartedAt = DateTime.Now };
                // A state cut short: its first field announces five bytes that do not follow.
                incident.IncidentProtoBufs.Add(new IncidentProtoBuf { TimeStamp = DateTime.Now, TelemetryState = new byte[] { 0x0A, 0x05 }, TelemetryStateHashMd5 = "a" });
                using (var repository = new DatabaseRepository<Incident>())
                {
                    repository.Insert(incident);
                    repository.SaveChanges();
                }
                var installer = FirebirdServer.Installer(path);
                var lines = new List<string>();
                // Collects the installer's log lines for the assert below.
                installer.LogWriteLineEvent += lines.Add;

                // The data patch the update applies to a database of data version 0.
                new MigrationPatchTelemetryStateUtc(new BackgroundFactory()).Execute(installer);

                // The one stored state was cut short, so one of one could not be converted.
                CollectionAssert.Contains(lines, "1 of 1 telemetry states could not be converted");
            }
            finally
            {
                FbConnection.ClearAllPools();
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void Delete_DropsTheDatabase_OnlyWithTheRightPassword()
        {
            var path = FirebirdServer.NewDatabasePath("delete");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));

            // A wrong password must fail with exit code 1 and leave the file in place.
            Assert.AreEqual(1, RunTool("delete firebird", path, "wrong-password", string.Empty));
            Assert.IsTrue(FirebirdServer.Exists(path));

            Assert.AreEqual(0, RunTool("delete firebird", path, FirebirdServer.Password, string.Empty));
            Assert.IsFalse(FirebirdServer.Exists(path));
        }

        /// <summary>
        /// The tool is expected next to the test assembly; on Unix it is started through mono with
        /// the exe path quoted, and "nowait quiet" always ends the command line.
        /// </summary>
        private static int RunTool(string job, string path, string password, string more)
        {
            var exe = Path.Combine(Path.GetDirectoryName(typeof(DatabaseToolTests).Assembly.Location), "Elronex.DatabaseCompare.exe");
            var arguments = job + " server " + FirebirdServer.Host + " database " + path + " user " + FirebirdServer.User +
                            " password " + password + " " + more + " nowait quiet";
            var onWindows = Environment.OSVersion.Platform != PlatformID.Unix;
            var start = new ProcessStartInfo(onWindows ? exe : "mono", onWindows ? arguments : "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Output is read to the end before waiting; the wait is at most 300000 ms, which is
            // five minutes, and the output goes into the assert message and the console.
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                Assert.IsTrue(process.WaitForExit(300000), output);
                Console.WriteLine(output);
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Pooling is off, so the file is released when the connection is disposed and the tool or
        /// the delete can use it next.
        /// </summary>
        private static object Scalar(string path, string sql)
        {
            var builder = new FbConnectionStringBuilder
            {
                DataSource = FirebirdServer.Host,
                Database = path,
                UserID = FirebirdServer.User,
                Password = FirebirdServer.Password,
                Pooling = false
            };
            using (var connection = new FbConnection(builder.ToString()))
            using (var command = new FbCommand(sql, connection))
            {
                connection.Open();
                var value = command.ExecuteScalar();
                // Strings are trimmed of the padding that CHAR columns carry; every other value,
                // including the null of a DDL statement, is converted to an int.
                return value is string text ? (object)text.Trim() : Convert.ToInt32(value);
            }
        }
    }
}
