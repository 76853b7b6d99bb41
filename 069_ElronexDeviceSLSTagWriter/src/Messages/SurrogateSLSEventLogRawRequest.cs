/*
 * Encoder for SLS code 0x07, which carries no content, so the frame holds only the checksum, the
 * type and a zero length byte.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x07)]
    internal class SurrogateSLSEventLogRawRequest : SLSMessageSurrogate<SLSEventLogRawRequest>
    {
        #region Overrides of MessageSurrogate<SLSEventLogRawRequest>

        public override void WriteToStream(SLSEventLogRawRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(SLSEventLogRawRequest messageData, Stream stream)
        {
        }

        #endregion
    }
}
