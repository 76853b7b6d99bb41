/*
 * Formats power-down events with the battery type and the event value as the battery voltage. Both
 * appear in the text line and in details 1 and 2, while details 3 and 4 stay empty from
 * ExportBase.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class PowerDownEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " +
                "DEVICE TURNED OFF, " +
                string.Format("BATTERY TYPE {0}, ", datalogEvent.batteryType) +
                string.Format("BATTERY VOLTAGE {0}", datalogEvent.value);
        }

        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.batteryType);
        }

        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // Unlike detail 1, this column carries its label inside the value.
            return string.Format("Battery Voltage {0}", datalogEvent.value);
        }
    }
}
