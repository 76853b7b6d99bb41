/*
 * Wraps one LogRecord as a gas record and answers questions from fixed byte positions: byte 5 is
 * the record type and byte 6 the site usage. GetBytes hands back the record's own array, not a
 * copy, so changes through it affect the wrapped record.
 */
using Elronex.Stellar.Data;

namespace Elronex.Stellar.Datalog
{
    public class GasRecord2
    {
        #region Fields

        const int RecordTypeIndex = 5;
        const int SiteUsageIndex = 6;
        const byte ATypeIncrement = 4;
        const byte BTypeIncrement = 6;
        const int RecordStart = 5;
        const byte Zero = 0;
        const int CountBetweenRecordAndEnd = 2;

        private LogRecord m_BaseRecord;
        private byte m_IncrementType;
        #endregion

        #region Properties

        public LogRecord BaseRecord
        {
            get { return m_BaseRecord; }
            private set { m_BaseRecord = value; }
        }

        public byte IncrementType
        {
            get { return m_IncrementType; }
            private set { m_IncrementType = value; }
        }
        #endregion

        #region Constructor

        public GasRecord2(LogRecord baseRecord)
        {
            BaseRecord = baseRecord;
            // Captured once, so later changes to the shared byte array do not reach IncrementType,
            // although RequiresIncrement rereads byte 5 on every call.
            IncrementType = BaseRecord.Bytes[RecordTypeIndex];
        }
        #endregion

        #region Methods

        public bool RequiresIncrement()
        {
            return (BaseRecord.Bytes[RecordTypeIndex] == ATypeIncrement) || (BaseRecord.Bytes[RecordTypeIndex] == BTypeIncrement);
        }

        public byte[] GetBytes()
        {
            return BaseRecord.Bytes;
        }

        public bool HasValidSiteUsage(SiteMap fullMap)
        {
            // Passes the raw site-usage byte to SiteMap.Validate; a null fullMap throws
            // NullReferenceException.
            return fullMap.Validate(BaseRecord.Bytes[SiteUsageIndex]);
        }

        public bool IsRecordEmpty()
        {
            // Scans from byte 5 up to but not including the last two bytes, so a 10-byte record
            // checks bytes 5 to 7. A record of 7 bytes or fewer has nothing to scan and counts as
            // empty.
            for(var index = RecordStart; index < BaseRecord.Length - CountBetweenRecordAndEnd; index++)
            {
                if(BaseRecord.Bytes[index] != Zero)
                {
                    return false;
                }
            }
            
            return true;
        }
        #endregion
    }
}
