/*
 * Defines plain data structs for parsing a datalog: a record header, a record's start and length,
 * a gas reading, a timestamp cell, and a session/timestamp pair.
 */
using System;
using System.Runtime.InteropServices;

namespace MIVANOR.Datalog
{
    public struct RecordHeader
    {
        public byte Preamble;
        public ushort Length;
        public ushort Crc;
        public byte Postamble;
        public ushort TypeId;
    }

    public struct RecordIndex
    {
        public UInt32 StartIndex;
        public UInt32 Length;
        public RecordHeader Header;
    }

    public struct Record
    {
        public ushort GasReading;
        public bool InAlarm;
    }

    /// <summary>
    /// With Pack=1 the three uints sit back to back in declared order, 12 bytes with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TimeStampCell
    {
        public uint Header;
        public uint SecondTimeStampCopy;
        public uint ThirdTimeStampCopy;
    }


    public struct RecordInfo
    {
        public ushort SessionId;
        public uint TimeStamp;
    }
}
