/*
 * Builds a binary G1 datalog in memory from records framed by G1Record.Frame, parses it with
 * G1RecordProcessor.ParseLog and checks the sessions, events, scaled periodic values and start and
 * end times. Further tests cover untimed periodics, sync markers that follow stray or partial
 * marker bytes, and writing a session back with ToBlock. MakeLog is also the shared input of
 * ExportTests and G1ApiTests.
 */
using System;
using System.IO;
using System.Linq;
using ELRONEX;
using ELRONEX.Datalog;
using ELRONEX.Sensor;
using MIVANOR.Datalog.Export;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using static MIVANOR.Datalog.Tests.G1Record;

namespace MIVANOR.Datalog.Tests
{
    /// <summary>
    /// A G1 log made from the record layouts: sync blocks (FC CF FC CF) of framed records
    /// (A5, length, CRC, 5A, type id, protobuf payload), parsed by G1RecordProcessor.
    /// </summary>
    [TestClass]
    public class G1LogTests
    {
        /// <summary>
        /// Every record time is an offset from this Unix-seconds base.
        /// </summary>
        internal const uint T0 = 1600000000;
        /// <summary>
        /// Each block of records starts with this four-byte marker.
        /// </summary>
        private static readonly byte[] Sync = { 0xFC, 0xCF, 0xFC, 0xCF };

        private static DatalogPeriodic Periodic(uint session, uint time, params int[] values)
        {
            var periodic = new DatalogPeriodic { sessionID = session, utcTime = new UtcTimeUnix { time = time } };
            // Values are raw integers, which the parser scales by the sensor's decimalPoint. For
            // example, 3000 with one decimal becomes 300.0.
            foreach (var value in values) periodic.AddSensorValuesItem(value);
            return periodic;
        }

        private static DatalogEvent Event(uint session, uint time, DatalogEvent.Purpose purpose,
            DatalogEvent.AlarmType alarmType = DatalogEvent.AlarmType.ALARMTYPE_NONE, uint? sensor = null)
        {
            var e = new DatalogEvent { sessionID = session, utcTime = new UtcTimeUnix { time = time }, purpose = purpose, alarmType = alarmType };
            // Events without a sensor leave sensorSerial unset.
            if (sensor.HasValue) e.sensorSerial = sensor.Value;
            return e;
        }

        /// <summary>
        /// Session 5 has a config (pressure sensor 0, motion sensor 1), two periodics and four events; session 7, in a
        /// second block, has no config of its own, one event, then a record with a bad CRC that ends that block.
        /// </summary>
        public static byte[] MakeLog()
        {
            // serialNumber 4711 is what the ToBlock round trip checks afterwards.
            var config = new DatalogConfig { sessionID = 5, serialNumber = 4711 };
            config.AddSensorInfoItem(new SensorInfo { sensor = SensorInfo.SensorType.SENSOR_PRESSURE, name = "Cylinder", units = SensorInfo.Unit.UNIT_BAR, decimalPoint = 1, serialNumber = 0 });
            config.AddSensorInfoItem(new SensorInfo { sensor = SensorInfo.SensorType.SENSOR_MOTION, name = "Motion", decimalPoint = 0, serialNumber = 1 });

            var log = new MemoryStream();
            // Type id 86 frames the config, 221 a periodic and 222 an event. The stray 0xFF bytes
            // around the first marker and the zeros before the second must be passed over, because
            // every record is still found. After the bad-CRC record, the valid POWER_DOWN that
            // follows is also absent from session 7.
            foreach (var part in new[]
                     {
                         new byte[] { 0xFF, 0xFF }, Sync, new byte[] { 0xFF },
                         Frame(86, config),
                         Frame(221, Periodic(5, T0, 3000, 0)),
                         Frame(222, Event(5, T0 + 10, DatalogEvent.Purpose.PURPOSE_POWER_UP)),
                         Frame(222, Event(5, T0 + 20, DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON, DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY, 0)),
                         Frame(222, Event(5, T0 + 30, DatalogEvent.Purpose.PURPOSE_BATTERY_LOW)),
                         Frame(222, Event(5, T0 + 40, DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_ON, DatalogEvent.AlarmType.ALARMTYPE_EVACUATION)),
                         Frame(221, Periodic(5, T0 + 60, 2950, 1)),
                         new byte[] { 0, 0, 0 }, Sync,
                         Frame(222, Event(7, T0 + 100, DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON, DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY, 1)),
                         Frame(222, Event(7, T0 + 110, DatalogEvent.Purpose.PURPOSE_POWER_DOWN), badCrc: true),
                         Frame(222, Event(7, T0 + 120, DatalogEvent.Purpose.PURPOSE_POWER_DOWN)),
                         new byte[16]
                     })
                log.Write(part, 0, part.Length);
            return log.ToArray();
        }

        private static DateTime Local(uint time)
        {
            // Times are compared the way the parser reports them: Unix seconds converted to local
            // time.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(time).ToLocalTime();
        }

