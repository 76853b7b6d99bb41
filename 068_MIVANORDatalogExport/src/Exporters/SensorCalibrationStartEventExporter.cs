/*
 * Formats calibration-start events with the sensor as name-serial and the calibration type, placed
 * in the text line and in details 1 and 2.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class SensorCalibrationStartEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " +
                "CALIBRATION START, " +
                string.Format("SENSOR {0}-{1}, ", SensorName(datalogEvent, config), datalogEvent.sensorSerial) +
                string.Format("CALIBRATION TYPE {0}", datalogEvent.calibrationType);
        }

        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}-{1}", SensorName(datalogEvent, config), datalogEvent.sensorSerial);
        }

        /// <summary>
        /// Details 3 and 4 are left to ExportBase; the delta and result columns appear only for
        /// calibration-end events.
        /// </summary>
        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.calibrationType);
        }
    }
}
