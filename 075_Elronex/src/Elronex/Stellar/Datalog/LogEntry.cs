/*
 * Pairs a timestamp with a GasRecord2 to form one IRecordable log entry. The timestamp can be
 * reassigned after construction, while the gas record is set only by the constructor and is not
 * checked for null.
 */
using System;
using Elronex.Stellar.Data;

namespace Elronex.Stellar.Datalog
{
    public class LogEntry : IRecordable
    {
        #region Properties

        #region Time Stamp

        private DateTime m_TimeStamp;

        public DateTime TimeStamp
        {
            get { return m_TimeStamp; }
            set { m_TimeStamp = value; }
        }

        #endregion

        #region Gas Record

        private GasRecord2 m_GasRecord;

        public GasRecord2 GasRecord
        {
            get { return m_GasRecord; }
            private set { m_GasRecord = value; }
        }

        #endregion

        #endregion

        #region Constructor

        public LogEntry(DateTime timeStamp, GasRecord2 gasRecord)
        {
            TimeStamp = timeStamp;
            GasRecord = gasRecord;
        }
        #endregion
    }
}
