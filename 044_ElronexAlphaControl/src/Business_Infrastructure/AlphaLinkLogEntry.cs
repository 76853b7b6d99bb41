/*
 * Declares each alphaScout log entry type and how its bytes decode. The attribute on each class
 * gives the identifier bytes a parser matches and the entry length in bytes (4 unless set). The
 * properties read fields out of Data once the entry has been filled.
 */
using System;
using System.Linq;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    /// <summary>
    /// Marked NotUsed, so its parser reports itself as the default and never matches a message
    /// through its identifier check.
    /// </summary>
    [AlphaLinkLogIdentifier(IdentifierCheck = AlphaLinkLogIdentifierAttribute.IdentifierMustBe.NotUsed)]
    internal class AlphaLinkLogUnknownEntry : AlphaLinkLogEntry
    {
    }

    [AlphaLinkLogIdentifier(0x00)]
    internal class AlphaLinkLogEmptyEntry : AlphaLinkLogEntry
    {
    }

    [AlphaLinkLogIdentifier(0xff, 0xff, 0xff, 0xff)]
    internal class AlphaLinkLogEndOfLogEntry : AlphaLinkLogEntry
    {
    }

    [AlphaLinkLogIdentifier(0x01)]
    internal class AlphaLinkLogSessionStartEntry : AlphaLinkLogEntry
    {
        private readonly DateTime dateBase = new DateTime(2000, 1, 1);
        public DateTime SessionStart
        {
            // Minutes since 2000-01-01, stored as a 24-bit big-endian value in bytes 1 to 3. Bytes
            // 01 00 05 A0 give 1440 minutes, which is 2000-01-02 00:00.
            get { return dateBase.AddMinutes((Data[1] << 16) + (Data[2] << 8) + Data[3]); }
        }
    }

    [AlphaLinkLogIdentifier(0x03, Length = 20)]
    internal class AlphaLinkLogTagNameEntry : AlphaLinkLogEntry
    {
        /// <summary>
        /// Byte 0 is the identifier and 18 name bytes follow; the last of the 20 bytes is not read.
        /// </summary>
        public string TagName { get { return DataLogBase.ByteArrayToString(Data.Skip(1).Take(18).ToArray()); } }
    }

    [AlphaLinkLogIdentifier(0x04, Length = 12)]
    internal class AlphaLinkLogTeamNameEntry : AlphaLinkLogEntry
    {
        public string TeamName { get { return DataLogBase.ByteArrayToString(Data.Skip(1).Take(10).ToArray()); } }
    }

    [AlphaLinkLogIdentifier(0x05)]
    internal class AlphaLinkLogSerialIdEntry : AlphaLinkLogEntry
    {
        /// <summary>
        /// A 24-bit little-endian value, unlike SessionStart: bytes 05 01 02 03 give 0x030201 =
        /// 197121.
        /// </summary>
        public int AlphaMitterId { get { return (Data[3] << 16) + (Data[2] << 8) + Data[1]; } }
    }

    [AlphaLinkLogIdentifier(0x06, Length = 8)]
    internal class AlphaLinkLogSpecialFunctionModeEntry : AlphaLinkLogEntry
    {
    }

    [AlphaLinkLogIdentifier(0x11)]
    internal class AlphaLinkLogErrorEntryEntry : AlphaLinkLogEntry
    {
    }

    [AlphaLinkLogIdentifier(0x12, Length = 8)]
    internal class AlphaLinkLogNewCalibrationForPressureEntry : AlphaLinkLogEntry
    {
    }

    [AlphaLinkLogIdentifier(0x02)]
    internal class AlphaLinkLogTimeFromBasestationEntry : AlphaLinkLogEntry
    {
    }

    /// <summary>
    /// Matches any first byte of 0x80 or higher. The low seven bits of byte 0 are a minute counter
    /// that wraps after 127.
    /// </summary>
    [AlphaLinkLogIdentifier(0x80, IdentifierCheck = AlphaLinkLogIdentifierAttribute.IdentifierMustBe.SameOrAbove)]
    internal class AlphaLinkLogPeriodicalEntry : AlphaLinkLogEntry
    {
        public int RawMinutes { get { return Data[0] & 0x7f; } }
        public int MinutesFromStart { get { return RawMinutes + MinuteOffset; } }
        /// <summary>
        /// Set by AlphaLogSession while it checks the counter sequence, and 0 until then.
        /// </summary>
        public int MinuteOffset { get; set; }
        public byte RawTemperature { get { return Data[1]; } }
        /// <summary>
        /// A nine-bit value: bit 0 of byte 2 is bit 8 and byte 3 gives the low eight bits. Byte 2 =
        /// 0x01 and byte 3 = 0x2C give 300.
        /// </summary>
        public int Pressure
        {
            get
            {
                int pressure = Data[3];
                if ((Data[2] & 0x01) != 0) { pressure += 0x0100; }
                return pressure;
            }
        }

        /// <summary>
        /// Inverted: the link counts as present when bit 7 is clear.
        /// </summary>
        public bool RadioLink { get { return (Data[2] & 0x80) == 0; } }
        public bool EvacuationConfirmed { get { return (Data[2] & 0x40) != 0; } }
        public bool Evacuation { get { return (Data[2] & 0x20) != 0; } }
        public bool TemperatureAlarm { get { return (Data[2] & 0x08) != 0; } }
        public bool LowBattery { get { return (Data[2] & 0x10) != 0; } }
        public bool ManualAlarm { get { return (Data[2] & 0x04) != 0; } }
        public bool MotionAlarm { get { return (Data[2] & 0x02) != 0; } }
    }
}
