/*
 * Answers an ISO15693 read request with the 64 single-block reads set up in the base class, and
 * joins the data of the returned blocks into one byte array.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(ISO15693ReadRequest), Response = typeof(ISO15693ReadResponse))]
    class SpecialMessageISO15693Read : SpecialMessageISO15693ReadBase
    {
        public SpecialMessageISO15693Read(ITWN4Message message) : base(message)
        {
        }

        protected override object GetSpecificErrorResponse()
        {
            return new ISO15693ReadResponse { result = false };
        }

        protected override object GetSpecificResponse(IEnumerable<ISO15693GenericCommandResponse> binaryResponses)
        {
            // For each block that has data, the first byte is dropped and the rest is reversed, so
            // a block [x, a, b, c, d] adds d, c, b, a. A block with null data is skipped, which
            // makes the result shorter instead of failing the read.
            var bytes = binaryResponses.Where(x => x.data != null)
                                       .SelectMany(m => m.data.Skip(1).Reverse()).ToArray();

            return new ISO15693ReadResponse { result = true, data = bytes };
        }
    }
}
