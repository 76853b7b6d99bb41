/*
 * Passes a request that sets the reader's tag types through unchanged. One item sends the original
 * message, and the reply of the matching type that completes that item is returned as the
 * response.
 */
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(TWN4SetTagTypesRequest), Response = typeof(TWN4SetTagTypesResponse))]
    class SpecialMessageTWN4SetTagTypes : SpecialMessage
    {
        public SpecialMessageTWN4SetTagTypes(ITWN4Message message) : base(message)
        {
            // The list is filled in the constructor, so the single item exists before any reply
            // arrives.
            InitializeMessageItems();
        }

        public override bool CanProcess(ITWN4Message msg)
        {
            return msg is TWN4SetTagTypesRequest || msg is TWN4SetTagTypesResponse;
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
                    Request = typeof(TWN4SetTagTypesRequest),
                    Response = typeof(TWN4SetTagTypesResponse),
                    RequestMessage = () => OriginMessage
                }
                );
        }
    }
}
