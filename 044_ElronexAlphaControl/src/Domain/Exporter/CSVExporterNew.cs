using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

using MIVANOR.Datalog;
using MIVANOR.Datalog.Export.Exporters;

using ELRONEX.Datalog;
using ELRONEX.Sensor;

namespace Elronex.AlphaControl.Domain.Exporter
{
	/// <summary>
	/// Writes datalog sessions as CSV text, either as event lines or as periodic sensor rows.
	/// </summary>
	public class CsvExporterNew
	{
		private readonly string _separatorChar;

		private readonly List<RecordDatabase<IG1DatalogSession>> _databases = new List<RecordDatabase<IG1DatalogSession>>();

		private readonly ExportConverterCacheNew _cache = new ExportConverterCacheNew();

		private readonly UnixTimeConverter _converter = new UnixTimeConverter();

		private CsvExporterNew(string separator)
		{
			_separatorChar = separator;
		}

		public CsvExporterNew(RecordDatabase<IG1DatalogSession> database, string separator) : this(separator)
		{
			_databases.Add(database);
		}

		public CsvExporterNew(List<RecordDatabase<IG1DatalogSession>> databases, string separator) : this(separator)
		{
			// Replaces the initialised list, so the caller's list is used as it is.
			_databases = databases;
		}

		public string ExportSession()
		{
			var eventLog = new StringBuilder();

			// Create Headers
			eventLog.AppendLine(string.Join(_separatorChar, new[]
			{
				"Session Id", "Timestamp", "Event Type", "Event Detail 1", "Event Detail 2", "Event Detail 3",
				"Event Detail 4"
			}));

			// Add sessions for each database
			foreach (var database in _databases)
				{
				ExportSessions(eventLog, database.Sessions());
				}

			return eventLog.ToString();
		}

		// New datalog: internal used for unit testing
		internal void ExportSessions(StringBuilder eventLog, IEnumerable<IG1DatalogSession> sessions)
		{
			foreach (var session in sessions)
				{
				// Format the session id as a decimal number
				var sessionId = string.Format("{0}", session.SessionId);

				// Export the events
				AddEvents(eventLog, session, sessionId);
				}
		}

		// New datalog: internal used for unit testing
		internal void AddEvents(StringBuilder stringBuilder, IG1DatalogSession session, string sessionId)
		{
			// Get the events as an array
			var events = session.AllEvents.ToArray();

			// Get the configuration
			var config = session.Config;

			foreach (var databaseEvent in events)
				{
				// Get the correct exporter
				IEventExporter exporter = _cache.GetExporter(databaseEvent.purpose);

				// Build the complete export line
				var eventString = string.Join(_separatorChar, new[]
				{
					sessionId,
					exporter.TimeStamp(databaseEvent, config)
					        .ToString(CultureInfo.InvariantCulture),
					exporter.EventType(databaseEvent, config),
					exporter.EventDetail1(databaseEvent, config),
					exporter.EventDetail2(databaseEvent, config),
					exporter.EventDetail3(databaseEvent, config),
					exporter.EventDetail4(databaseEvent, config)
				});

				// Append it to the event log
				stringBuilder.AppendLine(eventString);
				}
		}

		// New datalog
		public string ExportPeriodic()
		{
			// Create a string builder
			var result = new StringBuilder();

			// Get the used sensors
			var distinctTypes = DistinctTypes(_databases[0]);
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

			// Add the headers
			var header = TypeListToHeader(distinctTypes);
			result.AppendLine(header);

			foreach (var database in _databases)
				{
				ExportPeriodics(result, database.Sessions(), distinctTypes);
				}

			return result.ToString();
		}

		// New datalog: Internal for unit testing
		internal void ExportPeriodics(StringBuilder result, IEnumerable<IG1DatalogSession> sessions, Dictionary<SensorInfo.SensorType, int> distinctTypes)
		{
			// For each session            
			foreach (var session in sessions)
				{
				// Get all the sensors
				var sensors = session.Config.sensorInfo.ToArray();

				// Create a array with nr of sensors as values
				var values = new string[sensors.Length];

				// Access each recorded event; a periodic without a time has no place on the time
				// axis and is left out.
				foreach (var periodic in session.AllPeriodics.Where(item => item.utcTime != null))
					{
					// Values are reused across periodics, so each row starts cleared.
					Array.Clear(values, 0, values.Length);

					// Convert the time stamp
					var timeStamp = _converter.ToDateTime(periodic.utcTime);

					var current = 0;
					var currentSensorPos = 0;

					// For each sensor value..
					foreach (var sensorValue in periodic.sensorValues)
						{
						// Get the sensor from the config
						var sensor = sensors[current];

						// decimalPoint scales the raw integer, e.g. 1234 with decimalPoint 2 gives
						// 12.34.
						var value = sensorValue * Math.Pow(10, -sensor.decimalPoint);
						values[currentSensorPos] = value.ToString(CultureInfo.InvariantCulture);
						currentSensorPos++;

						current++;
						}

					// Convert to csv string
					var csv = RecordToCsv(timeStamp, session.SessionId, session.Config, values, distinctTypes);

					result.AppendLine(csv);
					}
				}
		}

		// New datalog
		internal static Dictionary<SensorInfo.SensorType, int> DistinctTypes(RecordDatabase<IG1DatalogSession> allSessions)
		{
			// Gives each sensor type a column index starting at 1, in the order first seen. Index
			// 0 is the slot for session id and timestamp.
			var data = new Dictionary<SensorInfo.SensorType, int>();

			var i = 1;
			foreach (var session in allSessions.Sessions())
			{
				foreach (var sensor in session.Config.sensorInfo)
				{
					if (!data.ContainsKey(sensor.sensor))
					{
						data.Add(sensor.sensor, i);
						i++;
					}
				}
			}

			return data;
		}

		// New datalog
		private string TypeListToHeader(Dictionary<SensorInfo.SensorType, int> distinctTypes)
		{
			var columnsStrings = distinctTypes.Keys.Select(k => k.ToString()).ToArray();

			var columns = string.Join(_separatorChar, columnsStrings);

			var result = string.Join(_separatorChar, new[] { "SessionId", "Timestamp", columns }); ;

			return result;
		}

		// New datalog
		internal string RecordToCsv(DateTime timeStamp, uint sessionId, DatalogConfig config, string[] values, Dictionary<SensorInfo.SensorType, int> currentValues)
		{
			// Create an array
			var data = new string[currentValues.Count + 1];

			// Add blanks
			for (var i = 0; i < data.Length; i++)
			{
				// Columns this session has no sensor for stay as a single space, so every row has
				// the same column count as the header.
				data[i] = " ";
			}

			var timeStampString = timeStamp.ToString(CultureInfo.InvariantCulture);

			// Slot 0 holds two fields joined by the separator, which matches the header's
			// SessionId and Timestamp columns.
			data[0] = string.Format("{0}{1}{2}", sessionId, _separatorChar, timeStampString);

			var sensors = config.sensorInfo.ToArray();

			for (var i = 0; i < values.Count(); i++)
				{

				// Get the sensor type
				var sensorType = currentValues[sensors[i].sensor];

				// Remember position
				var pos = sensorType;
				// Two sensors of the same type map to the same column, and the later value
				// overwrites the earlier one.
				data[pos] = values[i];
				}

			return string.Join(_separatorChar, data);
		}
	}
}
