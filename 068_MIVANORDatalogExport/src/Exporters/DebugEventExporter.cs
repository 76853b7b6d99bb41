using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats a debug event. EventString puts the event time, the debug text and the numeric code
    /// on one line, and the two detail methods split the message and the code into separate
    /// labelled fields.
    /// </summary>
    public class DebugEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + ", " + "DEBUG MSG " + datalogEvent.debugInfo + ", " +
                string.Format("CODE {0}", datalogEvent.value)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            // Plain string concatenation is used here, so a null debugInfo yields only the label
            // instead of throwing.
            return "Debug Message " + datalogEvent.debugInfo;
        }

        public string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Format("Debug Code {0}", datalogEvent.value);
        }
    }
}
