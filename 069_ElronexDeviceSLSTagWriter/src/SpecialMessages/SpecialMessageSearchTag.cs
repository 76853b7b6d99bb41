/*
 * Forwards a TWN4SearchTagRequest unchanged as a single item that expects a TWN4SearchTagResponse,
 * and returns that response once the item completes.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System.Linq;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(TWN4SearchTagRequest), Response = typeof(TWN4SearchTagResponse))]
    internal class SpecialMessageSearchTag : SpecialMessage
    {        
        public SpecialMessageSearchTag(ITWN4Message message)
            : base(message)
        {
            InitializeMessageItems();
        }

        /// <summary>
        /// Checks only the message type with is, so subtypes also match and null is rejected.
        /// </summary>
        public override bool CanProcess(ITWN4Message msg)
        {
            return (msg is TWN4SearchTagRequest || msg is TWN4SearchTagResponse);
        }

        /// <summary>
        /// Returns the response of the first completed item, or null while none has completed.
        /// </summary>
        public override object GetResponse()
        {
            var specialMessage = SpecialMessages.FirstOrDefault(item => item.State == SpecialMessageItemState.Completed);
            return specialMessage == null ? null : specialMessage.ResponseMessage;
        }

        private void InitializeMessageItems()
        {
            SpecialMessages.Clear();
            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(TWN4SearchTagRequest),
                Response = typeof(TWN4SearchTagResponse),
                RequestMessage = () => OriginMessage
            });
        }
    }
}
