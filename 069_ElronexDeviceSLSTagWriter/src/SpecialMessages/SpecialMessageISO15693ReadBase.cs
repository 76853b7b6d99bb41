/*
 * Reads a 256-byte area as a fixed list of generic read-single-block commands and ties each reply
 * to the item that is waiting for it. Once everything is complete, it hands the collected replies
 * to a subclass, or asks the subclass for an error response. Subclasses supply only the two
 * abstract methods. InitializeMessageItems builds the list, SetResponse stores each reply, and
 * GetResponse yields a result only after the base class reports completion.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    abstract class SpecialMessageISO15693ReadBase : SpecialMessageSLSBase
    {
        protected abstract object GetSpecificErrorResponse();
        protected abstract object GetSpecificResponse(IEnumerable<ISO15693GenericCommandResponse> binaryResponses);

        public SpecialMessageISO15693ReadBase(ITWN4Message message) : base(message)
        {

        }

        protected override void InitializeMessageItems()
        {
            SpecialMessages.Clear();

            // 256 / 4 gives 64 blocks, numbered 0 to 63. Each block number is the only data byte
            // of its request.
            int singleBlockSize = 4;
            int totalNumberOfBlocks = 256 / singleBlockSize;
            for (int i = 0; i < totalNumberOfBlocks; i++)
            {
                // A new request is made on each pass, so each lambda captures its own block number
                // and not a shared loop value.
                var req = new ISO15693GenericCommandRequest
                {
                    command = ISO15693GenericCommandRequest.Command.Read_Single_Block,
                    flags = 0x42,
                    data = new byte[] { (byte)i }.ToArray()
                };
                SpecialMessages.Add(new SpecialMessageItem()
                {
                    Request = typeof(ISO15693GenericCommandRequest),
                    Response = typeof(ISO15693GenericCommandResponse),
                    RequestMessage = () => req
                });
            }
        }

        public override void SetResponse(object message)
        {
            // All 64 items expect the same response type, so a reply goes to the first item in
            // list order that is in the Requested state.
            var specialMessage = SpecialMessages.FirstOrDefault(item => item.State == SpecialMessageItemState.Requested &&
                                                                        item.Response == message.GetType());
            // A reply that no requested item is waiting for is dropped.
            if (specialMessage == null)
            {
                return;
            }

            if (HasErrorOccurred(specialMessage, message))
            {
                return;
            }

            if (specialMessage.Request == typeof(ISO15693GenericCommandRequest))
            {
                // One failed block marks the whole read as failed. The reply is not passed to the
                // base class, so that item is never recorded.
                if (!(message as ISO15693GenericCommandResponse).result)
                {
                    ErrorOccurred = true;
                    return;
                }
            }

            base.SetResponse(message);
        }

        public override object GetResponse()
        {
            // Returns null until every item is complete, so callers get nothing from a partial
            // read.
            if (!IsCompleted())
            {
                return null;
            }

            if (ErrorOccurred)
            {
                return GetSpecificErrorResponse();
            }

            // The replies keep list order, which is block order 0 to 63. Subclasses rely on this
            // when they join the block data.
            var binaryResponses = SpecialMessages.Where(msg => msg.ResponseMessage is ISO15693GenericCommandResponse)
                                      .Select(msg => msg.ResponseMessage as ISO15693GenericCommandResponse);

            return GetSpecificResponse(binaryResponses);
        }
    }
}
