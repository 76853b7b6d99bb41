/*
 * Handles an NTAG fast-read request as a one-step special message: the constructor registers a
 * single item that sends the original request unchanged, and GetResponse returns that item's
 * NTAGFastReadResponse once it has completed.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System.Linq;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(NTAGFastReadRequest), Response = typeof(NTAGFastReadResponse))]
    internal class SpecialMessageNTAGFastRead : SpecialMessage
    {
        public SpecialMessageNTAGFastRead(ITWN4Message message) : base(message)
        {
            InitializeMessageItems();
        }

        /// <summary>
        /// Accepts both the request and the response type, so either direction of the exchange
        /// matches this handler.
        /// </summary>
        public override bool CanProcess(ITWN4Message msg)
        {
            return msg is NTAGFastReadRequest || msg is NTAGFastReadResponse;
        }

        public override object GetResponse()
        {
            // Returns null while no item has reached Completed; the constructor registers only one
            // item, so a completed item can only be that one.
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
            // RequestMessage is a delegate, so OriginMessage is read when the item is used, not
            // when it is built.
            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGFastReadRequest),
                Response = typeof(NTAGFastReadResponse),
                RequestMessage = () => OriginMessage,
            });
        }
    }
}
