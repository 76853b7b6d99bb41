using System.IO;
using System.Linq;
using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export
{
    /// <summary>
    /// Writes totals across the database: the number of sessions, the periodic and event records
    /// summed over all sessions, and the number of NFPA-defined events. In that last filter
    /// &amp;&amp; binds tighter than ||, so power-up, power-down, alarm-reset and battery-low
    /// events count regardless of alarm type. Alarm-on events count only when they are manual
    /// activations from any sensor or deficiency alarms from sensor 1.
    /// </summary>
    public class SummaryExporter
    {
        private readonly RecordDatabase<IG1DatalogSession> _database;

        public SummaryExporter(RecordDatabase<IG1DatalogSession> database)
        {
            _database = database;
        }

        public void ExportTo(TextWriter writer)
        {
            // Each line calls Sessions() again and walks the sessions afresh rather than reusing
            // an earlier result.
            writer.WriteLine("Number of sessions: {0}", _database.Sessions().Count());
            writer.WriteLine("Number of periodic records: {0}", _database.Sessions().Sum(t => t.AllPeriodics.Count()));
            writer.WriteLine("Number of event records: {0}", _database.Sessions().Sum(t => t.AllEvents.Count()));
            // The NFPA events as SummaryExporter2 counts them.
            writer.WriteLine("Number of NFPA defined event records: {0}", _database.Sessions().Sum(t => t.AllEvents.Count(e =>
                e.purpose == DatalogEvent.Purpose.PURPOSE_POWER_UP || e.purpose == DatalogEvent.Purpose.PURPOSE_POWER_DOWN ||
                e.purpose == DatalogEvent.Purpose.PURPOSE_ALARM_RESET || e.purpose == DatalogEvent.Purpose.PURPOSE_BATTERY_LOW ||
                e.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON && (e.alarmType == DatalogEvent.AlarmType.ALARMTYPE_MANUAL_ACTIVATION ||
                    e.sensorSerial == 1 && e.alarmType == DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY))));
        }

    }
}
