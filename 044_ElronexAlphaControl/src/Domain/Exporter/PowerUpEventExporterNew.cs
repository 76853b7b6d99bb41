/*
 * Formats power-up datalog events for export as a full text line, plus two detail fields that hold
 * the battery type and the battery voltage separately.
 */
using ELRONEX.Datalog;
using MIVANOR.Datalog.Export.Exporters;

namespace Elronex.AlphaControl.Domain.Exporter
{
    public class PowerUpEventExporterNew : ExportBase, IEventExporter
    {
        /// <summary>
        /// For batteryType 2 and value 3.7, this gives TimeString(utcTime) followed by " DEVICE
        /// TURNED ON, BATTERY TYPE 2, BATTERY VOLTAGE 3.7".
        /// </summary>
        public string EventString(DatalogEvent datalogEvent, DatalogConfig config) => this.TimeString(datalogEvent.utcTime) + " DEVICE TURNED ON, " + string.Format("BATTERY TYPE {0}, ", datalogEvent.batteryType) + string.Format("BATTERY VOLTAGE {0}", datalogEvent.value);

        public string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config) => string.Format("{0}", datalogEvent.batteryType);

        public string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config) => string.Format("Battery Voltage {0}", datalogEvent.value);
    }
}
