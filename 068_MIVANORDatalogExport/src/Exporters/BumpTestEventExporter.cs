using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats a bump-test event. EventString prefixes the formatted event time to the label and
    /// procedure result, and EventDetail1 returns only the labelled result for use as a separate
    /// field.
    /// </summary>
    public class BumpTestEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "BUMP TEST, " +
                string.Format("RESULT {0}", datalogEvent.procedureResult)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("Result {0}", datalogEvent.procedureResult);
        }
    }
}
