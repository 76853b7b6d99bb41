/*
 * Passes an ISO15693 read-single-block request through unchanged. One item sends the original
 * message, and the reply of the matching type that completes that item is returned as the
 * response.
 */
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(ISO15693ReadSingleBlockRequest), Response = typeof(ISO15693ReadSingleBlockResponse))]
    class SpecialMessageISO15693ReadSingleBlock : SpecialMessage
    {
        public SpecialMessageISO15693ReadSingleBlock(ITWN4Message message) : base(message)
        {
            // The list is filled in the constructor, so the single item exists before any reply
            // arrives.
            InitializeMessageItems();
        }

        public override bool CanProcess(ITWN4Message msg)
        {
            return msg is ISO15693ReadSingleBlockRequest || msg is ISO15693ReadSingleBlockResponse;
        }

        public override object GetResponse()
        {
            // There is only one item, so this is its reply once it has completed, and null before
            // that.
            var completedItem = SpecialMessages.FirstOrDefault(item => item.State == SpecialMessageItemState.Completed);
            return completedItem?.ResponseMessage;
        }

        private void InitializeMessageItems()
        {
            SpecialMessages.Clear();
            SpecialMessages.Add(
                new SpecialMessageItem()
                {
                    Request = typeof(ISO15693ReadSingleBlockRequest),
                    Response = typeof(ISO15693ReadSingleBlockResponse),
                    RequestMessage = () => OriginMessage
                }
                );
        }
    }
}