        [TestMethod]
        public void ParseLogSplitsSessionsEventsAndPeriodics()
        {
            var database = G1RecordProcessor.ParseLog(MakeLog());

            CollectionAssert.AreEqual(new uint[] { 5, 7 }, database.Sessions().Select(s => s.SessionId).ToArray());
            var session = database.GetSession(5);
            // Pressure has decimalPoint 1, so 3000 and 2950 become 300.0 and 295.0. Motion has
            // decimalPoint 0, so 0 and 1 stay as they are.
            CollectionAssert.AreEqual(new[] { 300.0, 295.0 }, session.PressurePeriodics.PlotPoints().Select(p => p.Value).ToArray());
            CollectionAssert.AreEqual(new[] { 0.0, 1.0 }, session.MotionPeriodics.PlotPoints().Select(p => p.Value).ToArray());
            Assert.AreEqual(4, session.AllEvents.Count());
            // The only deficiency alarm on sensor 0, the pressure sensor, is the one at T0 + 20.
            Assert.AreEqual(Local(T0 + 20), session.PressureDeficiencyEvents.Events.Single().TimeStamp);
            Assert.AreEqual(1, session.BatteryEvents.Events.Count());
            Assert.AreEqual(1, session.EvacuationEvents.Events.Count());
            // The start and end match the first and last periodic, T0 and T0 + 60. The power-up at
            // T0 + 10 does not move the start.
            Assert.AreEqual(Local(T0), session.StartTime);
            Assert.AreEqual(Local(T0 + 60), session.EndTime);

            // Session 7 takes the nearest earlier config; the bad record ends its block.
            var later = database.GetSession(7);
            // Session 7 has no config of its own and reports session 5's config.
            Assert.AreEqual(5u, later.Config.sessionID);
            // Its deficiency alarm on sensor 1 counts as a motion alarm, because sensor 1 is the
            // motion sensor in the borrowed config.
            Assert.AreEqual(1, later.MotionAlarmEvents.Events.Count());
            Assert.AreEqual(1, later.AllEvents.Count());
        }

        private static byte[] Log(params byte[][] parts)
        {
            return parts.SelectMany(part => part).ToArray();
        }

        private static DatalogConfig PressureConfig(uint session)
        {
            var config = new DatalogConfig { sessionID = session };
            config.AddSensorInfoItem(new SensorInfo { sensor = SensorInfo.SensorType.SENSOR_PRESSURE, name = "Cylinder", decimalPoint = 1, serialNumber = 0 });
            return config;
        }

        [TestMethod]
        public void SessionWithUntimedPeriodicsFirstAndLast_TakesItsTimesFromTheTimedOnes()
        {
            // With no utcTime set, this periodic has no time.
            var untimed = new DatalogPeriodic { sessionID = 9 };
            untimed.AddSensorValuesItem(3000);
            // The same untimed record is framed both first and last, around two timed ones.
            var log = Log(Sync, Frame(86, PressureConfig(9)), Frame(221, untimed), Frame(221, Periodic(9, T0 + 5, 2990)),
                Frame(221, Periodic(9, T0 + 65, 2980)), Frame(221, untimed), new byte[16]);

            var database = G1RecordProcessor.ParseLog(log);
            var session = database.GetSession(9);

            Assert.AreEqual(Local(T0 + 5), session.StartTime);
            Assert.AreEqual(Local(T0 + 65), session.EndTime);
            // Only the timed values, 2990 and 2980, are plotted as 299 and 298; the untimed 3000
            // is left out.
            CollectionAssert.AreEqual(new[] { 299.0, 298.0 }, session.PressurePeriodics.PlotPoints().Select(p => p.Value).ToArray());
            // The CSV export leaves the untimed periodics out as well: the header and two rows.
            Assert.AreEqual(3, new CsvExporter(database, ";").ExportPeriodic().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [TestMethod]
        public void SyncMarkerRightAfterAnFCByteOrAPartialMarker_StartsABlock()
        {
            // A lone 0xFC right before the marker, and a partial FC CF FC, must not stop the full
            // marker that follows from being recognised.
            var log = Log(new byte[] { 0xFF, 0xFC }, Sync, Frame(86, PressureConfig(11)), Frame(221, Periodic(11, T0, 3000)),
                new byte[] { 0xFC, 0xCF, 0xFC }, Sync, Frame(221, Periodic(12, T0 + 100, 2900)), new byte[16]);

            var database = G1RecordProcessor.ParseLog(log);

            CollectionAssert.AreEqual(new uint[] { 11, 12 }, database.Sessions().Select(s => s.SessionId).ToArray());
            // Session 12 has no config, yet 2900 scales to 290.0, so it uses session 11's
            // decimalPoint.
            CollectionAssert.AreEqual(new[] { 290.0 }, database.GetSession(12).PressurePeriodics.PlotPoints().Select(p => p.Value).ToArray());
        }

        [TestMethod]
        public void ToBlockWritesASessionTheParserReadsBack()
        {
            var session = G1RecordProcessor.ParseLog(MakeLog()).GetSession(5);

            // ToBlock output is a complete log on its own: parsing it yields exactly one session.
            var again = G1RecordProcessor.ParseLog(session.ToBlock().ToArray()).Sessions().Single();

            Assert.AreEqual(5u, again.SessionId);
            Assert.AreEqual(4711u, again.Config.serialNumber);
            CollectionAssert.AreEqual(new[] { 300.0, 295.0 }, again.PressurePeriodics.PlotPoints().Select(p => p.Value).ToArray());
            // Event purposes come back in the same order.
            CollectionAssert.AreEqual(session.AllEvents.Select(e => e.purpose).ToArray(), again.AllEvents.Select(e => e.purpose).ToArray());
        }
    }
}
