/*
 * Shared shape for fixed-layout messages that expose their raw bytes.
 */
namespace Messages.StructMessages
{
    public interface IStructMessage
    {
        byte[] Bytes { get; }
    }
}
