
namespace Lib.TagManager.Messages
{
    /// <summary>
    /// The different states for writing a TAG - Started, Succeeded, Failed, Cancelled
    /// </summary>
    public class WritingTagMessage
    {
        /// <summary>
        /// The current state of writing a TAG
        /// </summary>
        public enum WritingState
        {
            /// <summary>
            /// Values start at 0, so a default WritingState means WritingBegan.
            /// </summary>
            WritingBegan = 0,
            WritingSucceeded,
            WritingFailed,
            WritingCancelled
        }

        /// <summary>
        /// The current WriteState
        /// </summary>
        public WritingState State { get; private set; }

        /// <summary>
        /// The message that may contain additional details
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Constructor with just the state entered
        /// </summary>
        /// <param name="state"></param>
        public WritingTagMessage(WritingState state)
        {
            State = state;
        }

        /// <summary>
        /// Constructor with the state and custom message entered
        /// </summary>
        /// <param name="state"></param>
        /// <param name="message"></param>
        public WritingTagMessage(WritingState state, string message)
        {
            State = state;
            Message = message;
        }
    }
}
