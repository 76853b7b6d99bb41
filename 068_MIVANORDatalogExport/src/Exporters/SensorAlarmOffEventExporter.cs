/*
 * Formats alarm-off events. The text line carries the threshold, the sensor as name-serial, and
 * the alarm type. The four detail columns add the alarm priority, which the text line leaves out.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class SensorAlarmOffEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " +
                "SENSOR ALARM OFF, " +
                string.Format("THRESHOLD {0}, ", datalogEvent.value) +
                string.Format("SENSOR {0}-{1}, ", SensorName(datalogEvent, config), datalogEvent.sensorSerial) +
                string.Format("ALARM TYPE {0}, ", datalogEvent.alarmType);
        }

        /// <summary>
        /// Column order here is sensor, alarm type, priority, threshold, unlike the text line,
        /// which starts with the threshold.
        /// </summary>
        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}-{1}", SensorName(datalogEvent, config), datalogEvent.sensorSerial);
        }

        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.alarmType);
        }

        public new string EventDetail3(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // Priority appears only in this column.
            return string.Format("{0}", datalogEvent.alarmPriority);
        }

        public new string EventDetail4(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // The event value is read as the alarm threshold.
            return string.Format("Threshold {0}", datalogEvent.value);
        }
    }
}
