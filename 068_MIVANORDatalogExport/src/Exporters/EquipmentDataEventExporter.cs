using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats an equipment-data event. The line lists the equipment, the kind of data and its raw
    /// value, and EventDetail1 to EventDetail3 return those same three items as separate fields.
    /// </summary>
    public class EquipmentDataEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            // The fields appear in the same order the detail methods use: equipment, data type,
            // then value.
            return
                TimeString(datalogEvent.utcTime) + " " + "EQUIPMENT DATA, " +
                string.Format("EQUIPMENT {0}, ", datalogEvent.equipment) +
                string.Format("DATA TYPE {0}, ", datalogEvent.equipmentDataType) +
                string.Format("VALUE {0}", datalogEvent.value)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipment);
        }

        public string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipmentDataType);
        }

        public string EventDetail3(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("Value {0}", datalogEvent.value);
        }
    }
}
