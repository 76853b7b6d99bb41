/*
 * Supplies shared helpers and fallback answers for datalog event exporters. Subclasses hide the
 * methods they need with new and build their text from TimeString and SensorName. Anything they
 * leave alone falls back to a NONE line, the event purpose as the type, and empty detail columns.
 */
#region Using

using System;
using System.Linq;
using ELRONEX;
using ELRONEX.Datalog;

#endregion

namespace MIVANOR.Datalog.Export.Exporters
{
    public class ExportBase : IEventExporter
    {
        /// <summary>
        /// Shared by TimeString and TimeStamp, so the text and DateTime forms of an event's time
        /// agree.
        /// </summary>
        protected readonly UnixTimeConverter Converter = new UnixTimeConverter();

        protected string TimeString(UtcTimeUnix timeStamp)
        {
            // Pads to at least 25 characters so the text after it lines up; a longer string stays
            // whole.
            return Converter.ToDateTime(timeStamp).ToString(System.Globalization.CultureInfo.CurrentCulture).PadRight(25);
        }

        protected string SensorName(DatalogEvent datalogEvent, DatalogConfig config)
        {
            try
            {
                // The serial is used as a position in sensorInfo, so serial 2 picks the third
                // entry. Any failure, such as a serial past the end, returns LOOKUPERROR. A null
                // name returns an empty string.
                return config.sensorInfo.ElementAt((int)datalogEvent.sensorSerial).name ?? "";
            }
            catch
            {
                return "LOOKUPERROR";
            }
        }

        public string EventString(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return TimeString(datalogEvent.utcTime) + " " + "NONE";
        }

        public DateTime TimeStamp(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return Converter.ToDateTime(datalogEvent.utcTime);
        }

        public string EventType(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return datalogEvent.purpose.ToString();
        }

        public string EventDetail1(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Empty;
        }

        public string EventDetail2(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Empty;
        }

        public string EventDetail3(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Empty;
        }

        public string EventDetail4(DatalogEvent datalogEvent, DatalogConfig config)
        {
            return string.Empty;
        }

    }
}
