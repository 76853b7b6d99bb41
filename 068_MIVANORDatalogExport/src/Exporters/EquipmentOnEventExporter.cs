using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats an equipment-on event as a timestamped line naming the equipment. EventDetail1
    /// returns that equipment value alone as a separate field.
    /// </summary>
    public class EquipmentOnEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "EQUIPMENT ON, " +
                string.Format("EQUIPMENT {0}", datalogEvent.equipment)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipment);
        }
    }
}
