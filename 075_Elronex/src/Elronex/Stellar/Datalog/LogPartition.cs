/*
 * Holds one run of log records that starts at a timestamp record. The first record's bytes from
 * index 6 onward carry the timestamp block, which DatalogTimestampConverter decodes. CanBeParsed
 * combines the cached stamp check with a trial decode. The section list is filled only in the
 * constructor and never changed afterwards, which lets IsValidlyStamped cache its answer.
 */
using System;
using System.Collections.Generic;
using Elronex.Link.Elronex.Stellar.Data;
using Elronex.Stellar.Datalog.Converters;

namespace Elronex.Stellar.Datalog
{
    public class LogPartition
    {
        #region Fields

        const int FencepostLocation = 4;
        const byte FencepostRecord = 17;

        /// <summary>
        /// This is where the timestamp record starts in the array.
        /// </summary>
        const int TimestampStartingIndex = 6;
        /// <summary>
        /// Where the record_id is in the byte[].
        /// </summary>
        const int RecordTypeIndex = 5;

        readonly List<LogRecord> section;

        bool stampValidationPerformed;
        bool isValidlyStamped;
        #endregion

        #region Properties

        #region Response Factor Record

        private ResponseFactorRecord m_RfRecord;
        public ResponseFactorRecord RfRecord
        {
            get { return m_RfRecord; }
            private set { m_RfRecord = value; }
        }

        #endregion

        public int CountAll
        {
            get
            {
                return section.Count;
            }
        }
        /// <summary>
        /// The number of records in the partition that are not Fencepost Log Records.
        /// </summary>
        public int CountGasRecords
        {
            get
            {
                var count = 0;
                foreach (var item in section)
                {
                    // Records whose byte 4 is 17 are subtracted from the total. Partitions built
                    // by LogFromTheWire keep only 21 and 22 in that byte, so for them this equals
                    // CountAll.
                    if (item.Bytes[FencepostLocation] == FencepostRecord)
                        count++;
                }

                return CountAll - count;
            }
        }
        #endregion

        #region Constructor

        public LogPartition( IEnumerable<LogRecord> inflatableSection)
        {
            section = new List<LogRecord>();

            // Copies the incoming records, so the caller may reuse or clear its list afterwards.
            section.AddRange(inflatableSection);
        }
        #endregion

        #region

        public TimestampRecord GetTimeStamp()
        {
            // Throws DataFormatException if the first record cannot be decoded. An empty partition
            // throws ArgumentOutOfRangeException from section[0] instead.
            return DatalogTimestampConverter.Convert(section[0].Bytes, TimestampStartingIndex, TimeSpan.FromSeconds(15));
        }

        public bool ContainsFencepostRecords()
        {
            foreach (var item in section)
            {
                if (item.Bytes[FencepostLocation] == FencepostRecord) return true;
            }

            return false;
        }

        public bool ContainsResponseFactorRecord()
        {
            foreach (var item in section)
            {
                // Checks only byte 5 for type 10 and stores the first match in RfRecord as a side
                // effect, which GetResponseFactorRecord depends on.
                if (item.Bytes[RecordTypeIndex] == 10)
                {
                    RfRecord = new ResponseFactorRecord(item.Bytes);
                    return true;
                }
            }

            return false;
        }

        public byte[] TimeStampRecord
        {
            get
            {
                return section[0].Bytes;
            }
        }

        public bool CanBeParsed
        {
            get
            {
                var result = true;
                try
                {
                    if (IsValidlyStamped)
                    {
                        // The decoded value is discarded, because this call only tests that
                        // decoding succeeds. Convert rewraps every decoding exception as
                        // DataFormatException, so any failure ends in false.
                        DatalogTimestampConverter.Convert(section[0].Bytes, TimestampStartingIndex, TimeSpan.FromSeconds(15));
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch (DataFormatException ex)
                {
                    Elronex.Trace.Logger.WriteLine(ex.Message);
                    result = false;
                }

                return result;
            }
        }

        public ResponseFactorRecord GetResponseFactorRecord()
        {
            // Rescans the records and builds a new ResponseFactorRecord on every call. With no
            // type-10 record it returns default(ResponseFactorRecord).
            return ContainsResponseFactorRecord() ? RfRecord : default(ResponseFactorRecord);
        }

        public bool IsValidlyStamped
        {
            get
            {
                if (!stampValidationPerformed)
                {
                    // Computed on first access and then reused, since section never changes.
                    isValidlyStamped = ValidateProperTimeStamp();
                    stampValidationPerformed = true;
                }
                return isValidlyStamped;
            }
        }

        bool ValidateProperTimeStamp()
        {
            // A valid partition has a timestamp record first and no other timestamp record after
            // it. For example, [timestamp, gas, gas] passes and [gas, timestamp] fails.
            var firstIsTimeStamp = section[0].IsTimeStamp;

            var onlyOneTimeStampInRecord = true;
            
            for (var index = 1; index < section.Count; index++)
            {
                if (section[index].IsTimeStamp)
                {
                    onlyOneTimeStampInRecord = false;
                    break;
                }
            }

            return firstIsTimeStamp && onlyOneTimeStampInRecord;
        }
        #endregion

        public IEnumerable<GasRecord2> GetRecords()
        {
            foreach (var item in section)
            {
                yield return new GasRecord2(item);
            }
        }
    }
}
