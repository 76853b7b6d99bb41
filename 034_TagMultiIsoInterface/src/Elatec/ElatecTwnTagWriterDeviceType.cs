/*
 * Device types use distinct bits, so TWN3 | TWN4 asks discovery for both kinds of reader.
 */
using System;

namespace Tag.MultiIsoInterface.Elatec
{
    [Flags]
    public enum ElatecTwnTagWriterDeviceType
    {
        TWN3 = 0x01,
        TWN4 = 0x02,
        Twn3 = TWN3,
    }
}
