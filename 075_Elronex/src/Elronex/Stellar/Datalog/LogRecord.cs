/*
 * Wraps one raw record with a caller-supplied number and classifies it from two bytes: byte 4 is
 * the log type (21 periodic, 22 session) and byte 5 the record type. The wrapped array is the
 * caller's, not a copy. Every classifier reads byte 5, so a record needs at least 6 bytes.
 */
namespace Elronex.Stellar.Datalog
{
    public class LogRecord
    {
        #region Fields
        const int LogTypeIndex = 4;
        const byte PeriodicLogRecord = 21;
        const byte SessionLogRecord = 22;

        const int RecordTypeIndex = 5;
        const byte TimestampRecord = 1;
        const byte AtmosphericRecord = 9;
        const byte ResponseFactorRecord = 10;

        const byte ATypeReadingNoInterval = 4;
        const byte ATypeReading = 5;
        const byte BTypeReadingNoInterval = 6;
        const byte BTypeReading = 7;
        #endregion

        #region Properties

        #region Line

        private int m_Line;

        public int Line
        {
            get { return m_Line; }
            private set { m_Line = value; }
        }

        #endregion
        #region Bytes

        private byte[] m_Bytes;

        public byte[] Bytes
        {
            get { return m_Bytes; }
            private set { m_Bytes = value; }
        }

        #endregion

        public int Length
        {
            get
            {
                return Bytes.Length;
            }
        }

        public bool IsTimeStamp
        {
            get
            {
                // A timestamp counts under either log type, while the other classifiers accept
                // only periodic records.
                return Bytes[RecordTypeIndex] == TimestampRecord &&
                       (Bytes[LogTypeIndex] == PeriodicLogRecord || Bytes[LogTypeIndex] == SessionLogRecord);
            }
        }

        public bool IsAtmospheric
        {
            get
            {
                return (Bytes[RecordTypeIndex] == AtmosphericRecord) &&
                       (Bytes[LogTypeIndex] == PeriodicLogRecord);
            }
        }

        public bool IsResponseFactor
        {
            get
            {
                return Bytes[RecordTypeIndex] == ResponseFactorRecord &&
                       Bytes[LogTypeIndex] == PeriodicLogRecord;
            }
        }

        public bool IsGasRecord
        {
            get
            {
                // Gas readings are record types 4 to 7, with or without an interval, in a periodic
                // log. For example, type 5 in a session log is not a gas record.
                return (Bytes[RecordTypeIndex] == ATypeReadingNoInterval ||
                        Bytes[RecordTypeIndex] == ATypeReading ||
                        Bytes[RecordTypeIndex] == BTypeReadingNoInterval ||
                        Bytes[RecordTypeIndex] == BTypeReading) &&
                       (Bytes[LogTypeIndex] == PeriodicLogRecord);
            }
        }

        #endregion

        #region Constructor

        public LogRecord(byte[] data, int recordNumber)
        {
            Bytes = data;
            // Line is whatever number the caller passes. LogFromTheWire.GetAllLogPartitions
            // numbers only the records it keeps, while GetAllLogRecords numbers every raw record.
            Line = recordNumber;
        }
        #endregion
    }
}
