using ELRONEX.Datalog;

namespace MIVANOR.Datalog.Export.Exporters
{
    /// <summary>
    /// Formats a connection-made event as a timestamped line that names the communication media
    /// type. EventDetail1 returns the media type alone, matching the connection-lost exporter's
    /// fields.
    /// </summary>
    public class ConnectionMadeEventExporter : ExportBase, IEventExporter
    {
        public string EventString(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return
                TimeString(datalogEvent.utcTime) + " " + "CONNECTION MADE, " +
                string.Format("MEDIA TYPE {0}", datalogEvent.communicationType)
                ;
        }

        public string EventDetail1(ELRONEX.Datalog.DatalogEvent datalogEvent, ELRONEX.Datalog.DatalogConfig config)
        {
            return string.Format("{0}", datalogEvent.communicationType);
        }
    }
}
