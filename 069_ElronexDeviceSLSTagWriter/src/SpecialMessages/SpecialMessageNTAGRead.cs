/*
 * Handles an NTAG read request as a one-step special message: a single item forwards the original
 * request unchanged, and GetResponse returns that item's NTAGReadResponse once the item has
 * completed.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System.Linq;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(NTAGReadRequest), Response = typeof(NTAGReadResponse))]
    internal class SpecialMessageNTAGRead : SpecialMessage
    {
        public SpecialMessageNTAGRead(ITWN4Message message) : base(message)
        {
            InitializeMessageItems();
        }

        /// <summary>
        /// Matches either the read request or its response type, so both directions of the exchange
        /// are claimed here.
        /// </summary>
        public override bool CanProcess(ITWN4Message msg)
        {
            return msg is NTAGReadRequest || msg is NTAGReadResponse;
        }

        public override object GetResponse()
        {
            // Returns null while the single registered item is not yet Completed, then returns its
            // stored response.
            var item = SpecialMessages.FirstOrDefault(messageItem =>
            {
                return messageItem.State == SpecialMessageItemState.Completed;
            });
            if (item != null)
            {
                return item.ResponseMessage;
            }
            return null;
        }

        private void InitializeMessageItems()
        {
            SpecialMessages.Clear();
            // The delegate reads OriginMessage only when it is invoked.
            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGReadRequest),
                Response = typeof(NTAGReadResponse),
                RequestMessage = () => OriginMessage,
            });
        }
    }
}
