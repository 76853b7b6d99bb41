/*
 * Collects one block's responses in the order they are added and exposes their reply bytes.
 */
using System.Collections.Generic;
using System.Linq;
using MELVATIA.StellarSeries.StellarInteraction;

namespace MELVATIA.StellarSeries
{
    public class Block
    {
        public void Add(Response response)
        {
            responses.Add(response);
        }

        public int TotalCount
        {
            get { return responses.Count; }
        }

        /// <summary>
        /// Counts all responses but two, so 10 responses give 8; with fewer than two responses the
        /// count is negative.
        /// </summary>
        public int RecordCount
        {
            get { return responses.Count - 2; }
        }

        public byte[] EndResponse
        {
            // Returns the reply of the last response added; on an empty block the index is -1 and
            // the list throws.
            get { return (responses[responses.Count - 1]).ReplyMessage; }
        }

        public IEnumerable<byte[]> GetByteArrays()
        {
            return responses.Select(r => r.ReplyMessage);
        }

        private readonly List<Response> responses = new List<Response>();
    }
}
