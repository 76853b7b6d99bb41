/*
 * One-byte codes that fit TagMessageHandler's one-byte MessageType field.
 */
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    internal enum M1TagMessageType : byte
    {
        Configuration = 0x0E,
        Personnel = 0x0F,
        Tally = 0x12,
        CpsMode = 0x13,
    }
}
