/*
 * Formats tag-read events, using the event's debugInfo as the tag content in the text line and in
 * detail 1.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class TagReadEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            // A null debugInfo concatenates as empty, so the line ends in CONTENT.
            return TimeString(datalogEvent.utcTime) + " " + "TAG READ, " + "CONTENT " + datalogEvent.debugInfo;
        }

        public new string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return "Tag Content " + datalogEvent.debugInfo;
        }
    }
}
