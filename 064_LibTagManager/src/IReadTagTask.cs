using Tag.Domain.TagMessages;


namespace Lib.TagManager
{
    /// <summary>
    /// A built-in task that is used to read a tag through the reader/writer.
    /// </summary>
    public interface IReadTagTask : IBackgroundTask
    {
        /// <summary>
        /// The information contained on a G1Tag as an ITagContent.  Assumes a read has already taken place.
        /// </summary>
        ITagContent TagContent { get; }
        /// <summary>
        /// The tag that was present when the read began.
        /// </summary>
        G1Tag Tag { get; }
    }
}
