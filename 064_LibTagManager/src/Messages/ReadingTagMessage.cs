using Tag.Domain.TagMessages;
using ELRONEX.PersonnelTag;

namespace Lib.TagManager.Messages
{
    /// <summary>
    /// The different states for reading a TAG - Started, Succeeded, Failed
    /// </summary>
    public class ReadingTagMessage
    {
        /// <summary>
        /// The current state of reading a Transponder
        /// </summary>
        public enum ReadState
        {
            /// <summary>
            /// Values start at 0, so a default ReadState means BeginningRead.
            /// </summary>
            BeginningRead = 0,
            ReadSucceeded,
            ReadFailed
        }

        /// <summary>
        /// The current ReadState
        /// </summary>
        public ReadState State { get; private set; }

        /// <summary>
        /// The message that may contain additional details
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// The TagContent retrieved that may need to be parsed
        /// </summary>
        public ITagContent Content { get; private set; }

        /// <summary>
        /// Current G1 TAG type being read
        /// </summary>
        public G1Tag Tag { get; private set; }


        /// <summary>
        /// Constructor with just the state entered
        /// </summary>
        /// <param name="state"></param>
        public ReadingTagMessage(ReadState state)
        {
            State = state;
        }


        /// <summary>
        /// Constructor with the state and content entered
        /// </summary>
        /// <param name="state"></param>
        /// <param name="content"></param>
        /// <param name="tag"></param>
        public ReadingTagMessage(ReadState state, ITagContent content, G1Tag tag)
        {
            State = state;
            Content = content;
            Tag = tag;
        }


        /// <summary>
        /// Constructor with the state and custom message entered
        /// </summary>
        /// <param name="state"></param>
        /// <param name="message"></param>
        public ReadingTagMessage(ReadState state, string message)
        {
            State = state;
            Message = message;
        }
    }
}
