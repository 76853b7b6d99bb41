using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MIVANOR.Datalog.Export.Exporters;

namespace MIVANOR.Datalog.Export
{
    /// <summary>
    /// Builds separator-delimited text from one or more datalog record databases, either as an
    /// event listing or as a table of scaled periodic sensor readings.
    /// </summary>
    public class CsvExporter
    {
        /// <summary>
        /// Numbers and timestamps are always formatted with the invariant culture, so only the
        /// separator follows the user's culture.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.InvariantCulture;
        private readonly string _separatorChar;
        private readonly List<RecordDatabase<IG1DatalogSession>> _databases = new List<RecordDatabase<IG1DatalogSession>>();
        private readonly ExportConverterCache _cache = new ExportConverterCache();
        private readonly UnixTimeConverter _converter = new UnixTimeConverter();

        private CsvExporter(string separator)
        {
            _separatorChar = separator;
        }

        /// <summary>
        /// Constructs a csv exporter out of record databases with user supplied list separator
        /// </summary>
        /// <param name="database">datalog record database</param>
        /// <param name="separator">csv list separator</param>
        public CsvExporter(RecordDatabase<IG1DatalogSession> database, string separator) : this(separator)
        {
            _databases.Add(database);
        }

        /// <summary>
        /// Constructs a csv exporter out of record databases with the default list separator for the current culture.
        /// </summary>
        /// <param name="database">datalog record database</param>
        public CsvExporter(RecordDatabase<IG1DatalogSession> database) : this(database, CultureInfo.CurrentCulture.TextInfo.ListSeparator)
        { }

        /// <summary>
        /// Constructs a csv exporter out of a list of record databases with user supplied list separator
        /// </summary>
        /// <param name="databases">list of datalog record databases</param>
        /// <param name="separator">csv list separator</param>
        public CsvExporter(List<RecordDatabase<IG1DatalogSession>> databases, string separator) : this(separator)
        {
            // The caller's list is kept as is rather than copied, so later changes to that list
            // show up in the next export.
            _databases = databases;
        }

        /// <summary>
        /// Constructs a csv exporter out of a list of record databases
        /// </summary>
        /// <param name="databases">list of datalog record databases</param>
        public CsvExporter(List<RecordDatabase<IG1DatalogSession>> databases) : this(databases, CultureInfo.CurrentCulture.TextInfo.ListSeparator)
        { }

        /// <summary>
        /// Exports the datalog databases events as csv
        /// </summary>
        /// <returns>A string containing comma-separated rows</returns>
        public string ExportSession()
        {
            var stringBuilder = new StringBuilder();
            // The header has seven columns to match the seven fields written per event row below.
            stringBuilder.AppendLine(string.Join(_separatorChar,
                "Session Id", "Timestamp", "Event Type", "Event Detail 1", "Event Detail 2", "Event Detail 3", "Event Detail 4"));
            foreach (var database in _databases)
            {
                foreach (var session in database.Sessions())
                {
                    var sessionId = $"{session.SessionId}";
                    AddEvents(stringBuilder, session, sessionId);
                }
            }

            return stringBuilder.ToString();
        }

        internal void AddEvents(StringBuilder stringBuilder, IG1DatalogSession session, string sessionId)
        {
            var events = session.AllEvents.ToArray();
            var config = session.Config;
            foreach (var theEvent in events)
            {
                // The converter is chosen by the event's purpose, so each event type decides its
                // own timestamp, type text and four detail fields.
                var export = _cache.GetExporter(theEvent.purpose);
                var csv = string.Join(_separatorChar, sessionId,
                    export.TimeStamp(theEvent, config).ToString(_culture),
                    export.EventType(theEvent, config),
                    export.EventDetail1(theEvent, config),
                    export.EventDetail2(theEvent, config),
                    export.EventDetail3(theEvent, config),
                    export.EventDetail4(theEvent, config));
                stringBuilder.AppendLine(csv);
            }
        }

