using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats a battery-low event. EventString gives a timestamped line with the battery type and
    /// voltage, EventDetail1 returns the battery type alone, and EventDetail2 returns the voltage
    /// with a label.
    /// </summary>
    public class BatteryLowEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "BATTERY LOW, " +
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
