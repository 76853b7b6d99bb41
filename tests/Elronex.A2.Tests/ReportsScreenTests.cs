/*
 * Each test creates its own Firebird database, registers the shell's services with StartShell,
 * stores incidents with StoreIncident and deletes the database in finally. The first test filters
 * the incident screen by a search phrase and opens the report dialog through the export. It then
 * reads the filled report as text through ExportChosenReport. The second test calls the screen's
 * private single-incident export and import by reflection. It then rewrites the file by hand with
 * BinaryFormatter and expects the import to refuse it.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider;
using Elronex.AlphaControl.Application.ViewModels.Reporting;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Reports;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Tests;
using Elronex.Library;
using Elronex.Library.Licensing;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// alphaCONTROL's reports screen on incidents stored on the Firebird server: the incident list filtered by a search
    /// phrase, the report dialog its export button opens, and the report the dialog fills for the listed incidents.
    /// The save dialog cannot be answered here (its stand-in ends as cancelled), so the test exports the report the
    /// dialog hands its subscribers before it asks for the file. The screen's incident file export and import run past
    /// their file dialogs, on a file named by the test.
    /// </summary>
    [TestClass]
    public class ReportsScreenTests
    {
        [TestMethod]
        public void ExportSelectedRecords_OfTheIncidentsTheSearchFinds_FillsTheChosenReportWithThemOnly()
        {
            var path = FirebirdServer.NewDatabasePath("reportscreen");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            try
            {
                FirebirdServer.UseDatabase(path);
                StartShell();
                StoreIncident("INC-4711");
                // Two incidents, of which only the first contains the phrase searched for below.
                StoreIncident("INC-0815");

                var screen = new IncidentFilteredViewModel(new FilteredIncidentSettings());
                screen.FilterControlCollection.OfType<TextSearchFilterViewModel>().Single().SearchPhrase = "4711";
                // The filter finishes in the background, so the next line polls for up to 30 s for
                // selected records.
                screen.ExecuteFilter();
                Assert.IsTrue(SpinWait.SpinUntil(() => screen.CountSelectedRecords > 0, TimeSpan.FromSeconds(30)));
                // One total record shows that the second incident was filtered out.
                Assert.AreEqual(1, screen.CountTotalRecords);

                // Opens the report dialog as the screen's edit view model, which is read back with
                // a cast.
                screen.ExportSelectedRecords();
                var text = ExportChosenReport((SelectReportDialogViewModel)screen.EditViewModel, r => r.EncapsulatedReportType == typeof(IncidentLogReport));
                StringAssert.Contains(text, "INC-4711");
                StringAssert.Contains(text, "Example Company");
                // The filtered-out incident must not reach the report.
                Assert.IsFalse(text.Contains("INC-0815"));
            }
            finally
            {
                // Pooled connections are closed before the database is deleted.
                FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void ImportIncident_OfAnExportedIncidentFile_StoresItAgain_ButNotAFileHoldingATypeTheExportNeverWrites()
        {
            var path = FirebirdServer.NewDatabasePath("incidentfile");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            var file = Path.GetTempFileName();
            try
            {
                FirebirdServer.UseDatabase(path);
                StartShell();
                // BuildUp casts every instance it gets to MessengerErrorRoutine and gives it the
                // messenger, so only instances of that type are expected here.
                IoC.BuildUp = instance => ((MessengerErrorRoutine)instance).Messenger = ServiceLocator.Instance.Resolve<IEventAggregator>();
                var incident = StoreIncident("INC-4711");
                var screen = new IncidentFilteredViewModel(new FilteredIncidentSettings());
                // Finds a non-public instance method of the screen by name, invokes it on the
                // screen and returns its bool result.
                Func<string, object[], bool> call = (name, args) => (bool)typeof(IncidentFilteredViewModel).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, args);

                // Writes the stored incident to the temp file.
                Assert.IsTrue(call("ExportSingleIncident", new object[] { incident.ID, file }));
                using (var repository = new RepositoryIncident(true, true, true))
                {
                    // Deleting the incident means the import below has to store it again.
                    repository.Delete(incident.ID);
                }

                Assert.IsTrue(call("ImportSingleIncident", new object[] { file }));

                // File.Create truncates the temp file. The file is rewritten as a leading byte
                // followed by three serialized objects. The last is an incident whose Teams is a
                // Collection<Team>, the type the test name says the export never writes.
                using (var stream = File.Create(file))
                {
                    var formatter = new BinaryFormatter();
                    stream.WriteByte(0x56);
                    formatter.Serialize(stream, 1);
                    formatter.Serialize(stream, Guid.Empty);
                    formatter.Serialize(stream, new Incident { Teams = new Collection<Team>() });
                }

                // The import refuses that file and reports false.
                Assert.IsFalse(call("ImportSingleIncident", new object[] { file }));
            }
            finally
            {
                // The temp file is removed together with the database.
                File.Delete(file);
                FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        /// <summary>
        /// Chooses the report once the dialog lists its reports, has the dialog fill it as its print/export button does
        /// and exports the filled report as text.
        /// </summary>
        internal static string ExportChosenReport(SelectReportDialogViewModel dialog, Func<BindableReport, bool> choice)
        {
            // The dialog fills its list in the background.
            Assert.IsTrue(SpinWait.SpinUntil(() => dialog.ReportCollection.Count > 0, TimeSpan.FromSeconds(30)), "the dialog lists no report");
            // Single requires exactly one report to match the choice.
            dialog.SelectedReport = dialog.ReportCollection.Single(choice);
            ElronexBaseReport report = null;
            dialog.BeforeReportAction += (sender, filled) => report = filled;
            dialog.Print();
            // Waits up to 30 s for the handler to receive the filled report.
            Assert.IsTrue(SpinWait.SpinUntil(() => report != null, TimeSpan.FromSeconds(30)));

            using (var stream = new MemoryStream())
            {
                ReportHelper.ExportReport(report, ReportHelper.ExportReportFileFormat.Pdf, stream);
                // The PDF bytes are decoded as UTF-8 only so that callers can search them for text
                // values.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>The shell's services on the database in use; the alphaScout settings page also reads its settings and units.</summary>
        internal static void StartShell()
        {
            // A new messenger and principal on every call, replacing whatever an earlier test
            // registered.
            var messenger = new EventAggregator();
            var principal = new AppPrincipal();
            Replace<IEventAggregator>(messenger);
            Replace<IAppPrincipal>(principal);
            Replace<IDatabaseRepositoryFactory>(new DatabaseRepositoryFactory());
            Replace<IGlobalSettingMapper>(new GlobalSettingMapper());
            Replace<IAlphaControlLicense>(new Elronex.Library.Licensing.License());
            // The event aggregator, settings and global-setting mapper are resolved by type; every
            // other type, with any key, gets the principal. ISettings is not registered here and
            // must already be in the locator.
            IoC.GetInstance = (type, key) => type == typeof(IEventAggregator) ? messenger
                : type == typeof(ISettings) ? ServiceLocator.Instance.Resolve<ISettings>()
                : type == typeof(IGlobalSettingMapper) ? ServiceLocator.Instance.Resolve<IGlobalSettingMapper>() : (object)principal;
        }

        private static void Replace<T>(T service)
        {
            ServiceLocator.Instance.Remove<T>();
            ServiceLocator.Instance.Add(service);
        }

        /// <summary>
        /// The incident data shares the incident's ID, which is read before the insert. The
        /// incident spans 95 minutes, and the stored incident is returned so that tests can use its
        /// ID.
        /// </summary>
        private static Incident StoreIncident(string number)
        {
            var started = new DateTime(2021, 3, 4, 10, 0, 0);
            var incident = new Incident { TimeStamp = started, StartedAt = started, EndedAt = started.AddMinutes(95), CreatedBy = "test" };
            incident.IncidentData = new IncidentData { ID = incident.ID, TimeStamp = started, IncidentNumber = number, Location = "Harbour", ZipCode = "20457", Address = "Quay 1", AddressName = "Warehouse" };
            using (var repository = new DatabaseRepository<Incident>(true, true, true))
            {
                repository.Insert(incident);
                repository.SaveChanges();
            }

            return incident;
        }
    }
}
