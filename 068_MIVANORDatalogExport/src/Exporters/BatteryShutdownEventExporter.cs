using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats a battery-shutdown event in the same layout as the battery-low exporter, differing
    /// only in the label. The line carries the battery type and raw voltage, and the two detail
    /// fields split them apart.
    /// </summary>
    public class BatteryShutdownEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "BATTERY SHUTDOWN, " +
                string.Format("BATTERY TYPE {0}, ", datalogEvent.batteryType) +
                string.Format("VOLTAGE {0}", datalogEvent.value)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.batteryType);
        }

        public string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("Battery Voltage {0}", datalogEvent.value);
        }
    }
}
