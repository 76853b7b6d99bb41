using ELRONEX.Datalog;
namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats an alarm-reset datalog event as text. EventString builds the timestamped line from
    /// the sensor serial and alarm type. The three EventDetail methods return the sensor label, the
    /// alarm type and the alarm priority as separate fields.
    /// </summary>
    public class AlarmResetEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "ALARM RESET, " +
                string.Format("SENSOR {0}, ", datalogEvent.sensorSerial) +
                string.Format("ALARM TYPE {0}", datalogEvent.alarmType)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            // Joins the SensorName result to the serial with a hyphen; for example, a name of "O2"
            // and serial 3 give "O2-3".
            return string.Format("{0}-{1}", SensorName(datalogEvent, config), datalogEvent.sensorSerial);
        }

        public string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.alarmType);
        }

        public string EventDetail3(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.alarmPriority);
        }
    }
}
