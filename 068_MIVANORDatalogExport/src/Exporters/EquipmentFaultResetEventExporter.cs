using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats an equipment-fault-reset event as a timestamped line naming the equipment.
    /// EventDetail1 returns that equipment value alone for a separate field.
    /// </summary>
    public class EquipmentFaultResetEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "EQUIPMENT FAULT RESET, " +
                string.Format("EQUIPMENT {0}", datalogEvent.equipment)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipment);
        }
    }
}
