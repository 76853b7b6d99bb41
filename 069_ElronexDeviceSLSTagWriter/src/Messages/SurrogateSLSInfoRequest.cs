/*
 * Encoder for SLS request code 0x01; it has no content, so WriteToStream adds nothing and the
 * length byte written by the base class is 0.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x01)]
    internal class SurrogateSLSInfoRequest : SLSMessageSurrogate<SLSInfoRequest>
    {
        #region Overrides of MessageSurrogate<SLSInfoRequest>

        public override void WriteToStream(SLSInfoRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(SLSInfoRequest messageData, Stream stream)
        {
        }

        #endregion
    }
}
