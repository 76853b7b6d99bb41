/*
 * Formats alarm-on events the same way as alarm-off events, differing only in the SENSOR ALARM ON
 * label. The threshold, sensor and alarm type go in the text line, and the priority is added in
 * the details.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class SensorAlarmOnEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " +
                "SENSOR ALARM ON, " +
                string.Format("THRESHOLD {0}, ", datalogEvent.value) +
                string.Format("SENSOR {0}-{1}, ", SensorName(datalogEvent, config), datalogEvent.sensorSerial) +
                string.Format("ALARM TYPE {0}, ", datalogEvent.alarmType);
        }

        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // Detail 1 is the sensor as name-serial; a failed config lookup shows as LOOKUPERROR
            // followed by the serial.
            return string.Format("{0}-{1}", SensorName(datalogEvent, config), datalogEvent.sensorSerial);
        }

        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.alarmType);
        }

        public new string EventDetail3(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.alarmPriority);
        }

        public new string EventDetail4(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // Labels the event value as a threshold, matching the THRESHOLD field of the text
            // line.
            return string.Format("Threshold {0}", datalogEvent.value);
        }
    }
}
