/*
 * Exposes one datalog record's session id, timestamp, numeric value, debug text and concrete
 * record type.
 */
using System;

namespace MIVANOR.Datalog
{
    public interface IDatalogRecord
    {
        uint SessionId { get; }
        DateTime TimeStamp { get; }
        string DebugString { get; }
        Type RecordType();
        double Value { get; }

    }
}
