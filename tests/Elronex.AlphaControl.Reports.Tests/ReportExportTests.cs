/*
 * Fills each incident report that the dialog offers from a Firebird database built once for the
 * class. Each report is exported to PDF and RTF, and the text of both outputs is searched for
 * expected values. StoreIncidents stores two incidents, one in March and one in May, a scout with
 * the same serial at both, one team, a gas detector alarm and five readings. Pressures go in as
 * psi and are expected in bar, so 4351 psi shows as 300. Two further tests build a keyword pie
 * chart from in-memory items and export device log models straight to PDF.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Elronex.AlphaControl.Application.ViewModels.Reporting;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaControl.Reports.Domain.Enums;
using Elronex.AlphaControl.Reports.Models;
using Elronex.AlphaControl.Reports.Models.Common;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Tests;
using Elronex.Library;
using Elronex.Library.Measures;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaControl.Reports.Tests
{
    /// <summary>
    /// The reports alphaCONTROL's report dialog offers for incidents, each filled by its ReportDataFactory from incidents
    /// stored on the Firebird server (pressures kept in psi, shown in the unit the settings choose, here bar) and exported to the
    /// formats its save dialog offers, PDF and RTF.
    /// </summary>
    [TestClass]
    public class ReportExportTests
    {
        /// <summary>
        /// The harbour incident starts at this time; scout times and readings are offsets in
        /// minutes from it.
        /// </summary>
        private static readonly DateTime Started = new DateTime(2021, 3, 4, 10, 0, 0);
        private static string path;
        private static Guid harbour;
        private static Guid airport;
        /// <summary>
        /// Kept so the incidents-per-user report can be checked for its one-third and two-third
        /// times.
        /// </summary>
        private static AlphaScout miller;

        [ClassInitialize]
        public static void StoreIncidents(TestContext context)
        {
            path = FirebirdServer.NewDatabasePath("reports");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            FirebirdServer.UseDatabase(path);
            // Remove before Add replaces what other test classes registered in the shared
            // ServiceLocator.
            ServiceLocator.Instance.Remove<IDatabaseRepositoryFactory>();
            ServiceLocator.Instance.Add<IDatabaseRepositoryFactory>(new DatabaseRepositoryFactory());
            ServiceLocator.Instance.Remove<IGlobalSettingMapper>();
            // Reports take the display unit from this mapper, so with Bar the expected values are
            // the psi readings divided by about 14.5.
            ServiceLocator.Instance.Add<IGlobalSettingMapper>(new GlobalSettingMapper { PressureScale = PressureScale.Bar });
            ServiceLocator.Instance.Remove<ITelemetryAltairGasData>();
            ServiceLocator.Instance.Add<ITelemetryAltairGasData>(new TelemetryAltairGasData(ServiceLocator.Instance));

            // Miller wears the scout with serial number 255 at both incidents; at the harbour he is in team ENGINE1, his
            // cylinder is refilled once, and an Altair gas detector on his scout raises a CO alarm.
            harbour = StoreIncident("INC-4711", Started, "Harbour", "Fire;Gas;");
            // Both incidents carry the Fire keyword and only the harbour incident carries Gas;
            // their months, March and May, feed the statistics report.
            airport = StoreIncident("INC-0815", new DateTime(2021, 5, 6, 8, 0, 0), "Airport", "Fire;");
            miller = new AlphaScout
            {
                IncidentID = harbour, SerialNumber = 255, IsVirtual = false, FireFighterName = "Miller", LoginAt = Started.AddMinutes(5), LoginPressure = 4351,
                OneThirdAt = Started.AddMinutes(15), OneThirdPressure = 2901, TwoThirdAt = Started.AddMinutes(25), TwoThirdPressure = 1450, LogoutAt = Started.AddMinutes(40),
            };
            // StoreScout gives the scout its own base before storing it; the detector and team
            // link below use miller.ID after this call.
            StoreScout(miller);
            StoreScout(new AlphaScout { IncidentID = airport, SerialNumber = 255, IsVirtual = false, FireFighterName = "Miller", LoginAt = new DateTime(2021, 5, 6, 8, 5, 0) });
            // Parents go in before the rows that reference their IDs: the team before its log and
            // link, and the detector before its alarm.
            var team = new Team { IncidentID = harbour, TimeStamp = Started };
            var altair = new Altair { IncidentID = harbour, AlphaScoutID = miller.ID, SerialNumber = 4242 };
            Store(team);
            Store(new TeamLog { TeamID = team.ID, TimeStamp = Started, Name = "ENGINE1", Mission = "", TeamOrder = "", Location = "", Description = "" });
            Store(new TeamLink { TeamID = team.ID, AlphaScoutID = miller.ID, TimeStamp = Started });
            Store(altair);
            Store(new AltairLog { AltairID = altair.ID, TimeStamp = Started.AddMinutes(12), Type = EventTypes.LowAlarm, GasNumber = 14, Value = 35 });
            // Each row holds a minute offset, an event type and a pressure in psi, all as decimals
            // so one array holds all three; rows of type 0 are plain readings.
            foreach (var reading in new[] { new[] { 5, 0, 0m }, new[] { 6, 0, 4351m }, new[] { 15, (decimal)EventTypes.Manual, 3191m }, new[] { 20, 0, 4061m }, new[] { 30, (decimal)EventTypes.RemainingTime, 2336m } })
            {
                Store(new AlphaScoutLog { AlphaScoutID = miller.ID, TimeStamp = Started.AddMinutes((int)reading[0]), Type = (EventTypes)(long)reading[1], Pressure = reading[2] });
            }
        }

        [ClassCleanup]
        public static void DropDatabase()
        {
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        [TestMethod]
        public void IncidentLogReport_ShowsEachScoutsEventsInBar_WithItsTeamSerialAndUsedPressure()
        {
            foreach (var text in Export<IncidentLogReport>(harbour))
            {
                StringAssert.Contains(text, "INC-4711");
                // The incident ends 95 minutes after it starts, which shows as 01:35.
                StringAssert.Contains(text, "01:35");
                StringAssert.Contains(text, "Harbour Fire Brigade");
                StringAssert.Contains(text, "Miller");
                StringAssert.Contains(text, "ENGINE1");
                StringAssert.Contains(text, "DEC:255 / HEX:0000FF");
                StringAssert.Contains(text, "Manual");
                // 3191 psi at the manual event is 220 bar, and 2336 psi at the remaining-time
                // event is 161 bar.
                StringAssert.Contains(text, "220");
                StringAssert.Contains(text, "Remaining time");
                StringAssert.Contains(text, "161");
                // Drops of 1160 and 1725 psi either side of the refill.
                StringAssert.Contains(text, "199");
                Assert.IsFalse(text.Contains("None"), "pressure readings are no events");
            }
        }

        [TestMethod]
        public void PressureUsagePerAlphaScoutReport_ListsEveryReadingFromTheFirstWithAPressure()
        {
            foreach (var text in Export<PressureUsagePerAlphaScoutReport>(harbour))
            {
                StringAssert.Contains(text, "bar");
                StringAssert.Contains(text, Started.AddMinutes(6).ToString());
                // The minute-20 reading of 4061 psi is 280 bar.
                StringAssert.Contains(text, "280");
                // The minute-5 row has pressure 0, so the listing must start at minute 6.
                Assert.IsFalse(text.Contains(Started.AddMinutes(5).ToString()), "the reading before the first pressure");
            }
        }

        [TestMethod]
        public void IncidentsPerUserReport_ShowsEachScoutOfEachIncident_WithItsOneThirdAndTwoThirdPoints()
        {
            foreach (var text in Export<IncidentsPerUserReport>(harbour, airport))
            {
                // 2901 psi at one third is 200 bar and 1450 psi at two thirds is 100 bar, each
                // shown after its time.
                StringAssert.Contains(text, miller.OneThirdAt + " - 200");
                StringAssert.Contains(text, miller.TwoThirdAt + " - 100");
                StringAssert.Contains(text, "Fire;Gas;");
                StringAssert.Contains(text, "INC-0815");
            }
        }

        [TestMethod]
        public void AlphaScoutIncidentHistoryReport_ListsTheIncidentsOfASerialNumberUnderOneHeading()
        {
            foreach (var text in Export<AlphaScoutIncidentHistoryReport>(harbour, airport))
            {
                // 255 is FF in hexadecimal; a single match across both incidents means the
                // serial's heading appears only once.
                Assert.AreEqual(1, Regex.Matches(text, "DEC:255 / HEX:0000FF").Count, text);
                StringAssert.Contains(text, "INC-4711");
                StringAssert.Contains(text, "INC-0815");
                StringAssert.Contains(text, "ENGINE1");
            }
        }

        [TestMethod]
        public void Altair5HistoryReport_ShowsTheGasAlarmWithTheScoutAndTeamTheDetectorWasOn()
        {
            foreach (var text in Export<Altair5HistoryReport>(harbour))
            {
                StringAssert.Contains(text, "INC-4711");
                StringAssert.Contains(text, "4242");
                StringAssert.Contains(text, "DEC:255 / HEX:0000FF");
                StringAssert.Contains(text, "ENGINE1");
                // The alarm is expected as a gas name, the alarm type and the stored value 35.
                StringAssert.Contains(text, "CO: Low alarm 35");
            }
        }

        [TestMethod]
        public void IncidentStatisticsReport_CountsTheIncidentsPerKeywordAndMonth()
        {
            var months = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat;
            foreach (var text in Export<IncidentStatisticsReport>(harbour, airport))
            {
                StringAssert.Contains(text, "Harbour");
                StringAssert.Contains(text, "Airport");
                // Fire appears in both incidents' keywords and Gas in one; the months counted are
                // their start months.
                StringAssert.Contains(text, "Fire: 2");
                StringAssert.Contains(text, "Gas: 1");
                // Month names come from the current UI culture, so the expected text follows the
                // language the test runs under.
                StringAssert.Contains(text, months.GetMonthName(3) + ": 1");
                StringAssert.Contains(text, months.GetMonthName(5) + ": 1");
            }
        }

        [TestMethod]
        public void IncidentStatisticReportModel_KeywordPie_CountsEveryKeywordOutsideTheTopFourUnderOther()
        {
            var model = new IncidentStatisticReportModel();
            foreach (var keywords in new[] { "Fire;Gas;Flood;Rescue;Smoke;Storm;", "Fire;Gas;Flood;Rescue;Smoke;Storm;", "Fire;Gas;Flood;", "Fire;" })
            {
                model.Add(new IncidentStatisticItem { StartedAt = Started, AlarmKeywords = keywords });
            }

            // Fire 4, Gas 3, Flood 3 and Rescue 2 are shown; Smoke 2 and Storm 2 make Other 4.
            var points = model.GetKeywordPieChartSeries().Points;
            // Rescue, Smoke and Storm tie at 2; the test checks only the number of points and
            // their sum, so either tie order passes.
            Assert.AreEqual(5, points.Count);
            // The sum covers all 16 keyword uses, so none is lost when the rest are folded into
            // Other.
            Assert.AreEqual(16, points.Sum(point => point.Values[0]));
        }

        [TestMethod]
        public void IncidentReportFactory_DeviceLogModels_ExportTheirValuesToPdfFiles()
        {
            var models = new IIncidentReportModel[]
            {
                new AlphaLinkReportModel { SerialNumber = "AS-1", AlphaTagUser = "Miller" },
                new G1ReportModel { SerialNumber = "G1-1" },
                new SlsReportModel { SerialNumber = "SLS-1" },
                new M1ReportModel { SerialNumber = "M1-1", TagUser = "Miller" },
            };

            // Each model is exported to its own temp file, checked for its serial number and
            // deleted; the type name labels a failing assertion.
            foreach (var model in models)
            {
                var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                new IncidentReportFactory().GetReport(model).ExportToPdf(file);
                StringAssert.Contains(File.ReadAllText(file), model.SerialNumber, model.GetType().Name);
                File.Delete(file);
            }
        }

        /// <summary>
        /// The report as the dialog lists it, filled and named as its Print does, in the formats its save dialog offers.
        /// </summary>
        private static string[] Export<TReport>(params Guid[] incidents)
        {
            // Single also fails the test if the dialog lists the report type zero times or twice.
            var listed = ReportHelper.GetReports(ReportType.IncidentReport).Single(r => r.EncapsulatedReportType == typeof(TReport));
            using (var report = (ElronexBaseReport)Activator.CreateInstance(listed.EncapsulatedReportType))
            {
                // GetData takes all incident IDs at once, so the statistics and history reports
                // receive both incidents.
                report.SetDataSource(new ReportDataFactory(ServiceLocator.Instance, report).GetData(incidents));
                report.SetOrganisation("Harbour Fire Brigade");
                // ToArray runs both exports inside the using block; a lazy Select would run after
                // the report is disposed.
                return new[] { ReportHelper.ExportReportFileFormat.Pdf, ReportHelper.ExportReportFileFormat.Rtf }.Select(format =>
                {
                    using (var stream = new MemoryStream())
                    {
                        ReportHelper.ExportReport(report, format, stream);
                        // Both formats are read as UTF-8 text, so plain substring checks work on
                        // each.
                        return Encoding.UTF8.GetString(stream.ToArray());
                    }
                }).ToArray();
            }
        }

        private static Guid StoreIncident(string number, DateTime started, string location, string keywords)
        {
            // IncidentData shares the incident's ID and is handed to the same Store call as the
            // incident.
            var incident = new Incident { TimeStamp = started, StartedAt = started, EndedAt = started.AddMinutes(95), CreatedBy = "test" };
            incident.IncidentData = new IncidentData { ID = incident.ID, TimeStamp = started, IncidentNumber = number, AlarmKeywords = keywords, Location = location, ZipCode = "", Address = "", AddressName = "" };
            Store(incident);
            return incident.ID;
        }

        private static void StoreScout(AlphaScout scout)
        {
            // One base per scout, so the harbour scout and the airport scout each have a base at
            // their own incident.
            var alphaBase = new AlphaBase { IncidentID = scout.IncidentID, Name = "Base 1", SerialNumber = "B1" };
            Store(alphaBase);
            scout.AlphaBaseID = alphaBase.ID;
            Store(scout);
        }

        private static void Store<T>(T entity) where T : class
        {
            // Each entity is saved in its own repository, so it is committed before the next
            // entity that refers to it.
            using (var repository = new DatabaseRepository<T>(true, true, true))
            {
                repository.Insert(entity);
                repository.SaveChanges();
            }
        }
    }
}
