/*
 * Runs the CSV, flat-file, summary and Excel exporters over the database parsed from
 * G1LogTests.MakeLog and checks chosen pieces of each exporter's output. That log has session 5,
 * with four events and two periodics, and session 7, with one usable event. So five events and two
 * periodics are expected overall.
 */
using System;
using System.IO;
using System.Linq;
using MIVANOR.Datalog.Export;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NPOI.HSSF.UserModel;

namespace MIVANOR.Datalog.Tests
{
    /// <summary>Each exporter writes the log of G1LogTests; its output is read back.</summary>
    [TestClass]
    public class ExportTests
    {
        /// <summary>
        /// Parsed once and shared by every test in the class.
        /// </summary>
        private static readonly RecordDatabase<IG1DatalogSession> Database = G1RecordProcessor.ParseLog(G1LogTests.MakeLog());

        [TestMethod]
        public void CsvExporterWritesEventsAndPeriodicColumns()
        {
            var exporter = new CsvExporter(Database, ";");

            var events = exporter.ExportSession().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.AreEqual(6, events.Length);
            StringAssert.StartsWith(events[2], "5;");
            // The log's Event helper never sets a priority or threshold, so their defaults appear
            // here. The sensor is serial 0, which the config names Cylinder.
            StringAssert.EndsWith(events[2], ";PURPOSE_SENSOR_ALARM_ON;Cylinder-0;ALARMTYPE_DEFICIENCY;ALARM_PRIORITY_NONE;Threshold 0");

            var periodic = exporter.ExportPeriodic().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // The header lists session 5's two sensor types in config order. Dropping SessionId
            // and Timestamp from the second periodic row leaves its values: 2950 with one decimal
            // gives 295, and motion is 1.
            CollectionAssert.AreEqual(new[] { "SessionId;Timestamp;SENSOR_PRESSURE;SENSOR_MOTION", "295;1" },
                new[] { periodic[0], string.Join(";", periodic[2].Split(';').Skip(2)) });
        }

        [TestMethod]
        public void FlatFileExporterListsEachSession()
        {
            var writer = new StringWriter();
            new FlatFileExporter(Database).Export(writer);

            var text = writer.ToString();
            StringAssert.Contains(text, "Session Id:5");
            // Session 5 holds two periodic records.
            StringAssert.Contains(text, "Number of Periodic Records:2");
            StringAssert.Contains(text, "Sensor Name:Cylinder");
            StringAssert.Contains(text, "SENSOR ALARM ON, ");
        }

        [TestMethod]
        public void SummaryExportersCountRecords()
        {
            var writer = new StringWriter();
            new SummaryExporter(Database).ExportTo(writer);
            StringAssert.Contains(writer.ToString(), "Number of event records: 5");
            StringAssert.Contains(writer.ToString(), "Number of NFPA defined event records: 3");

            writer = new StringWriter();
            // SummaryExporter2 takes the result of Debug_ParseLog, so the log is parsed a second
            // time.
            new SummaryExporter2(G1RecordProcessor.Debug_ParseLog(G1LogTests.MakeLog())).ExportTo(writer);
            var text = writer.ToString();
            // 5 events plus 2 periodics makes 7.
            StringAssert.Contains(text, "Total Records (periodic + event): 7");
            StringAssert.Contains(text, "When Pass activates any alarm or pre-alarm: 1");
            StringAssert.Contains(text, "Total Approved NFPA Events: 3");
        }

        [TestMethod]
        public void ExcelExporterWritesOneSheetPerSession()
        {
            // A GUID name avoids collisions, and the finally block removes the file even when an
            // assertion fails.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            try
            {
                new ExcelExporter(Database, path).Export();

                using (var file = File.OpenRead(path))
                {
                    var sheet = new HSSFWorkbook(file).GetSheetAt(0);
                    // The sheet is named by position, Session-1, not by session id 5.
                    Assert.AreEqual("Session-1", sheet.SheetName);
                    Assert.AreEqual("PURPOSE_SENSOR_ALARM_ON", sheet.GetRow(2).GetCell(1).StringCellValue);
                    // The timestamp is T0 converted to local time.
                    Assert.AreEqual(new DateTime(2020, 9, 13, 12, 26, 40, DateTimeKind.Utc).ToLocalTime(), sheet.GetRow(1).GetCell(7).DateCellValue);
                    // The column header joins the unit and the sensor type.
                    Assert.AreEqual("UNIT_BAR SENSOR_PRESSURE", sheet.GetRow(0).GetCell(8).StringCellValue);
                    Assert.AreEqual(295.0, sheet.GetRow(2).GetCell(8).NumericCellValue);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
