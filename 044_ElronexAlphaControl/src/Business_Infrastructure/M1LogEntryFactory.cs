/*
 * Parses one raw M1 log chunk into a typed log entry. It decodes a header of index, timestamp and
 * type byte, and the type picks which entry class receives the whole chunk.
 */
using System;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    static class M1LogEntryFactory
    {
        public static M1LogEntry GetLogEntry(byte[] chunk)
        {
            // Bytes 0-1 hold the index and bytes 2-5 the seconds since the Unix epoch, both read
            // in machine byte order. The chunk needs at least 7 bytes or these reads throw.
            ushort logIndex = BitConverter.ToUInt16(chunk, 0);
            uint secondsSinceJanuaryOne1970 = BitConverter.ToUInt32(chunk, 2);

            DateTime gmtDate = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc).AddSeconds(secondsSinceJanuaryOne1970);
            DateTime localDate = gmtDate.ToLocalTime();

            // entry type is the 1st byte of data
            M1LogEntry.M1LogEntryType entryType = (M1LogEntry.M1LogEntryType)Convert.ToSByte(chunk[6]);

            // Convert.ToSByte throws OverflowException for type bytes above 127; any in-range
            // value not listed here, defined or not, becomes a state entry.
            switch (entryType)
            {
                case M1LogEntry.M1LogEntryType.InitialEntryOfIncident:
                    return new M1LogSessionStartEntry(chunk, logIndex, localDate, entryType);
                case M1LogEntry.M1LogEntryType.FailureReportedToUser:
                    return new M1LogFailureReportedToUserEntry(chunk, logIndex, localDate, entryType);
                case M1LogEntry.M1LogEntryType.FailureDetected:
                    return new M1LogFailureDetectedEntry(chunk, logIndex, localDate, entryType);
                case M1LogEntry.M1LogEntryType.Version:
                    return new M1LogVersionEntry(chunk, logIndex, localDate, entryType);
                case M1LogEntry.M1LogEntryType.LrrInfo:
                    return new M1LogLrrInfoEntry(chunk, logIndex, localDate, entryType);
                // Both parts of a name map to the same entry class, which also receives the entry
                // type.
                case M1LogEntry.M1LogEntryType.FireFighterNamePart1:
                case M1LogEntry.M1LogEntryType.FireFighterNamePart2:
                    return new M1LogFireFighterNameTagEntry(chunk, logIndex, localDate, entryType);
                case M1LogEntry.M1LogEntryType.TeamNamePart1:
                case M1LogEntry.M1LogEntryType.TeamNamePart2:
                    return new M1LogTeamTagEntry(chunk, logIndex, localDate, entryType);
                default:
                    return new M1LogStateEntry(chunk, logIndex, localDate, entryType);
            }
        }
    }
}
