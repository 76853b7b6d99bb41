using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Link.Elronex.Link.Storage;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Elronex.Stellar.Primitives;
using MELVATIA.StellarSeries;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.Link.Tests
{
    /// <summary>
    /// Log records of each model family, as frames the instrument sends (header byte, length, 0,
    /// 0x40, 0x15 periodic / 0x16 session, record type and data, status, checksum).
    /// </summary>
    [TestClass]
    public class LogParsingTests
    {
        private static byte[] Frame(byte header, byte log, params byte[] record)
        {
            var frame = new List<byte> { header, (byte)(record.Length + 7), 0x00, 0x40, log };
            frame.AddRange(record);
            frame.Add(0x06);
            frame.Add((byte)frame.Aggregate(0, (x, b) => x ^ b));
            return frame.ToArray();
        }

        private static LogFromTheWire Wire(IEnumerable<byte[]> frames)
        {
            var wire = new LogFromTheWire();
            foreach (var frame in frames) wire.Store(frame);
            return wire;
        }

        private static SensorCollection Sensors(int count)
        {
            var sensors = new SensorCollection();
            var alarms = new byte[] { 0, 0, 0, 0, 0, 0x01, 0x40, 0x23, 0x02, 0xC0, 0x64, 0, 0, 0, 0, 0, 0, 0, 0x06, 0 };
            for (var site = 1; site <= count; site++)
            {
                alarms[5] = (byte)site;
                sensors.AddSensor(new SensorInfo(SensorType.Toxic, "CO" + site, "PPM", 500, 0.5f, site),
                    AlarmData.Deserialize(alarms, 5),
                    CalibrationInfo.New(new CalibrationTime(new DateTime(2026, 11, 20), true), new CalibrationTime(new DateTime(2026, 12, 1), true)));
            }
            return sensors;
        }

        [TestMethod]
        public void SessionLogOfTheMultiGasFamily()
        {
            const byte header = 0x40; // ALTAIR 4
            var log = new SessionLog(Wire(new[]
            {
                Frame(header, 0x16, 0x01, 0x56, 0x1F, 0x07, 0x80, 0x00),   // event time 2026-12-10 08:00
                Frame(header, 0x16, 0x02, 0x00, 0x03, 0x29, 0x50, 0x03),   // on: lithium, 4.1 V, 8.0 h, integral pump
                Frame(header, 0x16, 0x08, 0x02, 0x02, 0x00, 0x78),         // alarm on site 2: 120 counts
                Frame(header, 0x16, 0x04, 0x00, 0x03, 0x26, 0x00, 0x02),   // off: 3.8 V, battery shutdown
            }), Sensors(2));

            log.Parse();

            var time = (EventTimeRecord)log.ParsedLog[0];
            Assert.AreEqual(new DateTime(2026, 12, 10, 8, 0, 0), time.TimeStamp);
            var on = (OnRecord)log.ParsedLog[1];
            Assert.AreEqual(3, on.BatteryType);
            Assert.AreEqual(4.1f, on.BatteryVolts, 0.001f);
            Assert.AreEqual(3, on.PumpStatus);
            var alarm = (AlarmRecord)log.ParsedLog[2];
            Assert.AreEqual(2, alarm.Site);
            Assert.AreEqual(60.0, alarm.AlarmValue, 0.001);   // 120 counts x 0.5
            var off = (OffRecordMeasureModeA)log.ParsedLog[3];
            Assert.AreEqual(2, off.ErrorCode);
        }

        [TestMethod]
        public void SessionLogOfTheAltairCountsMinutesBack()
        {
            const byte header = 0x33; // ALTAIR (single gas): event times are minutes before now
            var log = new SessionLog(Wire(new[]
            {
                Frame(header, 0x16, 0x01, 0x00, 0x00, 0x05, 0xA0, 0x00),   // 1440 minutes ago
                Frame(header, 0x16, 0x02, 0x00, 0x03, 0x29, 0x50, 0x00),
            }), Sensors(1));

            log.Parse();

            var time = (EventTimeRecord)log.ParsedLog[0];
            Assert.AreEqual(DateTime.Now.AddDays(-1).ToString("yyyyMMddHH"), time.TimeStamp.ToString("yyyyMMddHH"));
            Assert.IsInstanceOfType(log.ParsedLog[1], typeof(OnRecord));
        }

        [TestMethod]
        public void PeriodicLogOfTheAltairFiveFamilyKeepsSixSites()
        {
            const byte header = 0x46; // ALTAIR 5: six sites, 23-byte gas record frames
            var readings = new byte[] { 0, 2, 0, 4, 0, 6, 0, 8, 0, 10, 0, 12 };
            Func<byte, byte[]> gas = type => new byte[] { type, 0x3F }.Concat(readings).Concat(new byte[2]).ToArray();
            var instrument = new Instrument
            {
                Info = new InstrumentInfo("FIVE-01 ", new SiteMap(0x3F), 77),
                Model = new Model("ALT5  ", (byte)1, (byte)20),
                Sensors = Sensors(6),
                PeriodicLog = new PeriodicLog(Wire(new[]
                {
                    Frame(header, 0x15, 0x01, 0x56, 0x1F, 0x07, 0x80, 0x04),   // 2026-12-10 08:00, 60 s
                    Frame(header, 0x15, gas(0x05)),                            // peak
                    Frame(header, 0x15, gas(0x07)),                            // average
                })),
            };
            instrument.Sites = instrument.Info.Sites;

            var data = new InstrumentDataSet();
            data.AddInstrumentData(instrument);
            var table = data.GetPeriodicRecordTable();

            var sixth = table.GetColumn(6).Single();
            Assert.AreEqual(6.0, sixth.PeakRecord, 0.001);       // 12 counts x 0.5
            Assert.AreEqual(6.0, sixth.AverageRecord, 0.001);
            Assert.AreEqual(new DateTime(2026, 12, 10), sixth.XCoord.Date);
        }
    }
}
