namespace Elronex.Device.TagWriter.Messages
{
    /// <summary>
    /// Marks every message exchanged with a tag writer.
    /// </summary>
    public interface ITagWriterMessage
    {
    }

    /// <summary>
    /// Marks a message exchanged with an alphaScout (or ICM Tx) through the tag writer.
    /// </summary>
    public interface ITagWriterAlphaScoutMessage : ITagWriterMessage
    {
    }

    /// <summary>
    /// Marks an alphaScout message that carries device data.
    /// </summary>
    public interface ITagWriterAlphaScoutMessageData : ITagWriterAlphaScoutMessage
    {
    }

    /// <summary>
    /// Marks a message that programs or reads an AlphaTag.
    /// </summary>
    public interface ITagWriterAlphaTagMessage : ITagWriterMessage
    {
    }

    /// <summary>
    /// Marks an AlphaTag message that carries tag data.
    /// </summary>
    public interface ITagWriterAlphaTagMessageData : ITagWriterAlphaTagMessage
    {
    }
}

namespace Elronex.Device.TagWriter.Messages.Device
{
    /// <summary>
    /// A tag writer device.
    /// </summary>
    public interface ITagWriter
    {
    }
}

namespace Elronex.Device.TagWriter.Extensions
{
}
