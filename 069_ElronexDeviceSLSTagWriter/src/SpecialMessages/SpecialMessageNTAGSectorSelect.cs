/*
 * Handles an NTAG sector-select command as a one-step special message: one item forwards the
 * original command unchanged and expects an NTAGSimpleResponse, which GetResponse returns once
 * that item has completed.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System.Linq;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(NTAGSectorSelect), Response = typeof(NTAGSimpleResponse))]
    internal class SpecialMessageNTAGSectorSelect : SpecialMessage
    {
        public SpecialMessageNTAGSectorSelect(ITWN4Message message) : base(message)
        {
            InitializeMessageItems();
        }

        /// <summary>
        /// Only the request type is matched here; NTAGSimpleResponse, which other handlers also
        /// expect back, is not claimed by this check.
        /// </summary>
        public override bool CanProcess(ITWN4Message msg)
        {
            return msg is NTAGSectorSelect;
        }

        public override object GetResponse()
        {
            // Returns null until the one registered item is Completed, then returns its stored
            // response.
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
            // OriginMessage is read through the delegate when the item is used.
            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGSectorSelect),
                Response = typeof(NTAGSimpleResponse),
                RequestMessage = () => OriginMessage,
            });
        }
    }
}
