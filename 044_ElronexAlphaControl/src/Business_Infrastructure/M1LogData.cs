/*
 * Parses fixed-size chunks of an M1 device logbook into typed entries and groups them into
 * sessions. M1LogDataFactory looks at a chunk's first seven bytes: all 0xFF marks an invalid entry
 * or the end of the logbook. Otherwise bytes 0-1 hold a sequence number, bytes 2-5 hold Unix
 * seconds and byte 6 holds an entry type that picks the subclass, which decodes its own fields
 * from byte 7 on. Every entry keeps its raw chunk and takes the last two bytes as the received
 * CRC. M1Session collects one session's management data and entries and rebuilds a headed byte log
 * from their raw chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Database;

#pragma warning disable S1133, S1118, S1451

namespace Elronex.AlphaControl.Business_Infrastructure
{
    /// <summary>
    /// Base of every parsed chunk. Constructing one requires a chunk of at least two bytes, because
    /// the CRC is read at construction.
    /// </summary>
    internal class M1LogData
    {
        /// <summary>
        /// Raw bytes as received, kept so that M1Session can reassemble them unchanged.
        /// </summary>
        private byte[] _chunk;

        // ReSharper disable once UnusedMember.Local
        private M1LogData()
        {
        }

        protected M1LogData(byte[] chunk)
        {
            // Goes through the setter so that ReceivedCrc is filled from the same chunk.
            Chunk = chunk;
        }

        public ushort ReceivedCrc { get; private set; }

        public byte[] Chunk
        {
            get { return _chunk; }
            private set
            {
                _chunk = value;
                // The CRC is the last two bytes of the chunk; a chunk shorter than two bytes
                // throws here.
                ReceivedCrc = BitConverter.ToUInt16(_chunk, _chunk.Length - 2);
                var chunkWithoutCrc = new byte[_chunk.Length - 2];
                Array.Copy(_chunk.ToArray(), chunkWithoutCrc, _chunk.Length - 2);
            }
        }
    }

    internal class M1LogManagementDataEntry : M1LogData
    {
        public M1LogManagementDataEntry(byte[] chunk)
            : base(chunk)
        {
            // Signature at bytes 0-3, version at 4-7, incident ID at 8-11 and logbook slot at
            // 12-13. The serial number follows at bytes 14-29 and ends at the first zero byte.
            Signature = BitConverter.ToUInt32(chunk, 0);
            Version = BitConverter.ToUInt32(chunk, 4);
            IncidentId = BitConverter.ToUInt32(chunk, 8);
            LogBookSlotId = BitConverter.ToUInt16(chunk, 12);
            SerialNumber = DataLogBase.ByteArrayToString(chunk.Skip(14).Take(16).ToArray());
        }

        public uint Signature { get; private set; }
        public uint Version { get; private set; }
        public uint IncidentId { get; private set; }
        public ushort LogBookSlotId { get; private set; }
        public string SerialNumber { get; private set; }
    }

    internal class M1LogInvalidEntry : M1LogData
    {
        public M1LogInvalidEntry(byte[] chunk)
            : base(chunk)
        {
        }

        public static bool IsInvalidEntry(byte[] chunk)
        {
            // True only when every byte is 0xFF, which is stricter than the factory test that
            // checks only the first seven bytes. An empty chunk also counts as invalid.
            return chunk.All(x => x.Equals(0xFF));
        }
    }

    /// <summary>
    /// Holds chunks that failed to decode or carry a type not handled by the factory, while keeping
    /// their raw bytes.
    /// </summary>
    internal class M1LogUnknownEntry : M1LogData
    {
        public M1LogUnknownEntry(byte[] chunk)
            : base(chunk)
        {
        }
    }

    internal static class M1LogDataFactory
    {
        public static M1LogData GetLogData(byte[] chunk)
        {
            try
            {
                // Invalid entry or end of logbook
                if (chunk.Take(7).All(x => x.Equals(0xFF)))
                {
                    return new M1LogInvalidEntry(chunk);
                }
                else
                {
                    return GetLogEntry(chunk);
                }
            }
            catch
            {
                // Any exception while decoding, such as a chunk too short for a field, turns into
                // an unknown entry instead of stopping the caller.
                return new M1LogUnknownEntry(chunk);
            }
        }

        private static M1LogData GetLogEntry(byte[] chunk)
        {
            // Header shared by every entry: bytes 0-1 hold the sequence number and bytes 2-5 hold
            // Unix seconds.
            var sequence = BitConverter.ToUInt16(chunk, 0);
            var unixTimeStamp = BitConverter.ToUInt32(chunk, 2);
            // Seconds since the Unix epoch in UTC, converted to local time, so every TimeStamp on
            // an entry is local.
            var timeStampUtc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTimeStamp);
            var timeStamp = timeStampUtc.ToLocalTime();
            // Byte 6 selects the entry type. Values outside the enum fall to the default branch
            // and give an unknown entry.
            var type = (M1LogEntry.M1LogEntryType)Convert.ToByte(chunk[6]);

            switch (type)
            {
                case M1LogEntry.M1LogEntryType.InitialEntryOfIncident:
                    return new M1LogSessionStartEntry(chunk, sequence, timeStamp, type);
                case M1LogEntry.M1LogEntryType.FailureReportedToUser:
                    return new M1LogFailureReportedToUserEntry(chunk, sequence, timeStamp, type);
                case M1LogEntry.M1LogEntryType.FailureDetected:
                    return new M1LogFailureDetectedEntry(chunk, sequence, timeStamp, type);
                case M1LogEntry.M1LogEntryType.Version:
                    return new M1LogVersionEntry(chunk, sequence, timeStamp, type);
                case M1LogEntry.M1LogEntryType.LrrInfo:
                    return new M1LogLrrInfoEntry(chunk, sequence, timeStamp, type);
                // A name arrives in two parts of up to 11 bytes each. Both parts build the same
                // class and differ only by Type.
                case M1LogEntry.M1LogEntryType.FireFighterNamePart1:
                case M1LogEntry.M1LogEntryType.FireFighterNamePart2:
                    return new M1LogFireFighterNameTagEntry(chunk, sequence, timeStamp, type);
                // Team names are split into two parts in the same way.
                case M1LogEntry.M1LogEntryType.TeamNamePart1:
                case M1LogEntry.M1LogEntryType.TeamNamePart2:
                    return new M1LogTeamTagEntry(chunk, sequence, timeStamp, type);
                case M1LogEntry.M1LogEntryType.BatteryState:
                    return new M1LogBatteryStateEntry(chunk, sequence, timeStamp, type);
                // All of these types carry the same pressure, temperature and state-bit layout, so
                // one class decodes them; only Type tells them apart.
                case M1LogEntry.M1LogEntryType.StateChange:
                case M1LogEntry.M1LogEntryType.Periodical:
                case M1LogEntry.M1LogEntryType.ShortCheckStarted:
                case M1LogEntry.M1LogEntryType.ShortCheckCanceled:
                case M1LogEntry.M1LogEntryType.ShortCheckSuccessful:
                case M1LogEntry.M1LogEntryType.ShortCheckFailed:
                case M1LogEntry.M1LogEntryType.IncidentLocationReached:
                case M1LogEntry.M1LogEntryType.OnWayBack:
                    return new M1LogStateEntry(chunk, sequence, timeStamp, type);
                default:
                    return new M1LogUnknownEntry(chunk);
            }
        }
    }

    /// <summary>
    /// Base for entries that passed the factory's header decoding. It holds the sequence number,
    /// local time and type taken from bytes 0-6.
    /// </summary>
    internal class M1LogEntry : M1LogData
    {
        public ushort SessionEntryNumber { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public M1LogEntryType Type { get; private set; }

        public M1LogEntry(byte[] chunk, ushort sequence, DateTime timeStamp, M1LogEntryType type)
            : base(chunk)
        {
            SessionEntryNumber = sequence;
            TimeStamp = timeStamp;
            Type = type;
        }

        /// <summary>
        /// Each value is the raw type byte found at offset 6 of a chunk.
        /// </summary>
        public enum M1LogEntryType
        {
            /// <summary>
            /// Log entry type: Some data only in InitialEntryOfIncident
            /// </summary>
            InitialEntryOfIncident = 0x00,

            /// <summary>
            /// Log entry type: Version entry
            /// </summary>
            Version = 0x01,

            /// <summary>
            /// Log entry type: LRR Info
            /// </summary>
            LrrInfo = 0x02,

            /// <summary>
            /// Log entry type: State change of system
            /// </summary>
            StateChange = 0x03,

            /// <summary>
            /// Log entry type: Periodical
            /// </summary>
            Periodical = 0x04,

            /// <summary>
            /// Log entry type: ShortCheckStarted
            /// </summary>
            ShortCheckStarted = 0x05,

            /// <summary>
            /// Log entry type: ShortCheckCanceled
            /// </summary>
            ShortCheckCanceled = 0x06,

            /// <summary>
            /// Log entry type: ShortCheckSuccessful
            /// </summary>
            ShortCheckSuccessful = 0x07,

            /// <summary>
            /// Log entry type: ShortCheckFailed
            /// </summary>
            ShortCheckFailed = 0x08,

            /// <summary>
            /// Log entry type: FireFighterNamePart1
            /// </summary>
            FireFighterNamePart1 = 0x09,

            /// <summary>
            /// Log entry type: FireFighterNamePart2
            /// </summary>
            FireFighterNamePart2 = 0x0a,

            /// <summary>
            /// Log entry type: TeamNamePart1
            /// </summary>
            TeamNamePart1 = 0x0b,

            /// <summary>
            /// Log entry type: TeamNamePart2
            /// </summary>
            TeamNamePart2 = 0x0c,

            /// <summary>
            /// Log entry type: IncidentLocationReached
            /// </summary>
            IncidentLocationReached = 0x0d,

            /// <summary>
            /// Log entry type: OnWayBack
            /// </summary>
            OnWayBack = 0x0e,

            /// <summary>
            /// Log entry type: FailureReportedToUser
            /// </summary>
            FailureReportedToUser = 0x0f,

            /// <summary>
            /// Log entry type: FailureDetected
            /// </summary>
            FailureDetected = 0x10,

            /// <summary>
            /// Log entry type: BatteryState
            /// </summary>
            BatteryState = 0x11,
        }
    }

    internal class M1LogSessionStartEntry : M1LogEntry
    {
        public M1LogSessionStartEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
            // Session ID at bytes 7-10 and cylinder size as a 4-byte float at bytes 11-14.
            SessionId = BitConverter.ToUInt32(chunk, 7);
            CylinderSize = BitConverter.ToSingle(chunk, 11);
            // Reads two bytes at offset 16 as a char and keeps its low 8 bits as the flag byte.
            Flags = (StartEntryFlags)((byte)BitConverter.ToChar(chunk, 16));
        }

        public uint SessionId { get; private set; }
        public float CylinderSize { get; private set; }
        public StartEntryFlags Flags { get; private set; }

        /// <summary>
        /// Only bit 0 is defined; M1Session derives CpsMode from it.
        /// </summary>
        [Flags]
        public enum StartEntryFlags : byte
        {
            /// <summary>
            /// Start entry flags: None
            /// </summary>
            None = 0,

            /// <summary>
            /// Start entry flags: CPS mode set
            /// </summary>
            CpsMode = 0x1
        }
    }

    internal class M1LogVersionEntry : M1LogEntry
    {
        private readonly uint _mainPcbFwVersion;
        private readonly uint _displayPcbFwVersion;

        public M1LogVersionEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
            // Main board value at bytes 7-10 and display board value at bytes 11-14, kept raw and
            // decoded only when a property is read.
            _mainPcbFwVersion = BitConverter.ToUInt32(chunk, 7);
            _displayPcbFwVersion = BitConverter.ToUInt32(chunk, 11);
        }

        public string MainPcbFwVersion => DecodeVersion(_mainPcbFwVersion);
        public string DisplayPcbFwVersion => DecodeVersion(_displayPcbFwVersion);

        private string DecodeVersion(uint version)
        {
            // Major is the top byte, minor the next byte and patch the low 16 bits, so 0x01020003
            // gives "1.2.3".
            var patch = System.Convert.ToUInt16(version & 0xFFFF);
            var minor = System.Convert.ToUInt16((version & 0xFF0000) >> 16);
            var major = System.Convert.ToUInt16((version & 0xFF000000) >> 24);

            return $"{major}.{minor}.{patch}";
        }
    }

    internal class M1LogLrrInfoEntry : M1LogEntry
    {
        private readonly uint _rawSerialNumber;
        private readonly uint _rawFirmwareVersion;

        public M1LogLrrInfoEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
            // Raw serial number at bytes 7-10 and raw firmware value at bytes 11-14.
            _rawSerialNumber = BitConverter.ToUInt32(chunk, 7);
            _rawFirmwareVersion = BitConverter.ToUInt32(chunk, 11);
        }

        public string SerialNumber
        {
            get
            {
                // Joins the three low bytes as unpadded decimal numbers, most significant first,
                // and ignores the top byte. For example, 0x00010203 gives "123".
                var lsb = System.Convert.ToUInt16(_rawSerialNumber & 0xFF);
                var second = System.Convert.ToUInt16((_rawSerialNumber & 0xFF00) >> 8);
                var msb = System.Convert.ToUInt16((_rawSerialNumber & 0xFF0000) >> 16);
                return $"{msb}{second}{lsb}";
            }
        }

        public string FirmwareVersion
        {
            get
            {
                // Uses only the low two bytes: the byte at bits 8-15 is printed before the dot and
                // the low byte after it, so 0x0102 gives "1.2".
                var major = System.Convert.ToUInt16(_rawFirmwareVersion & 0xFF);
                var minor = System.Convert.ToUInt16((_rawFirmwareVersion & 0xFF00) >> 8);

                return $"{minor}.{major}";
            }
        }
    }

    internal abstract class M1LogFailureEntry : M1LogEntry
    {
        protected readonly sbyte _states;

        protected M1LogFailureEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
            // Byte 7 holds state bits, of which Failure uses the low two. The failure code is at
            // bytes 8-11 and the parameter at bytes 12-15.
            _states = unchecked((sbyte)chunk[7]);
            FailureCode = BitConverter.ToUInt32(chunk, 8);
            FailureParam = BitConverter.ToUInt32(chunk, 12);
        }

        public FailureState Failure => (FailureState)(_states & 0x03);

        public uint FailureCode { get; private set; }
        public uint FailureParam { get; private set; }
    }

    /// <summary>
    /// Same layout as the detected-failure entry; only the class and Type differ.
    /// </summary>
    internal class M1LogFailureReportedToUserEntry : M1LogFailureEntry
    {
        public M1LogFailureReportedToUserEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp,
            M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
        }
    }

    internal class M1LogFailureDetectedEntry : M1LogFailureEntry
    {
        public M1LogFailureDetectedEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp,
            M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
        }
    }

    internal class M1LogBatteryStateEntry : M1LogEntry
    {
        public M1LogBatteryStateEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
            // Remaining capacity as a 4-byte float at bytes 7-10.
            RemainingMainBatteryCapacity = BitConverter.ToSingle(chunk, 7);
        }

        public float RemainingMainBatteryCapacity { get; private set; }
    }

    internal abstract class M1LogTextEntry : M1LogEntry
    {
        protected M1LogTextEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
            // The text slot is bytes 7-17. IsTerminated is true when a zero byte appears in the
            // slot; without one, all 11 bytes form the text.
            var tagNameRaw = chunk.Skip(7).Take(11);
            IsTerminated = tagNameRaw.Any(x => x == 0x00);
            // The text stops at the first zero byte in the slot.
            Text = DataLogBase.ByteArrayToString(chunk.Skip(7).Take(11).ToArray());
        }

        protected string Text { get; private set; }
        public bool IsTerminated { get; private set; }
    }

    internal class M1LogFireFighterNameTagEntry : M1LogTextEntry
    {
        public M1LogFireFighterNameTagEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp,
            M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
        }

        public string FireFighterName => Text;
    }

    internal class M1LogTeamTagEntry : M1LogTextEntry
    {
        public M1LogTeamTagEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, M1LogEntryType type)
            : base(chunk, sessionEntryNumber, timeStamp, type)
        {
        }

        public string TeamName => Text;
    }

    internal class M1LogStateEntry : M1LogEntry
    {
        private readonly uint _states;

        public M1LogStateEntry(byte[] chunk, ushort sequence, DateTime timeStamp, M1LogEntryType type)
            : base(chunk, sequence, timeStamp, type)
        {
            // Pressure is unsigned at bytes 7-8 and temperature is signed at bytes 9-10, both kept
            // as raw numbers. The 32-bit state word is at bytes 11-14.
            Pressure = BitConverter.ToUInt16(chunk, 7);
            Temperature = BitConverter.ToInt16(chunk, 9);
            _states = BitConverter.ToUInt32(chunk, 11);
        }

        public ushort Pressure { get; private set; }
        public short Temperature { get; private set; }
        /// <summary>
        /// The state word is split into bit fields: 0-1 manual, 2-3 free fall, 4-6 motion, 7-8
        /// remaining time, 9-10 evacuation, 11-12 system pressure and 13-14 battery. The rest are
        /// 15-17 LRR connection, 18-19 LRR link, 20-21 magnetic key, 22-23 connection state, 24-26
        /// overhaul, 27-28 withdrawal and 29-30 failure; bit 31 is not read.
        /// </summary>
        public AlarmStateRemotelyConfirmable ManualAlarm => (AlarmStateRemotelyConfirmable)(_states & 0x3);
        public AlarmStateRemotelyConfirmable FreeFallAlarm => (AlarmStateRemotelyConfirmable)((_states >> 2) & 0x3);
        public MotionAlarmState MotionAlarm => (MotionAlarmState) ((_states >> 4) & 0x7);
        public AlarmState RemainingTimeAlarm => (AlarmState)((_states >> 7) & 0x3);
        public AlarmState EvacuationAlarm => (AlarmState)((_states >> 9) & 0x3);
        public SystemPressureAlarmState SystemPressureAlarm => (SystemPressureAlarmState)((_states >> 11) & 0x3);
        public AlarmState BatteryAlarm => (AlarmState)((_states >> 13) & 0x3);
        public LrrConnectionState LrrConnection => (LrrConnectionState) ((_states >> 15) & 0x7);
        public LrrLinkState LrrLink => (LrrLinkState)((_states >> 18) & 0x3);
        public MagneticKeyState MagneticKey => (MagneticKeyState) ((_states >> 20) & 0x3);
        public AltairConnectionState AltairConnection => (AltairConnectionState) ((_states >> 22) & 0x3);
        public OverhaulAlarmState OverhaulAlarm => (OverhaulAlarmState) ((_states >> 24) & 0x7);
        public AlarmState WithdrawalAlarm => (AlarmState) ((_states >> 27) & 0x3);
        public FailureState Failure => (FailureState)((_states >> 29) & 0x3);

        public IncidentLocationReachedState IncidentLocationReached
        {
            get
            {
                // Derived from the entry type alone, not from the state bits; only these two types
                // report a location state.
                switch (Type)
                {
                    case M1LogEntryType.IncidentLocationReached:
                        return IncidentLocationReachedState.IncidentLocationReached;
                    case M1LogEntryType.OnWayBack:
                        return IncidentLocationReachedState.IncidentLocationLeaved;
                    default:
                        return IncidentLocationReachedState.IncidentLocationNotReached;
                }
            }
        }
    }

    internal class M1Session
    {
        private readonly IEnumerable<M1LogManagementDataEntry> _managementData;

        /// <summary>
        /// Management data is stored as given and enumerated again each time RawBytes is read.
        /// </summary>
        public M1Session(string serialNumber, DateTime logTime, IEnumerable<M1LogManagementDataEntry> managementData)
        {
            SerialNumber = serialNumber;
            LogTime = logTime;

            LogEntries = new List<M1LogEntry>();
            _managementData = managementData;
        }

        public void AddLogEntry(M1LogEntry entry)
        {
            // A start entry sets the session fields, and a later start entry overwrites them.
            // Every entry, start or not, is stored in the order added.
            var session = entry as M1LogSessionStartEntry;
            if (session != null)
            {
                var start = session;
                SessionId = start.SessionId;
                SessionStart = start.TimeStamp;
                CylinderSize = start.CylinderSize;
                // Set to 2 only when a start entry arrives; otherwise CylinderType stays 0.
                CylinderType = 2;
                CpsMode = start.Flags.HasFlag(M1LogSessionStartEntry.StartEntryFlags.CpsMode);
            }

            LogEntries.Add(entry);
        }

        public string SerialNumber { get; private set; }
        public DateTime LogTime { get; private set; }
        public uint SessionId { get; private set; }
        public DateTime SessionStart { get; private set; }

        public DateTime SessionEnd {
            get
            {
                // With no entries the end equals the start. Otherwise it is the latest entry time,
                // which need not belong to the last entry added.
                if (!LogEntries.Any()) return SessionStart;
                return LogEntries.Max(x => x.TimeStamp);
            }
        }

        public List<M1LogEntry> LogEntries { get; private set; }
        public float CylinderSize { get; private set; }
        public uint CylinderType { get; private set; }

        public bool CpsMode { get; private set; }

        public byte[] RawBytes
        {
            get
            {
                var rawBytes = new List<byte>();

                // Management chunks come first, then the entries in the order added, each with its
                // CRC bytes still attached.
                foreach (var managementData in _managementData)
                {
                    rawBytes.AddRange(managementData.Chunk);
                }

                foreach (var item in LogEntries)
                {
                    rawBytes.AddRange(item.Chunk);
                }

                // Appends a run of 0xFF bytes whose length is M1Log.LogEntrySizeInBytes. A chunk
                // of only 0xFF is what the factory treats as an invalid entry or the end of the
                // logbook.
                SetBytes(rawBytes, M1Log.LogEntrySizeInBytes, 0xFF);

                // Uses the header without a serial field, so the payload starts at byte 63 and the
                // session's SerialNumber is not written into it.
                rawBytes = CompressingDataLog.AddLogHeader(rawBytes.ToArray(), LogTime).ToList();

                return rawBytes.ToArray();
            }
        }

        private void SetBytes(List<byte> rawBytes, int repeatNumber, byte value)
        {
            // Adds the value repeatNumber times; a count of zero or less adds nothing.
            for (var i = 0; i < repeatNumber; i++)
            {
                rawBytes.Add(value);
            }
        }
    }
}
