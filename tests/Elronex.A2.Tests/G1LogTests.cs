/*
 * Tests read G1 log bytes built in the test through G1Log and check the per-session series the
 * screen draws, then the CSV that CsvExporterNew writes. Event and Periodic wrap one session-5
 * record each with Frame. PressureLog joins a fixed four-byte prefix, the config record for one
 * pressure sensor with a full scale of 4500, the given records and 16 zero bytes. PsiNfpaSettings
 * answers psi and NFPA through a Moq locator and also installs it process-wide. RestoreLocator
 * puts back the locator captured when the test object was built, so a custom locator does not
 * carry over into later tests.
 */
using System;
using System.IO;
using System.Linq;
using ELRONEX;
using ELRONEX.Datalog;
using ELRONEX.Sensor;
using Elronex.AlphaControl.Business_Infrastructure;
using Elronex.AlphaControl.Domain.Exporter;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Measures;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using static MIVANOR.Datalog.Tests.G1Record;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The G1 log screen's reading and export: a downloaded G1 log (017's record layouts, built as the
    /// MIVANOR.Datalog tests do) read by G1Log into the alarm lines the screen draws, and its events
    /// exported to CSV through 068's event exporters.
    /// </summary>
    [TestClass]
    public class G1LogTests
    {
        /// <summary>
        /// Record times are Unix seconds; events are placed at offsets in seconds from T0.
        /// </summary>
        private const uint T0 = 1600000000;
        /// <summary>
        /// This is captured when the test object is built, before this test can install a custom
        /// locator.
        /// </summary>
        private readonly IServiceLocator _locator = ServiceLocator.Instance;

        [TestCleanup]
        public void RestoreLocator()
        {
            ServiceLocator.SetCustomServiceLocator(_locator);
        }

        private static byte[] Event(uint time, DatalogEvent.Purpose purpose, DatalogEvent.AlarmType alarmType, DatalogEvent.AlarmPriority priority = DatalogEvent.AlarmPriority.ALARM_PRIORITY_NONE)
        {
            // Session 5 and sensor serial 0 match the config PressureLog writes; priority is left
            // as NONE for events that carry none.
            return Frame(222, new DatalogEvent { sessionID = 5, utcTime = new UtcTimeUnix { time = time }, purpose = purpose, alarmType = alarmType, alarmPriority = priority, sensorSerial = 0 });
        }

        private static byte[] Periodic(uint time, int pressure)
        {
            var periodic = new DatalogPeriodic { sessionID = 5, utcTime = new UtcTimeUnix { time = time } };
            // There is one value per periodic record because the config lists one sensor.
            periodic.AddSensorValuesItem(pressure);
            return Frame(221, periodic);
        }

        /// <summary>The screen's global settings (psi, NFPA thresholds), also set as the program's locator.</summary>
        private static IServiceLocator PsiNfpaSettings()
        {
            var settings = new Mock<IGlobalSettingMapper>();
            settings.Setup(s => s.PressureScale).Returns(PressureScale.Psi);
            settings.Setup(s => s.PressureThresholdCompliance).Returns(PressureThresholdCompliance.Nfpa);
            var locator = new Mock<IServiceLocator>();
            locator.Setup(l => l.Resolve<IGlobalSettingMapper>()).Returns(settings.Object);
            // Installed globally as well, so code that resolves through ServiceLocator.Instance
            // rather than the passed locator gets the same settings.
            ServiceLocator.SetCustomServiceLocator(locator.Object);
            return locator.Object;
        }

        private static DateTime Local(uint time)
        {
            // Series timestamps are compared in local time, so record times are turned from Unix
            // seconds into local DateTimes.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(time).ToLocalTime();
        }

        /// <summary>A downloaded log of session 5 with one pressure sensor: its records between the header and the end.</summary>
        private static byte[] PressureLog(params byte[][] records)
        {
            var config = new DatalogConfig { sessionID = 5, serialNumber = 4711 };
            // 20 % red of a 4500 full scale gives the 900 alarm threshold asserted in the first
            // test.
            config.AddSensorInfoItem(new SensorInfo { sensor = SensorInfo.SensorType.SENSOR_PRESSURE, fullScale = 4500, redPercent = 20, yellowPercent = 50, serialNumber = 0 });
            var log = new MemoryStream();
            // The parts are written in order: prefix, config, the caller's records, then 16 zero
            // bytes.
            foreach (var part in new[] { new byte[] { 0xFC, 0xCF, 0xFC, 0xCF }, Frame(86, config) }.Concat(records).Concat(new[] { new byte[16] }))
                log.Write(part, 0, part.Length);
            return log.ToArray();
        }

        [TestMethod]
        public void DownloadedLog_GivesTheScreensAlarmLines_AndExportsItsEvents()
        {
            var locator = PsiNfpaSettings();

            var g1Log = new G1Log(locator);
            // The records are in time order: full pressure at T0, events from T0+20 to T0+40, and
            // the last reading of 900 at T0+60.
            Assert.IsTrue(g1Log.ReadLog(PressureLog(
                Periodic(T0, 4500),
                Event(T0 + 20, DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON, DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY, DatalogEvent.AlarmPriority.ALARM_PRIORITY_ALARM),
                Event(T0 + 30, DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_ON, DatalogEvent.AlarmType.ALARMTYPE_EVACUATION),
                Event(T0 + 35, DatalogEvent.Purpose.PURPOSE_BATTERY_LOW, DatalogEvent.AlarmType.ALARMTYPE_NONE),
                Event(T0 + 40, DatalogEvent.Purpose.PURPOSE_ALARM_RESET, DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY, DatalogEvent.AlarmPriority.ALARM_PRIORITY_ALARM),
                Periodic(T0 + 60, 900)), null));

            // All records belong to session 5, so exactly one session is read.
            var session = g1Log.Data.Single();
            Assert.AreEqual("5", session.SessionNumber);
            Assert.AreEqual(900, session.PressureAlarmThreshold);
            // Low-air alarm from its set to its reset; evacuation and low battery stay on to the session end.
            CollectionAssert.AreEqual(new[] { Local(T0 + 20), Local(T0 + 40) }, session.LowAirAlarm.Where(v => v.Value.HasValue).Select(v => v.TimeStamp).ToArray());
            // Nothing resets evacuation or low battery, so their lines run to the last periodic
            // record at T0+60.
            CollectionAssert.AreEqual(new[] { Local(T0 + 30), Local(T0 + 60) }, session.Evacuation.Where(v => v.Value.HasValue).Select(v => v.TimeStamp).ToArray());
            CollectionAssert.AreEqual(new[] { Local(T0 + 35), Local(T0 + 60) }, session.LowBattery.Where(v => v.Value.HasValue).Select(v => v.TimeStamp).ToArray());

            var path = Path.GetTempFileName();
            try
            {
                // The export goes through a file and is read back as lines; ';' is the column
                // separator.
                File.WriteAllText(path, new CsvExporterNew(g1Log.RawRecordDatabase, ";").ExportSession());
                var lines = File.ReadAllLines(path);
                Assert.AreEqual("Session Id;Timestamp;Event Type;Event Detail 1;Event Detail 2;Event Detail 3;Event Detail 4", lines[0]);
                // There is one row per event in log order; the two periodic records give no row
                // here.
                CollectionAssert.AreEqual(new[] { "PURPOSE_SENSOR_ALARM_ON", "PURPOSE_EXTERNAL_ALARM_ON", "PURPOSE_BATTERY_LOW", "PURPOSE_ALARM_RESET" },
                    lines.Skip(1).Select(l => l.Split(';')[2]).ToArray());
                Assert.IsTrue(lines.Skip(1).All(l => l.StartsWith("5;")));
                // lines[2] is the second event, the external alarm; column 3 holds its alarm type.
                Assert.AreEqual("ALARMTYPE_EVACUATION", lines[2].Split(';')[3]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [TestMethod]
        public void RemainingPressureBandInTheLog_UnderNfpa_IsPassedOverAndTheLowAirAlarmDrawn()
        {
            var g1Log = new G1Log(PsiNfpaSettings());
            // A caution-priority deficiency at T0+10 comes before an alarm-priority one at T0+20.
            Assert.IsTrue(g1Log.ReadLog(PressureLog(
                Periodic(T0, 4500),
                Event(T0 + 10, DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON, DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY, DatalogEvent.AlarmPriority.ALARM_PRIORITY_CAUTION),
                Event(T0 + 20, DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON, DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY, DatalogEvent.AlarmPriority.ALARM_PRIORITY_ALARM),
                Periodic(T0 + 60, 900)), null));

            var session = g1Log.Data.Single();
            // The low-air line starts at the alarm-priority event, not the caution one, and runs
            // to T0+60 since nothing resets it.
            CollectionAssert.AreEqual(new[] { Local(T0 + 20), Local(T0 + 60) }, session.LowAirAlarm.Where(v => v.Value.HasValue).Select(v => v.TimeStamp).ToArray());
            // Under NFPA the caution event adds no point to the remaining-pressure series.
            Assert.IsFalse(session.RemainingPressureBelow75Percent.Any());
        }

        [TestMethod]
        public void PressureErrorSampleBetweenReadings_IsPassedOverByTheBreathingRate()
        {
            var g1Log = new G1Log(PsiNfpaSettings());
            // 1800 L on a 4500 psi sensor: 100 psi over the two minutes is 40 L, 20 L/min.
            Assert.IsTrue(g1Log.ReadLog(PressureLog(Periodic(T0, 4500), Periodic(T0 + 60, 9999), Periodic(T0 + 120, 4400)), new BottleSize { VolumeLiter = 1800 }));

            var session = g1Log.Data.Single();
            // The first two points both carry 20 L/min, from 4500 down to 4400 with the 9999
            // sample skipped; the last point has no later reading and stays null.
            CollectionAssert.AreEqual(new int?[] { 20, 20, null }, session.BreathingRate.Select(v => v.Value).ToArray());
            Assert.IsFalse(session.CutOffBreathingRate.Any());
        }

        [TestMethod]
        public void PeriodicExportOfTwoLogs_GivesASensorOnlyTheSecondLogHasItsOwnColumn()
        {
            var locator = PsiNfpaSettings();
            var pressure = new SensorInfo { sensor = SensorInfo.SensorType.SENSOR_PRESSURE, fullScale = 4500, redPercent = 20, yellowPercent = 50, serialNumber = 0 };

            var first = new DatalogConfig { sessionID = 5, serialNumber = 4711 };
            first.AddSensorInfoItem(pressure);
            var second = new DatalogConfig { sessionID = 6, serialNumber = 4712 };
            second.AddSensorInfoItem(pressure);
            // Only the second log has the temperature sensor, with one decimal place.
            second.AddSensorInfoItem(new SensorInfo { sensor = SensorInfo.SensorType.SENSOR_TEMPERATURE, decimalPoint = 1, serialNumber = 0 });
            var periodic = new DatalogPeriodic { sessionID = 6, utcTime = new UtcTimeUnix { time = T0 } };
            periodic.AddSensorValuesItem(3000);
            periodic.AddSensorValuesItem(215);
            // These logs are built by hand because their sessions and sensors differ from
            // PressureLog's; they keep the same prefix and closing zero bytes.
            var logs = new[] { new[] { Frame(86, first), Periodic(T0, 4500) }, new[] { Frame(86, second), Frame(221, periodic) } }.Select(records =>
            {
                var bytes = new MemoryStream();
                foreach (var part in new[] { new byte[] { 0xFC, 0xCF, 0xFC, 0xCF } }.Concat(records).Concat(new[] { new byte[16] }))
                    bytes.Write(part, 0, part.Length);
                var log = new G1Log(locator);
                // Each log is read on its own, and only its record database is passed on to the
                // exporter.
                Assert.IsTrue(log.ReadLog(bytes.ToArray(), null));
                return log.RawRecordDatabase;
            }).ToList();

            // Empty entries are dropped, so a trailing newline gives no blank line.
            var lines = new CsvExporterNew(logs, ";").ExportPeriodic().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // The header is the union of both logs' sensors, so temperature gets a column although
            // the first log lacks it.
            Assert.AreEqual("SessionId;Timestamp;SENSOR_PRESSURE;SENSOR_TEMPERATURE", lines[0]);
            // lines[1] is the first log's row, so lines[2] is the session-6 row.
            Assert.AreEqual("6", lines[2].Split(';')[0]);
            // Pressure is exported as stored, while the temperature's 215 with one decimal place
            // becomes 21.5.
            CollectionAssert.AreEqual(new[] { "3000", "21.5" }, lines[2].Split(';').Skip(2).ToArray());
        }
    }
}
