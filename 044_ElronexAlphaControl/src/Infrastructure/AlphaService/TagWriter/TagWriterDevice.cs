/*
 * Lists the two tag writer kinds: AlphaTagWriter and FireHawkM7Writer.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public enum TagWriterDevice
    {
        AlphaTagWriter,
        FireHawkM7Writer
    }
}
