/*
 * Encoder for SLS request code 0x05, answered by 0x85; it sends no content, so only the header and
 * a zero length go out.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x05)]
    internal class SurrogateSLSRTCReadRequest : SLSMessageSurrogate<SLSRTCReadRequest>
    {
        #region Overrides of MessageSurrogate<SLSRTCReadRequest>

        public override void WriteToStream(SLSRTCReadRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(SLSRTCReadRequest messageData, Stream stream)
        {
        }

        #endregion
    }
}
