using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats an equipment software-update event as a timestamped line naming the equipment.
    /// EventDetail1 returns that equipment value alone as its only separate field.
    /// </summary>
    public class EquipmentSoftwareUpdateEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "EQUIPMENT SOFTWARE UPDATE, " +
                string.Format("EQUIPMENT {0}", datalogEvent.equipment)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipment);
        }
    }
}
