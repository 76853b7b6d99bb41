namespace Lib.TagManager.Messages
{
    /// <summary>
    /// Message pertaining to the READER WRITER BOX being lost
    /// </summary>
    public class ReaderWriterBoxLostMessage
    {
        /// <summary>
        /// Carries no data; its type alone signals that the box was lost.
        /// </summary>
        public ReaderWriterBoxLostMessage()
        {
        }
    }
}
