namespace Lib.TagManager.Messages
{
    /// <summary>
    /// Message pertaining to the READER WRITER BOX being found
    /// </summary>
    public class ReaderWriterBoxFoundMessage
    {
        /// <summary>
        /// Carries no data; its type alone signals that the box was found.
        /// </summary>
        public ReaderWriterBoxFoundMessage()
        {
        }
    }
}
