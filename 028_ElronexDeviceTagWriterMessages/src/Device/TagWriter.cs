/*
 * Empty abstract base for device classes such as AlphaTag, implementing ITagWriter.
 */
namespace Elronex.Device.TagWriter.Messages.Device;

public abstract class TagWriter : ITagWriter
{
}
