/*
 * Formats power-up events. The text line shows the battery type and voltage, but only the battery
 * type gets its own column.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class PowerUpEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " +
                "DEVICE TURNED ON, " +
                string.Format("BATTERY TYPE {0}, ", datalogEvent.batteryType) +
                string.Format("BATTERY VOLTAGE {0}", datalogEvent.value);
        }

        /// <summary>
        /// Details 2 to 4 are not hidden here, so interface calls get ExportBase's empty strings.
        /// </summary>
        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.batteryType);
        }
    }
}
