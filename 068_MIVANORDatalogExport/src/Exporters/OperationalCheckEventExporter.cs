/*
 * Formats operational-check events, putting the equipment and the procedure result in the text
 * line and in details 1 and 2.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Listing IEventExporter again lets interface calls reach these new methods rather than the
    /// ExportBase ones.
    /// </summary>
    public class OperationalCheckEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " +
                "OPERATIONAL CHECK, " +
                string.Format("EQUIPMENT {0}, ", datalogEvent.equipment) +
                string.Format("RESULT {0}", datalogEvent.procedureResult);
        }

        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.equipment);
        }

        public new string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.procedureResult);
        }
    }
}
