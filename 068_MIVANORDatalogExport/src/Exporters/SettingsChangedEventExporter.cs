/*
 * Writes a settings-change event as its padded time followed by SETTINGS CHANGED; the type and the
 * empty detail columns come from ExportBase.
 */
#region Using

using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class SettingsChangedEventExporter : ExportBase, IEventExporter
    {
        public new string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " + "SETTINGS CHANGED";
        }
    }
}
