using System;
using System.IO;
using System.Linq;
using MIVANOR.Datalog.Export.Exporters;

namespace MIVANOR.Datalog.Export
{
    /// <summary>
    /// Writes every session in the database as a plain-text listing, one block per session in the
    /// order the database returns them.
    /// </summary>
    public class FlatFileExporter
    {
        private readonly RecordDatabase<IG1DatalogSession> _database;

        public FlatFileExporter(RecordDatabase<IG1DatalogSession> database)
        {
            _database = database;
        }

        /// <summary>
        /// Sessions are written one after another to the same writer; the writer is not flushed or
        /// closed here, so that stays with the caller.
        /// </summary>
        public void Export(TextWriter outputFile)
        {
            foreach (var session in _database.Sessions())
            {
                PrintSession(session, outputFile);
            }
        }

        /// <summary>
        /// Order within a session is fixed: separator, summary, sensor configuration, then all
        /// periodic records, then all event records. Periodics and events are not interleaved by
        /// time.
        /// </summary>
        public static void PrintSession(IG1DatalogSession session, TextWriter outputFile)
        {
            // Create a horizontal "line" as an output separator
            PrintSeparator(outputFile);

            // Print the session summary at the top of the output
            PrintSessionSummary(session, outputFile);

            PrintConfiguration(session.Config, outputFile);

            // Each periodic row is laid out in the same sensor order as the configuration block
            // printed just above it.
            // A periodic without a time has no place on the time axis and is left out.
            foreach (var record in session.AllPeriodics.Where(item => item.utcTime != null))
            {
                PrintPeriodic(record, session.Config, outputFile);
            }
            foreach (var record in session.AllEvents)
            {
                PrintEvent(record, session.Config, outputFile);
            }
        }

        private static void PrintConfiguration(ELRONEX.Datalog.DatalogConfig configuration, TextWriter outputFile)
        {
            // The count is printed before the per-sensor blocks, and each block is preceded by a
            // dashed line, with one more closing the list.
            outputFile.WriteLine("Sensors Total:{0}", configuration.sensorInfo.Count());
            foreach (var sensor in configuration.sensorInfo)
            {
                PrintSensorSeparator(outputFile);
                PrintSensor(sensor, outputFile);
            }
            PrintSensorSeparator(outputFile);
        }

        private static void PrintSensorSeparator(TextWriter outputFile)
        {
            outputFile.WriteLine("'--------------------------'");
        }

        private static void PrintSensor(ELRONEX.Sensor.SensorInfo sensor, TextWriter outputFile)
        {
            outputFile.WriteLine("Sensor Type:{0}", sensor.sensor);
            outputFile.WriteLine("Sensor Name:{0}", sensor.name);
            // decimalPoint is printed as an exponent only; the scaling itself is applied per
            // reading in ReadingToString.
            outputFile.WriteLine("Reading Multiplier = 10^{0}", sensor.decimalPoint);
            outputFile.WriteLine("Unit Type:{0}", sensor.units);
        }

        private static void PrintSessionSummary(IG1DatalogSession session, TextWriter outputFile)
        {
            outputFile.WriteLine("Summary");
            outputFile.WriteLine("Session Id:{0}", session.SessionId);
            outputFile.WriteLine("Number of Periodic Records:{0}", session.AllPeriodics.Count());
            outputFile.WriteLine("Number of Event Records:{0}", session.AllEvents.Count());
        }

        public static void PrintSeparator(TextWriter outputFile)
        {
            outputFile.WriteLine("########################################################");
        }

        /// <summary>
        /// One line per periodic record: a timestamp padded to 25 characters, then each sensor
        /// value padded to 8 characters.
        /// </summary>
        public static void PrintPeriodic(ELRONEX.Datalog.DatalogPeriodic record, ELRONEX.Datalog.DatalogConfig config, TextWriter outputFile)
        {
            var converter = new UnixTimeConverter();
            // First column in record, is the timestamp
            outputFile.Write("{0}", converter.ToDateTime(record.utcTime).ToString(System.Globalization.CultureInfo.CurrentCulture).PadRight(25));

            // Next come the individual sensor values
            // We pair each sensor reading with its sensor configuration
            var sensors = config.sensorInfo.ToArray();
            var sensorValues = record.sensorValues.ToArray();
            // The loop runs over the readings, not the sensors, so a record with more readings
            // than configured sensors throws IndexOutOfRangeException on sensors[iSensor].
            for (var iSensor = 0; iSensor < sensorValues.Length; iSensor++)
            {
                var sensorDataSet = Tuple.Create(sensors[iSensor], sensorValues[iSensor]);
                // Get decimal place information from sensor configuration
                var datum = sensorDataSet.Item1;
                // Apply formatting/precision rules for reading
                var reading = sensorDataSet.Item2;
                // PadRight only pads and never truncates, so a value longer than 8 characters
                // pushes later columns out of line.
                outputFile.Write("{0}", ReadingToString(reading, datum.decimalPoint).PadRight(8));
            }
            outputFile.WriteLine();
        }

        /// <summary>
        /// This method uses the metadata describing each sensor
        /// to determine what precision should be used in displaying the
        /// value for the sensor.
        /// </summary>
        /// <param name="reading">the raw sensor reading.</param>
        /// <param name="decimalPlaces">the number of digits to the right of decimal point.</param>
        public static string ReadingToString(int reading, uint decimalPlaces)
        {
            // Divides the raw integer by 10 to the power of decimalPlaces, then formats with that
            // many fixed decimals. For example, reading 1234 with 2 places gives 12.34, and -5
            // with 1 place gives -0.5. Output uses the current culture's decimal separator.
            var mantissa = reading/Math.Pow(10, decimalPlaces);
            var format = string.Format("F{0}", decimalPlaces);

            return mantissa.ToString(format);
        }

        /// <summary>
        /// Picks the formatter by event purpose from the shared cache; a purpose with no registered
        /// formatter throws KeyNotFoundException and ends the export.
        /// </summary>
        public static void PrintEvent(ELRONEX.Datalog.DatalogEvent record, ELRONEX.Datalog.DatalogConfig config, TextWriter outputFile)
        {
            var strategy = cache.GetExporter(record.purpose);
            var modelString = strategy.EventString(record, config);
            outputFile.WriteLine(modelString);
        }

        /// <summary>
        /// This is a single static instance shared by all callers, built once when the class is
        /// first used.
        /// </summary>
        public static ExportConverterCache cache = new ExportConverterCache();
    }
}
