/*
 * Formats calibration-end events. The sensor, the event value as the delta, the procedure result
 * and the calibration type go into the text line, and the details spread these over all four
 * columns.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class SensorCalibrationEndEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // Example shape: time, CALIBRATION END, SENSOR name-serial, DELTA d, RESULT r,
            // CALIBRATION TYPE t.
            return TimeString(datalogEvent.utcTime) + " " +
                "CALIBRATION END, " +
                string.Format("SENSOR {0}-{1}, ", SensorName(datalogEvent, config), datalogEvent.sensorSerial) +
                string.Format("DELTA {0}, ", datalogEvent.value) +
                string.Format("RESULT {0}, ", datalogEvent.procedureResult) +
                string.Format("CALIBRATION TYPE {0}", datalogEvent.calibrationType);
        }

        /// <summary>
        /// Columns run sensor, calibration type, delta, result, which differs from the text line's
        /// order.
        /// </summary>
        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}-{1}", SensorName(datalogEvent, config), datalogEvent.sensorSerial);
        }

        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.calibrationType);
        }

        public new string EventDetail3(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // Only this column labels its value, as Delta Value.
            return string.Format("Delta Value {0}", datalogEvent.value);
        }

        public new string EventDetail4(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.procedureResult);
        }
    }
}
