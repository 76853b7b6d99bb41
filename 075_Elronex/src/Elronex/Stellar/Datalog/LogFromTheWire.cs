/*
 * Collects raw records from the instrument in arrival order and splits them into LogPartitions.
 * Its iterators are lazy, so each enumeration reflects everything stored so far and builds new
 * LogRecord and LogPartition objects. Records are classified by fixed bytes: bytes 1, 4 and 7 mark
 * an end of log, byte 4 values 21 and 22 mark kept records, and byte 5 value 1 marks a timestamp.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace Elronex.Stellar.Datalog
{
    public sealed class LogFromTheWire
    {
        #region Fields

        readonly List<byte[]> rawRecords;
        #endregion

        #region Properties

        public int CountAll
        {
            get
            {
                return rawRecords.Count;
            }
        }
        #endregion

        #region Constructor

        public LogFromTheWire()
        {
            rawRecords = new List<byte[]>();
        }
        #endregion

        #region Methods

        public IEnumerable<LogRecord> GetAllLogRecords()
        {
            int count = 0;

            // Line numbers come from a local counter captured by the lambda and advanced as each
            // item is enumerated.
            return rawRecords.Select(item => new LogRecord(item, count++));
        }

        public IEnumerable<byte[]> GetAllRawRecords()
        {
            // Returns the live list itself, so records stored later appear in it.
            return rawRecords;
        }

        public int CountOnlyGasOrEventRecords
        {
            get
            {
                return rawRecords.Count(IsNotFencepostRecord);
            }
        }
        /// <summary>
        /// Splits the log at each end-of-log or timestamp record: the records gathered so far
        /// become a partition before the splitting record itself is filtered. Only records with
        /// byte 4 equal to 21 or 22 are kept. End-log records have byte 4 equal to 17 or 18, so
        /// they never enter a partition. A kept timestamp record becomes the first element of the
        /// next partition, which LogPartition's stamp check expects. Every record needs at least 6
        /// bytes.
        /// </summary>
        public IEnumerable<LogPartition> GetAllLogPartitions()
        {
            var record = 0;
            var recordList = new List<LogRecord>();
            foreach (var item in rawRecords)
            {
                if (IsEndLogRecord(item))
                {
                    if (recordList.Count != 0)
                    {
                        yield return new LogPartition(recordList);
                        // Clearing does not touch the partition just yielded, because the
                        // LogPartition constructor copies the list.
                        recordList.Clear();
                    }
                }
                if (IsTimeStampRecord(item))
                {
                    if (recordList.Count != 0)
                    {
                        yield return new LogPartition(recordList);
                        recordList.Clear();
                    }
                }

                if (!IsNotFencepostRecord(item)) continue;

                // This index counts only kept records, so it can be lower than the record's
                // position in the raw list.
                var li = new LogRecord(item, record++);
                recordList.Add(li);
            }

            if (recordList.Count == 0) yield break;

            yield return new LogPartition(recordList);
        }

        public void Store(byte[] rawRecord)
        {
            rawRecords.Add(rawRecord);
        }

        static bool IsEndLogRecord(byte[] record)
        {
            const int logTypeLocation = 1;
            const int endLogLocation = 4;
            const byte endLog = 17;
            const byte sessionRecord = 18;
            const byte incompleteRecord = 19;
            const byte bTypeLog = 23;
            const byte aTypeLog = 25;
            const int finalRecordLocation = 7;
            const byte finalRecord = 2;

            byte typeOfRecord = record[logTypeLocation];
            byte endRecord = record[endLogLocation];

            // An end of log needs one of the pairs (19,17), (23,18), (23,17) or (25,18) for byte 1
            // and byte 4, plus byte 7 equal to 2. Byte 7 is read only when a pair matches.
            if (((typeOfRecord == incompleteRecord &&
                  endRecord == endLog) ||
                 (typeOfRecord == bTypeLog &&
                  endRecord == sessionRecord) ||
                 (typeOfRecord == bTypeLog &&
                  endRecord == endLog) ||
                 (typeOfRecord == aTypeLog &&
                  endRecord == sessionRecord)
                ) &&
                record[finalRecordLocation] == finalRecord)
            {
                return true;
            }

            return false;
        }

        static bool IsNotFencepostRecord(byte[] record)
        {
            const int logType = 4;
            const byte periodicRecord = 21;
            const byte sessionRecord = 22;

            var typeOfRecord = record[logType];
            return typeOfRecord == periodicRecord || typeOfRecord == sessionRecord;
        }

        static bool IsTimeStampRecord(byte[] record)
        {
            const int recordTypeIndex = 5;
            const byte recordType = 1;

            return record[recordTypeIndex] == recordType ||
                    (record[recordTypeIndex] == recordType &&
                    (record[4] == 21 ||
                    record[4] == 22));
        }

        static bool IsRfRecord(byte[] record)
        {
            const int recordTypeIndex = 5;
            const byte rfRecordType = 10;

            return record[recordTypeIndex] == rfRecordType;
        }

        public void PrintToLog(string label)
        {
            try
            {
                string logFile = string.Format("{0}.log", label);

                if (File.Exists(logFile))
                {
                    File.Delete(logFile);
                }

                // Each record becomes one line, written as two uppercase hex digits per byte.
                string logLocation = Application.UserAppDataPath + "\\" + logFile;

                using (StreamWriter lSw = new StreamWriter(logLocation))
                {
                    foreach (byte[] item in rawRecords)
                    {
                        foreach (byte b in item)
                        {
                            lSw.Write(b.ToString("X2")); // hex value
                        }
                        lSw.Write(Environment.NewLine);
                    }
                }
            }
            catch
            {
                // Any failure, whether in deleting or writing, is only traced, so the caller never
                // sees an exception.
                Elronex.Trace.Logger.WriteLine("Could not write to UserAppDataPath");
            }
        }
        #endregion
    }
}
