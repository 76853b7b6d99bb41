using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MIVANOR.Datalog.Export
{
    /// <summary>
    /// Writes database totals and then a raw dump of every session. ExportTo first prints record
    /// counts and six NFPA event counts, each found by filtering every session's event records. It
    /// then prints each session's configuration, periodic records and event records, listing their
    /// public properties through reflection in ShowProtobufDetail.
    /// </summary>
    public class SummaryExporter2
    {
        /// <summary>
        /// The non-generic database, whose sessions expose Configuration, PeriodicRecords and
        /// EventRecords.
        /// </summary>
        private readonly RecordDatabase _database;

        public SummaryExporter2(RecordDatabase database)
        {
            _database = database;
        }

        /// <summary>
        /// Output comes in a fixed order: all totals first, then the per-session detail. No total
        /// depends on the detail loop.
        /// </summary>
        public void ExportTo(TextWriter writer)
        {
            writer.WriteLine("Number of sessions: {0}", _database.Sessions().Count());
            writer.WriteLine("Number of periodic records: {0}", _database.Sessions().Sum(t => t.PeriodicRecords.Count()));
            writer.WriteLine("Number of event records: {0}", _database.Sessions().Sum(t => t.EventRecords.Count()));
            // Equals the sum of the two preceding lines, computed again session by session.
            writer.WriteLine("Total Records (periodic + event): {0}", _database.Sessions().Sum(t => t.PeriodicRecords.Count() + t.EventRecords.Count()));

            // Each NFPA count walks every session's event records and counts the records whose
            // purpose matches.
            int passOnCount = _database.Sessions().Sum(t => t.EventRecords.Count(e => e.purpose == ELRONEX.Datalog.DatalogEvent.Purpose.PURPOSE_POWER_UP));
            writer.WriteLine("When Pass is turned on: {0}", passOnCount);

            // This count only includes SENSOR_ALARM_ON events from sensorSerial 1 with alarm type
            // DEFICIENCY (no motion); other alarm-on events are not counted here.
            int passAlarmCount = _database.Sessions().Sum(t => t.EventRecords.Count(e => e.purpose == ELRONEX.Datalog.DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON && e.sensorSerial == 1 && e.alarmType == ELRONEX.Datalog.DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY));
            writer.WriteLine("When Pass activates any alarm or pre-alarm: {0}", passAlarmCount);

            // Counts manual-activation alarm-on events from any sensor. A manual alarm on sensor 1 is
            // never DEFICIENCY, so it cannot also land in the count above.
            int passShortAlarmActiveCount = _database.Sessions().Sum(t => t.EventRecords.Count(e => e.purpose == ELRONEX.Datalog.DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON && e.alarmType == ELRONEX.Datalog.DatalogEvent.AlarmType.ALARMTYPE_MANUAL_ACTIVATION));
            writer.WriteLine("When Pass alarm is activated by the user: {0}", passShortAlarmActiveCount);

            // Counts ALARM_RESET events only; acknowledged and off alarm events are not part of
            // this figure.
            int resetCount = _database.Sessions().Sum(t => t.EventRecords.Count(e => e.purpose == ELRONEX.Datalog.DatalogEvent.Purpose.PURPOSE_ALARM_RESET));
            writer.WriteLine("When Pass was reset: {0}", resetCount);

            int passOffCount = _database.Sessions().Sum(t => t.EventRecords.Count(e => e.purpose == ELRONEX.Datalog.DatalogEvent.Purpose.PURPOSE_POWER_DOWN));
            writer.WriteLine("When Pass is turned off: {0}", passOffCount);

            int lowPowerCount = _database.Sessions().Sum(t => t.EventRecords.Count(e => e.purpose == ELRONEX.Datalog.DatalogEvent.Purpose.PURPOSE_BATTERY_LOW));
            writer.WriteLine("When Pass low power source warning signal activates: {0}", lowPowerCount);

            // Adds the six counts. Each filter picks a distinct purpose or alarm type, so no event
            // is counted twice, and the total matches the NFPA filter applied in SummaryExporter.
            writer.WriteLine("Total Approved NFPA Events: {0}", (passOnCount + passAlarmCount + passShortAlarmActiveCount + resetCount + passOffCount + lowPowerCount));

            // After the totals, each session is written in full: its configuration, then its
            // periodic records, then its event records. Each record sits under its own dashed
            // separator.
            foreach (var session in _database.Sessions())
            {
                writer.WriteLine("---------------------------------------------------------------------");
                writer.WriteLine("---------------------------------------------------------------------");
                writer.WriteLine("---------------------------------------------------------------------");
                writer.WriteLine(string.Format("Session-{0}", session.Configuration.sessionID));
                writer.WriteLine("Datalog Configuration:");
                // T is inferred from the static type of Configuration, and that type decides which
                // properties get listed.
                ShowProtobufDetail(session.Configuration, writer);
                writer.WriteLine("Periodic Records:");
                foreach (var periodic in session.PeriodicRecords)
                {
                    writer.WriteLine("--------------------------------------");
                    ShowProtobufDetail(periodic, writer);
                }

                writer.WriteLine("--------------------------------------");
                writer.WriteLine("--------------------------------------");
                writer.WriteLine("--------------------------------------");

                writer.WriteLine("Event Records:");
                foreach (var eventRecord in session.EventRecords)
                {
                    writer.WriteLine("--------------------------------------");
                    ShowProtobufDetail(eventRecord, writer);
                }
            }
        }

        /// <summary>
        /// Writes one line per public property of T, with the name padded to 35 characters followed
        /// by the value. The properties come from typeof(T), not the value's runtime type, so
        /// properties declared only on a derived type are not shown.
        /// </summary>
        private void ShowProtobufDetail<T>(T value, TextWriter writer)
        {
            var properties = typeof(T).GetProperties();
            foreach (var property in properties)
            {
                // The value is written through the format string, so a null property prints as
                // empty text.
                writer.WriteLine("   {0}       {1}", property.Name.PadRight(35), property.GetValue(value, null));
            }
        }
    }
}
