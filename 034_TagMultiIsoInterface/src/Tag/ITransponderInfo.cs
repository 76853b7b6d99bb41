/*
 * Describes a detected transponder: its type and description, its serial number, and its memory
 * layout as a block count and block size.
 */
namespace Tag.MultiIsoInterface.Tag
{
    public interface ITransponderInfo
    {
        string GetTransponderTypeDescription();
        int BlockCount { get; }
        int BlockSize { get; }
        byte[] SerialNumber { get; }
        TransponderType TransponderType { get; }
    }
}
