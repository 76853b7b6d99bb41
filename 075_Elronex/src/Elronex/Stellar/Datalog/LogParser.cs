/*
 * Holds parsing results and the helpers that sort a wire log's partitions. PartitionProcess
 * enumerates LogFromTheWire.GetAllLogPartitions afresh on every call, so each call rebuilds the
 * partitions and reruns their CanBeParsed checks. The valid and invalid sets divide the same
 * partitions as long as nothing is stored between calls. LogParsingOutput carries the resulting
 * counts and parsed entries, and PercentageCompleteEventArgs carries a progress value.
 */
using System;
using Elronex.Stellar.Data;
using Elronex.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.Stellar.Datalog
{
    #region ParsingOutput

    public sealed class LogParsingOutput
    {
        #region Properties

        #region TotalPartitions

        private int m_TotalPartitions;

        /// <summary>
        /// How many partitions are there in the full log
        /// </summary>
        public int TotalPartitions
        {
            get { return m_TotalPartitions; }
            private set { m_TotalPartitions = value; }
        }
        #endregion

        #region BadPartitions

        private int m_BadPartitions;

        /// <summary>
        /// The number of partitions that were dropped
        /// </summary>
        public int BadPartitions
        {
            get { return m_BadPartitions; }
            private set { m_BadPartitions = value; }
        }
        #endregion

        #region TotalRecords

        private int m_TotalRecords;

        /// <summary>
        /// The number of gasrecords in a full log
        /// </summary>
        public int TotalRecords
        {
            get { return m_TotalRecords; }
            private set { m_TotalRecords = value; }
        }
        #endregion

        #region BadRecords

        private int m_BadRecords;

        /// <summary>
        /// The number of individual gasrecords that had to be dropped.
        /// </summary>
        public int BadRecords
        {
            get { return m_BadRecords; }
            private set { m_BadRecords = value; }
        }
        #endregion

        #region ParsedLog

        private List<IRecordable> m_ParsedLog;

        /// <summary>
        /// This is the full list of gasrecords that were able to be parsed.
        /// </summary>
        public List<IRecordable> ParsedLog
        {
            get { return m_ParsedLog; }
            private set { m_ParsedLog = value; }
        }
        #endregion

        #endregion
        /// <summary>
        /// Stores the given list reference, not a copy, and the counts are taken as given without
        /// being checked against the list.
        /// </summary>
        public LogParsingOutput(int totalPartitions, int badPartitions, int totalRecords, int badRecords, List<IRecordable> parsedLog)
        {
            TotalPartitions = totalPartitions;
            BadPartitions = badPartitions;
            TotalRecords = totalRecords;
            BadRecords = badRecords;
            ParsedLog = parsedLog;
        }
    }
    #endregion

    #region Event Classes

    public class PercentageCompleteEventArgs : EventArgs
    {
        #region Properties

        #region PercentComplete

        private int m_PercentComplete;

        /// <summary>
        /// This is the current percent complete
        /// </summary>
        public int PercentComplete
        {
            get { return m_PercentComplete; }
            private set { m_PercentComplete = value; }
        }
        #endregion

        #endregion
        public PercentageCompleteEventArgs(int percent)
        {
            // Stored as given, with no check keeping it within 0 to 100.
            PercentComplete = percent;
        }

    }

    #endregion

    #region Classes

    public sealed class PartitionedLog
    {
        #region Fields

        readonly List<LogPartition> logData;
        #endregion

        #region Constructor

        public PartitionedLog(List<LogPartition> partitionedLogData)
        {
            // Keeps the caller's list, so later changes to it show in PartitionCount and
            // GetPartitions.
            logData = partitionedLogData;
        }
        #endregion

        #region Properties

        public int PartitionCount
        {
            get
            {
                return logData.Count;
            }
        }

        public IEnumerable<LogPartition> GetPartitions()
        {
            return logData;
        }
        #endregion
    }

    public sealed class PartitionProcess
    {
        #region Methods

        public int GetTotalPartitions(LogFromTheWire theLogDirectlyFromTheInstrument)
        {
            // Builds every partition just to count them, and nothing is cached between calls.
            return theLogDirectlyFromTheInstrument.GetAllLogPartitions().Count();
        }

        public IEnumerable<LogPartition> GetValidPartitions(LogFromTheWire theLogDirectlyFromTheInstrument)
        {
            foreach (var item in theLogDirectlyFromTheInstrument.GetAllLogPartitions())
            {
                // CanBeParsed decodes the partition's timestamp each time; on a bad stamp it logs
                // and returns false.
                if (item.CanBeParsed)
                    yield return item;
            }
        }

        public IEnumerable<LogPartition> GetInvalidPartitions(LogFromTheWire theLogDirectlyFromTheInstrument)
        {
            foreach (var item in theLogDirectlyFromTheInstrument.GetAllLogPartitions())
            {
                // Yields exactly the partitions that GetValidPartitions skips, for the same stored
                // records.
                if(!item.CanBeParsed)
                    yield return item;
            }
        }
        #endregion
    }
    #endregion
}
