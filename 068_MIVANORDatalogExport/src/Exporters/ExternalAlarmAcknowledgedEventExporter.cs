using ELRONEX.Datalog;
namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats an external-alarm-acknowledged event as a timestamped line with its alarm type.
    /// EventDetail1 returns that alarm type alone as a separate field.
    /// </summary>
    public class ExternalAlarmAcknowledgedEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "EXTERNAL ALARM ACKNOWLEDGED, " +
                string.Format("ALARM TYPE {0}", datalogEvent.alarmType)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.alarmType);
        }
    }
}
