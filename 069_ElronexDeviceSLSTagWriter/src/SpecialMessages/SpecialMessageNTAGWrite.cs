/*
 * Handles an NTAG write command as a one-step special message: one item forwards the original
 * command unchanged and expects an NTAGSimpleResponse back, and GetResponse returns that response
 * once the item has completed.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System.Linq;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(NTAGWrite), Response = typeof(NTAGSimpleResponse))]
    internal class SpecialMessageNTAGWrite : SpecialMessage
    {
        public SpecialMessageNTAGWrite(ITWN4Message message) : base(message)
        {
            InitializeMessageItems();
        }

        /// <summary>
        /// Only NTAGWrite is matched; the shared NTAGSimpleResponse type is not claimed by this
        /// check.
        /// </summary>
        public override bool CanProcess(ITWN4Message msg)
        {
            return msg is NTAGWrite;
        }

        public override object GetResponse()
        {
            // Returns null while the single item is not yet Completed, then returns its stored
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
            // The command is read lazily from OriginMessage through the delegate.
            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGWrite),
                Response = typeof(NTAGSimpleResponse),
                RequestMessage = () => OriginMessage,
            });
        }
    }
}
