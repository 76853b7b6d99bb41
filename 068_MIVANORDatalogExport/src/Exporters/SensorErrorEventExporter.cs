/*
 * Formats sensor-error events with the error type and the sensor as name-serial.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class SensorErrorEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // The error type comes before the sensor in the text line as well.
            return TimeString(datalogEvent.utcTime) + " " +
                "SENSOR ERROR, " +
                string.Format("ERROR TYPE {0}, ", datalogEvent.sensorError) +
                string.Format("SENSOR {0}-{1}", SensorName(datalogEvent, config), datalogEvent.sensorSerial);
        }

        /// <summary>
        /// Here detail 1 holds the error and detail 2 the sensor, the reverse of the alarm and
        /// calibration exporters, which put the sensor first.
        /// </summary>
        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.sensorError);
        }

        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}-{1}", SensorName(datalogEvent, config), datalogEvent.sensorSerial);
        }
    }
}
