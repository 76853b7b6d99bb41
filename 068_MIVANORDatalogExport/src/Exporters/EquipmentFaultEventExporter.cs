using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats an equipment-fault event. EventString and EventDetail2 both call DecodeFaultCode, so
    /// the fault code reads identically in the full line and in the detail field.
    /// </summary>
    public class EquipmentFaultEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "EQUIPMENT FAULT, " +
                string.Format("EQUIPMENT {0}, ", datalogEvent.equipment) +
                "FAULT CODE " + DecodeFaultCode(datalogEvent)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipment);
        }

        public string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return "Fault Code " + DecodeFaultCode(datalogEvent);
        }

        /// <summary>
        /// Returns a module tag, a space, and value in uppercase hexadecimal; for example, value
        /// 0x2A05 gives "PM 2A05".
        /// </summary>
        public static string DecodeFaultCode(DatalogEvent datalogEvent)
        {
            return string.Format("{0} {1}", GetModuleIdentifier(datalogEvent), datalogEvent.value.ToString("X"));
        }

        private static string GetModuleIdentifier(DatalogEvent datalogEvent)
        {
            // Any other purpose gets no tag, so the decoded text starts with a bare space before
            // the hex digits.
            if (datalogEvent.purpose != DatalogEvent.Purpose.PURPOSE_EQUIP_FAULT)
            {
                return string.Empty;
            }
            // The bits from bit 12 upward pick the module; shifting 0x2A05 right by 12 leaves 2,
            // which maps to "PM".
            int moduleId = datalogEvent.value >> 12;

            switch (moduleId)
            {
                case 1: return "CM";
                case 2: return "PM";
                case 3: return "RM";
                // Module numbers outside 1 to 3 also give an empty tag.
                default: return string.Empty;
            }
        }
    }
}
