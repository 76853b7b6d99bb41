/*
 * Prepares an ISO15693 write by padding the request bytes into 4-byte blocks for the write base
 * class. It reports success unless an error was flagged along the way.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(ISO15693WriteRequest), Response = typeof(ISO15693WriteResponse))]
    class SpecialMessageISO15693Write : SpecialMessageISO15693WriteBase
    {
        public SpecialMessageISO15693Write(ITWN4Message message) : base(message)
        {
        }

        protected override IEnumerable<byte[]> GetRawDataBlocks()
        {
            var payload = new List<byte>((OriginMessage as ISO15693WriteRequest).data);
            // Pads with zero bytes up to a multiple of 4. For example, 6 bytes become 8 and give
            // two blocks.
            while (payload.Count % 4 != 0)
            {
                payload.Add((byte)0);
            }

            var blocks = GetBlocks(payload, 4);
            // The bytes inside each block are reversed, in the same way the read path reverses
            // each block it returns.
            return blocks.Select(x => x.Reverse().ToArray());
        }

        protected override object GetSpecificResponse()
        {
            return new ISO15693WriteResponse { result = !ErrorOccurred };
        }
    }
}
