using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaControl.Reports.Domain.Enums;
using Elronex.AlphaControl.Reports.Models;
using Elronex.AlphaControl.Reports.Models.Common;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaControl.Reports.Tests
{
    /// <summary>
    /// The reports alphaCONTROL offers for incidents, each built from an incident stored on the Firebird server,
    /// exported and read back.
    /// </summary>
    [TestClass]
    public class ReportExportTests
    {
        private static string path;
        private static Guid incidentId;

        [ClassInitialize]
        public static void StoreIncident(TestContext context)
        {
            path = FirebirdServer.NewDatabasePath("reports");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            FirebirdServer.UseDatabase(path);

            var started = new DateTime(2021, 3, 4, 10, 0, 0);
            var incident = new Incident { TimeStamp = started, StartedAt = started, EndedAt = started.AddMinutes(95), CreatedBy = "test" };
            incident.IncidentData = new IncidentData { ID = incident.ID, TimeStamp = started, IncidentNumber = "INC-4711", CommandCenterNumber = "CC-12", AlarmKeywords = "Fire;Gas;", Comments = "Warehouse", Location = "Harbour", ZipCode = "20457", Address = "Quay 1", AddressName = "Warehouse" };
            var alphaBase = new AlphaBase { IncidentID = incident.ID, Name = "Base 1", SerialNumber = "B1" };
            var scout = new AlphaScout { IncidentID = incident.ID, AlphaBaseID = alphaBase.ID, SerialNumber = 255, FireFighterName = "Miller", LoginAt = started.AddMinutes(5), LoginPressure = 300, LogoutAt = started.AddMinutes(40) };
            using (var repository = new DatabaseRepository<Event>(true, true, true))
            {
                if (repository.FirstOrDefault(e => e.ID == EventTypes.BatteryLow) == null)
                {
                    repository.Insert(new Event { ID = EventTypes.BatteryLow, Name = "BatteryLow" });
                    repository.SaveChanges();
                }
            }
            using (var repository = new DatabaseRepository<Incident>(true, true, true))
            {
                repository.Insert(incident);
                repository.SaveChanges();
            }
            using (var repository = new DatabaseRepository<AlphaBase>(true, true, true))
            {
                repository.Insert(alphaBase);
                repository.SaveChanges();
            }
            using (var repository = new DatabaseRepository<AlphaScout>(true, true, true))
            {
                repository.Insert(scout);
                repository.SaveChanges();
            }
            using (var repository = new DatabaseRepository<AlphaScoutLog>(true, true, true))
            {
                repository.Insert(new AlphaScoutLog { AlphaScoutID = scout.ID, TimeStamp = started.AddMinutes(20), Type = EventTypes.BatteryLow, Pressure = 213 });
                repository.SaveChanges();
            }
            incidentId = incident.ID;
        }

        [ClassCleanup]
        public static void DropDatabase()
        {
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        [TestMethod]
        public void IncidentLogReport_FromStoredIncident_ExportsIncidentScoutAndEvent()
        {
            var text = Export(new IncidentLogReport(), IncidentLog(), ReportHelper.ExportReportFileFormat.Pdf);

            StringAssert.Contains(text, "INC-4711");
            StringAssert.Contains(text, "CC-12");
            StringAssert.Contains(text, "01:35");
            StringAssert.Contains(text, "Miller");
            StringAssert.Contains(text, "DEC:255 / HEX:0000FF");
            StringAssert.Contains(text, "Battery low");
            StringAssert.Contains(text, "213");
        }

        [TestMethod]
        public void PressureUsagePerAlphaScoutReport_FromStoredIncident_ExportsPressureReadings()
        {
            var text = Export(new PressureUsagePerAlphaScoutReport(), IncidentLog(), ReportHelper.ExportReportFileFormat.Csv);

            StringAssert.Contains(text, "\"INC-4711\"");
            StringAssert.Contains(text, "\"Miller\"");
            StringAssert.Contains(text, "\"213\"");
            StringAssert.Contains(text, "\"bar\"");
        }

        [TestMethod]
        public void IncidentsPerUserReport_FromStoredIncident_ExportsOneLinePerFirefighterAndIncident()
        {
            var model = new IncidentsPerUserReportModel();
            using (var repository = new DatabaseRepository<AlphaScout>(true, true, true))
            {
                var scout = repository.Select(s => s.IncidentID == incidentId).Single();
                model.Incident = IncidentOf(scout.Incident);
                model.AlphaScout = ScoutOf(scout);
            }

            var text = Export(new IncidentsPerUserReport(), new object[] { model }, ReportHelper.ExportReportFileFormat.Html);

            var line = text.Split('\n').Single(l => l.Contains("Miller"));
            StringAssert.Contains(line, "INC-4711");
            StringAssert.Contains(line, "Fire;Gas;");
            StringAssert.Contains(line, "DEC:255 / HEX:0000FF");
        }

        [TestMethod]
        public void IncidentStatisticsReport_FromStoredIncident_ExportsIncidentKeywordsAndMonth()
        {
            var report = new IncidentStatisticsReport();
            var statistic = new IncidentStatisticReportModel();
            using (var repository = new DatabaseRepository<Incident>(true, true, true))
            {
                var incident = repository.Select(i => i.ID == incidentId).Single();
                statistic.Add(new IncidentStatisticItem { StartedAt = incident.StartedAt, EndedAt = incident.EndedAt, Location = incident.IncidentData.Location, AlarmKeywords = incident.IncidentData.AlarmKeywords });
            }
            report.PieChart.Series.Add(statistic.GetKeywordPieChartSeries());
            report.BarChart.Series.Add(statistic.GetMonthlyStatisticSeries());

            var text = Export(report, new object[] { statistic }, ReportHelper.ExportReportFileFormat.Rtf);

            StringAssert.Contains(text, "Harbour");
            StringAssert.Contains(text, "01:35");
            StringAssert.Contains(text, "Fire: 1");
            StringAssert.Contains(text, "Gas: 1");
            StringAssert.Contains(text, System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.GetMonthName(3) + ": 1");
        }

        [TestMethod]
        public void AlphaScoutIncidentHistoryReport_FromStoredIncident_ExportsEachPairAndLeavesOutNoneEvents()
        {
            var model = new AlphaScoutIncidentHistoryModel { AlphaScoutSerialNumber = "DEC:255 / HEX:0000FF" };
            foreach (IncidentLogReportModel log in IncidentLog())
            {
                var pair = new ScoutIncidentPair { Incident = log.Incident, AlphaScoutModel = log.AlphaScoutItems.Single() };
                pair.AlphaScoutEventLog.AddRange(pair.AlphaScoutModel.EventLog);
                pair.AlphaScoutEventLog.Add(new AlphaScoutLogModel { EventType = EventTypes.None, EventText = "None" });
                model.ScoutIncidentPairs.Add(pair);
            }

            var text = Export(new AlphaScoutIncidentHistoryReport(), new object[] { model }, ReportHelper.ExportReportFileFormat.Xlsx);

            StringAssert.Contains(text, "DEC:255 / HEX:0000FF");
            StringAssert.Contains(text, "INC-4711");
            StringAssert.Contains(text, "Battery low");
            Assert.IsFalse(text.Contains("None"), text);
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

            foreach (var model in models)
            {
                var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                new IncidentReportFactory().GetReport(model).ExportToPdf(file);
                StringAssert.Contains(File.ReadAllText(file), model.SerialNumber, model.GetType().Name);
                File.Delete(file);
            }
        }

        [TestMethod]
        public void GetReports_IncidentReports_ListsTheFourReportsAlphaControlExpects()
        {
            var types = ReportHelper.GetReports(ReportType.IncidentReport).Select(r => r.EncapsulatedReportType).ToList();

            CollectionAssert.IsSubsetOf(
                new[] { typeof(IncidentLogReport), typeof(IncidentStatisticsReport), typeof(IncidentsPerUserReport), typeof(PressureUsagePerAlphaScoutReport) },
                types);
        }

        private static string Export(ElronexBaseReport report, IEnumerable<object> data, ReportHelper.ExportReportFileFormat format)
        {
            using (report)
            using (var stream = new MemoryStream())
            {
                report.SetDataSource(data);
                ReportHelper.ExportReport(report, format, stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// The incident log model as alphaCONTROL fills it: the incident, its scouts, each with its event log.
        /// </summary>
        private static IEnumerable<object> IncidentLog()
        {
            var model = new IncidentLogReportModel { DisplayPressureScale = "bar" };
            using (var incidents = new DatabaseRepository<Incident>(true, true, true))
            using (var scouts = new DatabaseRepository<AlphaScout>(true, true, true))
            using (var logs = new DatabaseRepository<AlphaScoutLog>(true, true, true))
            {
                model.Incident = IncidentOf(incidents.Select(i => i.ID == incidentId).Single());
                foreach (var scout in scouts.Select(s => s.IncidentID == incidentId))
                {
                    var scoutModel = ScoutOf(scout);
                    foreach (var log in logs.Select(l => l.AlphaScoutID == scout.ID).OrderBy(l => l.TimeStamp))
                    {
                        scoutModel.EventLog.Add(new AlphaScoutLogModel { EventOccuredAtDateTime = log.TimeStamp, PressureAtEventOccurrence = log.Pressure, EventType = log.Type, EventText = log.Type.ToString("g") });
                    }
                    model.AlphaScoutItems.Add(scoutModel);
                }
            }
            return new object[] { model };
        }

        private static IncidentModel IncidentOf(Incident incident)
        {
            return new IncidentModel
            {
                ID = incident.ID,
                StartedAt = incident.StartedAt,
                EndedAt = incident.EndedAt,
                Description = incident.IncidentData.Comments,
                AlarmKeywords = incident.IncidentData.AlarmKeywords,
                DispatchCenterNumber = incident.IncidentData.CommandCenterNumber,
                IncidentMissionNumber = incident.IncidentData.IncidentNumber,
            };
        }

        private static AlphaScoutModel ScoutOf(AlphaScout scout)
        {
            return new AlphaScoutModel
            {
                ID = scout.ID,
                FireFighterName = scout.FireFighterName,
                SerialNumber = string.Format("DEC:{0} / HEX:{0:X6}", scout.SerialNumber),
                LoginDateTime = scout.LoginAt,
                LogoutDateTime = scout.LogoutAt,
            };
        }
    }
}
