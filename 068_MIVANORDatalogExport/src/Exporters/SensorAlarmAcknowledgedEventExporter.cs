/*
 * Formats alarm-acknowledged events, naming the sensor as name-serial through SensorName and
 * adding the alarm type.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class SensorAlarmAcknowledgedEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " +
                "SENSOR ALARM ACKNOWLEDGED, " +
                string.Format("SENSOR {0}-{1}, ", SensorName(datalogEvent, config), datalogEvent.sensorSerial) +
                string.Format("ALARM TYPE {0}", datalogEvent.alarmType);
        }

        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}-{1}", SensorName(datalogEvent, config), datalogEvent.sensorSerial);
        }

        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.alarmType);
        }
    }
}
