using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Datalog
{
    /// <summary>
    /// Defines the types of records that buildup a periodic log on the device.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "False positive; this isn't a flags enum")]
    public enum PeriodicRecType : byte
    {
        /// <summary>
        /// 0x02, 0x03 and 0x08 have no member, so a raw byte may not map to a defined value.
        /// </summary>
        TimeStampRecord = 0x01,
        ATypeReading = 0x04,
        ATypeReadingNoInterval = 0x05,
        BTypeReading = 0x06,
        BTypeReadingNoInterval = 0x07,
        Atmospheric = 0x09,
        ResponseFactorRecord = 0x0a
    }
}