        public string ExportPeriodic()
        {
            var stringBuilder = new StringBuilder();
            // Column layout comes from the first database; a sensor type that appears only in a
            // later database gets a column after them, and an empty list throws here.
            var distinctTypes = DistinctTypes(_databases.First());
            foreach (var database in _databases.Skip(1))
            {
                foreach (var type in DistinctTypes(database).Keys)
                {
                    if (!distinctTypes.ContainsKey(type))
                    {
                        distinctTypes.Add(type, distinctTypes.Count + 1);
                    }
                }
            }
            var header = TypeListToHeader(distinctTypes);
            stringBuilder.AppendLine(header);
            foreach (var database in _databases)
            {
                foreach (var session in database.Sessions())
                {
                    var sensorInfo = session.Config.sensorInfo.ToArray();
                    string[] periodicValues = new string[sensorInfo.Length];
                    // A periodic without a time has no place on the time axis and is left out.
                    foreach (var periodic in session.AllPeriodics.Where(item => item.utcTime != null))
                    {
                        // The buffer is reused for every periodic record of a session, so it is
                        // cleared first to keep values from the previous record out.
                        Array.Clear(periodicValues, 0, periodicValues.Length);
                        var timestamp = _converter.ToDateTime(periodic.utcTime);
                        var i = 0;
                        var j = 0;
                        foreach (var sensorValue in periodic.sensorValues)
                        {
                            // Raw readings are integers scaled by the sensor's decimal point, e.g.
                            // 2345 with decimalPoint 2 gives 23.45. The i-th value is paired with
                            // the i-th sensorInfo entry, so a record with more values than
                            // configured sensors throws.
                            var value = sensorValue * Math.Pow(10, -sensorInfo[i].decimalPoint);
                            periodicValues[j] = value.ToString(_culture);
                            j++;
                            i++;
                        }

                        var record = RecordToCsv(timestamp, session.SessionId, session.Config, periodicValues, distinctTypes);
                        stringBuilder.AppendLine(record);
                    }
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Gives each distinct sensor type a column index starting at 1, in order of first
        /// appearance across all sessions; index 0 is left for the session id and timestamp.
        /// </summary>
        internal Dictionary<ELRONEX.Sensor.SensorInfo.SensorType, int> DistinctTypes(RecordDatabase<IG1DatalogSession> database)
        {
            var dictionary = new Dictionary<ELRONEX.Sensor.SensorInfo.SensorType, int>();
            var i = 1;
            foreach (var session in database.Sessions())
            {
                foreach (var sensorInfo in session.Config.sensorInfo)
                {
                    if (!dictionary.ContainsKey(sensorInfo.sensor))
                    {
                        dictionary.Add(sensorInfo.sensor, i);
                        i++;
                    }
                }
            }
            return dictionary;
        }

        private string TypeListToHeader(Dictionary<ELRONEX.Sensor.SensorInfo.SensorType, int> distinctTypes)
        {
            // Dictionary key order follows insertion order here because entries are only ever
            // added, so header names line up with the indices from DistinctTypes.
            var typesAsCsvList = distinctTypes.Keys.ToArray().Select(k => k.ToString());
            var typeList = string.Join(_separatorChar, typesAsCsvList);
            return string.Join(_separatorChar,
                "SessionId", "Timestamp", typeList);
        }

        internal string RecordToCsv(DateTime timeStamp, uint sessionId, ELRONEX.Datalog.DatalogConfig config, string[] values,
            Dictionary<ELRONEX.Sensor.SensorInfo.SensorType, int> currentValues)
        {

            // Slot 0 holds both session id and timestamp joined by the separator, so the row has
            // one more field than this array has slots.
            var theValues = new string[currentValues.Count + 1];
            for (var i = 0; i < theValues.Length; i++)
            {
                // Sensor types this session does not log stay as a single space, keeping later
                // columns in place.
                theValues[i] = " ";
            }

            var dateString = timeStamp.ToString(_culture);
            theValues[0] = $"{sessionId}{_separatorChar}{dateString}";
            var first = config.sensorInfo.ToArray();
            for (var i = 0; i < values.Count(); i++)
            {
                // Each value goes to the column assigned to its sensor type, so sessions with
                // different sensor orders still line up under the same header.
                var idx = currentValues[first[i].sensor];
                theValues[idx] = values[i];
            }

            return string.Join(_separatorChar, theValues);
        }
    }

}
