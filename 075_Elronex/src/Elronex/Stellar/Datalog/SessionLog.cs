/*
 * Parses a downloaded binary log into typed records. Validate splits the log into valid
 * partitions, and TimestampProcess pairs each gas record in them with a time. Each record is then
 * classified by its byte 5 and added to ParsedLog, usually as the bytes after the six-byte frame
 * prefix. GetRecords yields the same timestamped stream lazily without classifying it. Validate
 * returns null, so the results are read from ParsedLog, TotalRecords and TotalPartitions after
 * Parse or Validate has run.
 */
namespace Elronex.Stellar.Datalog
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System;
    using Extensions;
    using Elronex.Stellar.Data;
    using Elronex.Stellar;
    using Elronex.Utilities;
    using Elronex.Stellar.Converters;
    public class SessionLog
    {
        /// <summary>
        /// Passed to AlarmRecord.New when alarm records are built.
        /// </summary>
        private readonly SensorCollection sensors;

        public LogFromTheWire BinaryLog { get; private set; }
        public List<IRecordable> ParsedLog { get; private set; }
        public int TotalRecords { get; private set; }
        public int TotalPartitions { get; private set; }
        /// <summary>
        /// While left at default(DateTime), event time records are built without an activation
        /// date.
        /// </summary>
        public DateTime AltairActivationDate { get; set; }

        private readonly PartitionProcess partitioner = new PartitionProcess();
        private readonly TimestampProcess timeProcessor = new TimestampProcess();

        public SessionLog(LogFromTheWire logFromTheWire, SensorCollection sensorCollection)
        {
            BinaryLog = logFromTheWire;
            sensors = sensorCollection;
        }

        /// <summary>
        /// Each enumeration partitions BinaryLog again. Nothing is stored, and ParsedLog is not
        /// touched.
        /// </summary>
        public IEnumerable<LogEntry> GetRecords()
        {
            var partitions = partitioner.GetValidPartitions(BinaryLog);
            foreach (LogPartition partition in partitions)
            {                                
                var intervals = timeProcessor.InflateTimestampsFromPartition(partition);
                foreach (LogEntry timeStampedRecord in intervals)
                {                    
                    yield return timeStampedRecord;                    
                }                
            }
        }

        public LogParsingOutput Parse()
        {
            return Validate(BinaryLog);
        }

        /// <summary>
        /// A null log leaves every property unchanged. The return value is null in every case.
        /// </summary>
        public LogParsingOutput Validate(LogFromTheWire logFromTheWire)
        {
            if (logFromTheWire != null)
            {
                TotalRecords = logFromTheWire.CountOnlyGasOrEventRecords;

                // process the data stream by collecting all data in to partitions
                TotalPartitions = partitioner.GetTotalPartitions(logFromTheWire);

                // A new list is made on each call, so parsing twice does not duplicate records.
                ParsedLog = new List<IRecordable>();

                // valid partitions should have valid timestamps.
                var partitions = partitioner.GetValidPartitions(logFromTheWire);

                foreach (LogPartition partition in partitions)
                {
                    // get timestamps that match against the valid log values
                    var intervals = timeProcessor.InflateTimestampsFromPartition(partition);

                    // apply the interval to time values
                    foreach (LogEntry timeStampedRecord in intervals)
                    {
                        byte[] rawRecord = timeStampedRecord.GasRecord.BaseRecord.Bytes;

                        // This runs before any header test. A record whose bytes are zero from
                        // index 5 up to the last two is therefore skipped, whatever its byte 5
                        // would otherwise match.
                        if (IsBlankRecord(rawRecord))
                        {
                            // do nothing. This is normal, a blank is simply ignored...
                        }
                        else if (IsTimeRecord(rawRecord))
                        {
                            AddEventTimeRecord(rawRecord);
                        }
                        else if (IsOffRecordNonMeasuredMode(rawRecord))
                        {
                            AddOffRecordNonMeasureMode(rawRecord);
                        }
                        else if (IsOnRecord(rawRecord))
                        {
                            AddOnRecord(rawRecord);
                        }
                        else if (IsOffRecordMeasuredModeA(rawRecord))
                        {
                            AddOffRecordMeasureModeA(rawRecord);
                        }
                        else if (IsOffRecordMeasuredModeB(rawRecord))
                        {
                            AddOffRecordMeasureModeB(rawRecord);
                        }
                        else if (IsOffRecordMeasuredModeC(rawRecord))
                        {
                            AddOffRecordMeasureModeC(rawRecord);
                        }
                        else if (IsGenericEventRecord(rawRecord))
                        {
                            AddGenericEventRecord(rawRecord);
                        }
                        else if (IsAlarmRecord(rawRecord))
                        {
                            AddAlarmRecord(rawRecord);
                        }
                        else if (IsTagRecord(rawRecord))
                        {
                            AddTagRecord(rawRecord);
                        }
                        else
                        {
                            // A record with an unmatched byte 5 is only logged, not added.
                            Elronex.Trace.Logger.WriteLine($"ERR: Unknown Log Type: {rawRecord.ToHex()}");
                        }
                    }
                }

                Elronex.Trace.Logger.WriteLine("INFO: Finished Parsing.");
            }

            return null;
        }

        private void AddEventTimeRecord(byte[] eventRecord)
        {
            EventTimeRecord record;
            // default(DateTime) means no activation date was set, so the single-argument factory
            // is used.
            if (AltairActivationDate != default(DateTime))
            {
                record = EventTimeRecord.New(eventRecord, AltairActivationDate);
            }
            else
            {
                record = EventTimeRecord.New(eventRecord);
            }

            ParsedLog.Add(record);
        }

        private void AddOnRecord(byte[] onRecord)
        {            
            ParsedLog.Add(new OnRecord(onRecord));
        }

        private void AddOffRecordNonMeasureMode(byte[] offRecord)
        {
            //The first 6 bytes are not significant
            byte[] offBytes = new byte[6];
            // Copies bytes 6–11. A record shorter than 12 bytes throws here and stops the whole
            // parse.
            Array.ConstrainedCopy(offRecord, 6, offBytes, 0, 6);
            ParsedLog.Add(new OffRecordNonMeasureMode(offBytes));
        }

        private void AddOffRecordMeasureModeA(byte[] record)
        {
            ParsedLog.Add(new OffRecordMeasureModeA(record));
        }

        private void AddOffRecordMeasureModeB(byte[] record)
        {
            // remove the first 6 bytes which contains: beginning frame, Encoding Revision Number, Time Count, Unit Type, Product Type
            // Index: 0    = Begining frame: should always be 7E
            // Index: 1    = Encoding Revision Number: Track log version of the product. Useful for backward compatibility. Not implemented yet...
            // Index: 2 & 3= Time count: 0 - This is a special field. The time stamp of that record is when it was downloaded.
            // Index: 4    = Unit Type  : 0 - Unknown. Set to 0 by default. Reserved for future use.
            // Index: 5    = Product Type : 2 - Detector 5: This keeps track who generated the log record.
            // Index: 6-25/26 = Actual records...

            if (record.Length == 25)
            {
                // A 25-byte record gives bytes 6–20, and any other length gives bytes 6–18.
                var offBytes = new byte[15];                
                Array.ConstrainedCopy(record, 6, offBytes, 0, 15);
                ParsedLog.Add(new OffRecordMeasureModeB(offBytes));
            }
            else
            {
                var offBytes = new byte[13];                
                Array.ConstrainedCopy(record, 6, offBytes, 0, 13);
                ParsedLog.Add(new OffRecordMeasureModeB(offBytes));
            }
        }

        private void AddOffRecordMeasureModeC(byte[] record)
        {
            var lastRecord = new byte[7];
            // Copies bytes 6–12, the seven bytes after the frame prefix.
            Array.ConstrainedCopy(record, 6, lastRecord, 0, 7);
            ParsedLog.Add(new OffRecordMeasureModeC(lastRecord));
        }

        private void AddGenericEventRecord(byte[] record)
        {
            var eventRecord = new byte[3];
            Array.ConstrainedCopy(record, 6, eventRecord, 0, 3);
            ParsedLog.Add(new GenericEventRecord(eventRecord));
        }

        private void AddAlarmRecord(byte[] record)
        {
            var alarmRecord = new byte[4];
            Array.ConstrainedCopy(record, 6, alarmRecord, 0, 4);
            // A null result from the factory is dropped, so the alarm is not added.
            AlarmRecord alarm = AlarmRecord.New(alarmRecord, sensors);
            if (alarm != null)
                ParsedLog.Add(alarm);
        }

        private void AddTagRecord(byte[] record)
        {
            var tagRecord = new byte[3];
            // Only bytes 6–8 are kept.
            Array.ConstrainedCopy(record, 6, tagRecord, 0, 3);
            ParsedLog.Add(new TagRecord(tagRecord));
        }

        public bool IsBlankRecord(byte[] record)
        {
            // Checks from byte 5, the type byte, up to the third-to-last byte; the final two bytes
            // are ignored. For a 20-byte record that is indices 5–17. Records of 7 bytes or fewer
            // count as blank.
            for (int i = 5; i < record.Length - 2; i++)
            {
                if (record[i] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each classifier compares byte 5 with one TagLogBinaryHeader value.
        /// </summary>
        static bool IsTimeRecord(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.EventTime;
        }

        static bool IsOnRecord(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.GasOn;
        }

        static bool IsOffRecordNonMeasuredMode(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.GasOffNonMeasureMode;
        }

        static bool IsOffRecordMeasuredModeA(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.GasOffMeasureModeA;
        }

        static bool IsOffRecordMeasuredModeB(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.GasOffMeasureModeB;
        }

        static bool IsOffRecordMeasuredModeC(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.GasOffMeasureModeC;
        }

        static bool IsGenericEventRecord(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.GenericEvent;
        }

        static bool IsAlarmRecord(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.AlarmEvent;
        }

        static bool IsTagRecord(byte[] record)
        {
            return record[5] == (int)TagLogBinaryHeader.Tag;
        }
    }
}
