using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats a connection-lost event as a timestamped line that names the communication media
    /// type. EventDetail1 returns that media type alone; the timestamp text comes from TimeString
    /// in ExportBase.
    /// </summary>
    public class ConnectionLostEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "CONNECION LOST, " +
                string.Format("MEDIA TYPE {0}", datalogEvent.communicationType)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.communicationType);
        }
    }
}
