/*
 * Formats operational-limit events. The equipment and the event value, read as the limit, go into
 * the text line. Details 1 and 2 repeat them, and the second carries an Operational Limit label.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class OperationalLimitEventExporter : ExportBase, IEventExporter
    {
        /// <summary>
        /// Example shape: padded time, then OPERATIONAL LIMIT, EQUIPMENT e, LIMIT v.
        /// </summary>
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " +
                "OPERATIONAL LIMIT, " +
                string.Format("EQUIPMENT {0}, ", datalogEvent.equipment) +
                string.Format("LIMIT {0}", datalogEvent.value);
        }

        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipment);
        }

        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("Operational Limit {0}", datalogEvent.value);
        }
    }
}
