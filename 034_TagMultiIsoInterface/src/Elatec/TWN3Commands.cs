/*
 * Command strings for a TWN3 reader, kept as internal constants so that only code in this assembly
 * can refer to them.
 */
namespace Tag.MultiIsoInterface.Elatec
{
    internal static class TWN3Commands
    {
        internal const string Reset = @"x";
        internal const string WriteFlag = @"of";
        internal const string WriteRegister = @"og";
        internal const string ReadVersion = @"v";
        internal const string StartContinuous = @"c";
        internal const string StopContinuous = @".";
        /// <summary>
        /// Cancel is a single space character, so trimming or whitespace-normalising command text
        /// would remove this command entirely.
        /// </summary>
        internal const string Cancel = @" ";
        internal const string Select = @"s";
        internal const string StationId = @"g";
        internal const string GetGPIO = @"ir";
        internal const string SetGPIO = @"iw";
        internal const string ReadR = @"r";
        internal const string ReadRB = @"rb";
        internal const string WriteW = @"w";
        internal const string WriteRW = @"rw";
        internal const string WriteValue = @"wv";
        internal const string Write3DESKey = @"wd";
        internal const string WriteMifareClassic = @"wm";
        internal const string LockBlock = @"k";
        internal const string CreditValue = @"+";
        internal const string DebitValue = @"-";
        internal const string Transparent = @"t";
        internal const string ReadEepromP = @"rp";
        internal const string ReadEepromE = @"re";
        internal const string WriteEepromP = @"wp";
        internal const string WriteEepromE = @"we";
        /// <summary>
        /// Several values repeat across constants: "v" is both ReadVersion and TagTypeISO15693, "s"
        /// both Select and TagTypeSRX, and "t" both Transparent and TagTypeAll. The text alone
        /// therefore does not say which command is meant; the surrounding command decides.
        /// </summary>
        internal const string TagTypePrefix = @"o";
        internal const string TagTypeISO14443A = @"a";
        internal const string TagTypeISO14443B = @"b";
        internal const string TagTypeISO15693 = @"v";
        internal const string TagTypeSRX = @"s";
        internal const string TagTypePicoPass = @"p";
        internal const string TagTypeAll = @"t";        
    }
}
