namespace Lib.TagManager.Messages
{
    /// <summary>
    /// Message pertaining to a Transponder being lost
    /// </summary>
    public class TransponderLostMessage
    {
        /// <summary>
        /// Carries no data; its type alone signals that the tag was removed.
        /// </summary>
        public TransponderLostMessage()
        {
        }
    }
}
