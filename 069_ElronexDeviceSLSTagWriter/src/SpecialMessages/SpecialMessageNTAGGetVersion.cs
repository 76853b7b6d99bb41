/*
 * Handles an NTAG get-version request as a one-step special message: the single registered item
 * forwards the original request as is, and GetResponse returns its NTAGGetVersionResponse once
 * that item has completed.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System.Linq;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(NTAGGetVersionRequest), Response = typeof(NTAGGetVersionResponse))]
    internal class SpecialMessageNTAGGetVersion : SpecialMessage
    {
        public SpecialMessageNTAGGetVersion(ITWN4Message message) : base(message)
        {
            InitializeMessageItems();
        }

        /// <summary>
        /// Both the request and its response type are accepted, so this handler claims messages
        /// going either way.
        /// </summary>
        public override bool CanProcess(ITWN4Message msg)
        {
            return msg is NTAGGetVersionRequest || msg is NTAGGetVersionResponse;
        }

        public override object GetResponse()
        {
            // Returns null until the one registered item is Completed, then returns whatever
            // response that item stored.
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
            // The request is taken lazily from OriginMessage through the delegate, not copied into
            // the item here.
            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGGetVersionRequest),
                Response = typeof(NTAGGetVersionResponse),
                RequestMessage = () => OriginMessage,
            });
        }
    }
}
