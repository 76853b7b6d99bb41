/*
 * Declares what an exporter returns for one event and its config: a full text line, the time as a
 * DateTime, a type label, and four detail columns whose meaning each event type sets.
 */
#region Using

using System;
using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public interface IEventExporter
    {
        string EventString(DatalogEvent datalogEvent, DatalogConfig config);

        DateTime TimeStamp(DatalogEvent datalogEvent, DatalogConfig config);

        string EventType(DatalogEvent datalogEvent, DatalogConfig config);
        string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config);
        string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config);
        string EventDetail3(DatalogEvent datalogEvent, DatalogConfig config);
        string EventDetail4(DatalogEvent datalogEvent, DatalogConfig config);
    }
}
