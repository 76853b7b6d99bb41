using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats an equipment-change event as a timestamped line that names the new equipment.
    /// EventDetail1 returns the equipment value by itself for a separate column.
    /// </summary>
    public class EquipmentChangeEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "EQUIPMENT CHANGE, " +
                string.Format("NEW EQUIPMENT {0}", datalogEvent.equipment)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipment);
        }
    }
}
