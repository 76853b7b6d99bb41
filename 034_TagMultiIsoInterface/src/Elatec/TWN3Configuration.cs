namespace Tag.MultiIsoInterface.Elatec
{
    /// <summary>
    /// Default EEPROM and register values written to configure a TWN3 module.
    /// </summary>
    internal static class TWN3Configuration
    {
        public const int EepromResetOffValue = 0x0A; // Default value 10
        public const int EepromResetRecoveryValue = 0x25; // Default value 37
        public const int EepromConfig1Value = 0x01;
        /// <summary>
        /// Per the existing note, TWN4 needs 0 here, so this value applies only to TWN3.
        /// </summary>
        public const int EepromConfig2Value = 0x08; // 8 for TWN3, 0 for TWN4 (extended Id setting) 
        public const int EepromConfig3Value = 0x00;
        public const int EepromAFIValue = 0x00;
        public const int EepromMode1Value = 0x7F;
        public const int EepromMode2Value = 0x01;

        // ReSharper disable InconsistentNaming
        public const int FlagExtendedIdValue = 0x00;
        public const int FlagReqAExtendedIdValue = 0x00;
        public const int RegisterUndocumentedValue = 0x00;
        // ReSharper restore InconsistentNaming
    }
}
