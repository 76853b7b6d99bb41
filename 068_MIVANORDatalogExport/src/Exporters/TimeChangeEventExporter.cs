/*
 * Formats time-change events, reporting the event value as DELTA in the text line and as Delta
 * Time in detail 1; the other details stay empty from ExportBase.
 */
using ELRONEX;
using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    public class TimeChangeEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " + "TIME CHANGE, " +
                string.Format("DELTA {0}", datalogEvent.value);
        }

        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("Delta Time {0}", datalogEvent.value);
        }
    }
}
