/*
 * ISO 15693 command codes stored as bytes, so each member casts straight to its command byte; None
 * (0) means no command.
 */
namespace Tag.MultiIsoInterface.ISO15693
{
    public enum TransponderCommand : byte
    {
        None = 0x00,
        ReadSingleBlock = 0x20,
        WriteSingleBlock = 0x21,
        LockBlock = 0x22,
        ReadMultiBlock = 0x23,
        WriteMultiBlock = 0x24,
        SelectTag = 0x25,
        ResetToReady = 0x26,
        WriteAfi = 0x27,
        LockAfi = 0x28,
        WriteDsfId = 0x29,
        LockDsfId = 0x2A,
        GetSystemInfo = 0x2B,
        GetMBlkSecSt = 0x2C,
    }
}
