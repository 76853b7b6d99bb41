#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Trace;

#endregion

namespace Elronex.Stellar.Datalog
{
    /// <summary>
    /// A tough sounding class. It takes a binary log, which has 128-byte records, and creates a parsed log,
    /// which is list of records, which are objects we can work with.
    /// </summary>
    public sealed class PeriodicLog
    {
        #region Public Properties

        /// <summary>
        /// The unparsed binary log object.
        /// </summary>
        public LogFromTheWire BinaryLog { get; private set; }

        /// <summary>
        /// The parsed log, which is a list of IRecordable objects.
        /// </summary>
        public List<IRecordable> ParsedLog { get; private set; }

        /// <summary>
        /// How many records are in this log.
        /// </summary>
        public int TotalRecords { get; private set; }

        /// <summary>
        /// How many partitions are in this log.
        /// </summary>
        public int TotalPartitions { get; private set; }

        #endregion

        private readonly PartitionProcess partitioner = new PartitionProcess();
        private readonly TimestampProcess timeProcessor = new TimestampProcess();

        /// <summary>
        /// Creates a periodic log around a binary log.
        /// </summary>
        /// <param name="logFromTheWire">A binary log object.</param>
        public PeriodicLog(LogFromTheWire logFromTheWire)
        {
            // The log is only stored here. Parsing happens in GetRecords, Parse or Validate.
            this.BinaryLog = logFromTheWire;
        }

        /// <summary>
        /// A method that gives us back a log entry, which is a paired collection of a timestamp and a gas record.
        /// </summary>
        /// <returns>A log entry.</returns>
        public IEnumerable<LogEntry> GetRecords()
        {
            // Iterator: nothing is read until the caller enumerates, and each enumeration walks
            // the binary log again. Unlike Validate, it yields every entry without the
            // empty-record or site-usage checks.
            foreach (LogPartition partition in this.partitioner.GetValidPartitions(BinaryLog))
            {
                foreach (LogEntry entry in this.timeProcessor.InflateTimestampsFromPartition(partition))
                {
                    yield return entry;
                }
            }
        }

        /// <summary>
        /// Another name for the Validate method.
        /// </summary>
        /// <param name="siteMap">The site map information for this log.</param>
        /// <returns>A LogParsingOutput object.</returns>
        public LogParsingOutput Parse(SiteMap siteMap)
        {
            // Always validates the log given to the constructor.
            return Validate(BinaryLog, siteMap);
        }

        /// <summary>
        /// Given a LogFromTheWire binary log object, and a SiteMap, we want to process data into a list
        /// so we can process the data and show it in the UI.
        /// </summary>
        /// <param name="logFromTheWire">A binary log that represents a complete datalog.</param>
        /// <param name="siteMap">The site map information for this file.</param>
        /// <returns>A LogParsingOutput object.</returns>
        public LogParsingOutput Validate(LogFromTheWire logFromTheWire, SiteMap siteMap)
        {
            int totalBadPartitions = 0;
            int totalBadRecords = 0;

            int rfRecordCount = 0;

            Logger.WriteLine("Starting Periodic Log Parsing Method");

            // With a null log, TotalRecords, TotalPartitions and ParsedLog keep whatever values
            // they already had, which are zero and null if nothing was validated before. An output
            // object is still returned.
            if (logFromTheWire != null)
            {
                int totalRecordsInPartition;

                // Counts every gas or event record, including ones rejected later, so this is the
                // total that the bad-record count is measured against.
                TotalRecords = logFromTheWire.CountOnlyGasOrEventRecords; // gets all gas records
                TotalPartitions = this.partitioner.GetTotalPartitions(logFromTheWire); // total possible partitions
                ParsedLog = new List<IRecordable>();

                totalRecordsInPartition = 0;

                foreach (LogPartition partition in this.partitioner.GetValidPartitions(logFromTheWire))
                {
                    // Reset for each partition because the bad-record arithmetic below needs the
                    // position within the current partition.
                    totalRecordsInPartition = 0;

                    bool containsRFRecord = partition.ContainsResponseFactorRecord();

                    foreach (LogEntry entry in this.timeProcessor.InflateTimestampsFromPartition(partition))
                    {
                        totalRecordsInPartition++;

                        // An empty record, or one whose site usage does not match the site map,
                        // ends the partition. Entries already accepted from it are kept.
                        if (!entry.GasRecord.IsRecordEmpty() && entry.GasRecord.HasValidSiteUsage(siteMap))
                        {
                            if (entry.GasRecord.BaseRecord.IsResponseFactor)
                                rfRecordCount++;

                            this.ParsedLog.Add(entry);
                        }
                        else
                        {
                            // The failing entry and every entry after it in the partition count as
                            // bad. For example, with CountGasRecords 10 and a failure at the 4th
                            // entry, 10 - 4 + 1 = 7 bad records, the 4th through the 10th.
                            totalBadRecords += (partition.CountGasRecords - totalRecordsInPartition) + 1;
                            //no more subsequent valid records and we need to skip this Partitions future records
                            break;
                        }
                    }
                }
            }

            Logger.WriteLine("Ending Periodic Log Parsing Method");

            LogParsingOutput output = new LogParsingOutput(TotalPartitions, totalBadPartitions, TotalRecords, totalBadRecords, ParsedLog);
            Logger.WriteLine(String.Format("PERIODIC LOG METRICS: TotalPartitions = {0}, Bad Partitions = {1}, Total Records = {2}, Bad Records = {3}, RF Records = {4}", TotalPartitions, totalBadPartitions, TotalRecords, totalBadRecords, rfRecordCount));
            return output;
        }

        /// <summary>
        /// One line per record, each byte as two uppercase hex digits followed by a space. For
        /// example, byte 10 becomes "0A ".
        /// </summary>
        private string ConvertPartitionToText(LogPartition partition)
        {
            string partitionDump = string.Empty;

            foreach (GasRecord2 rec in partition.GetRecords())
            {
                foreach (byte b in rec.GetBytes())
                {
                    partitionDump += b.ToString("X2") + " ";
                }
                partitionDump += Environment.NewLine;
            }
            return partitionDump;
        }
    }
}
