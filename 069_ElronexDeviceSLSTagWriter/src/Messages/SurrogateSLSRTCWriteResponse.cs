/*
 * Handles response code 0x86, the reply to the 0x06 write; ReadFromStream leaves the message
 * unchanged whatever content follows.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x86)]
    internal class SurrogateSLSRTCWriteResponse : SLSMessageSurrogate<SLSRTCWriteResponse>
    {
        #region Overrides of MessageSurrogate<SLSRTCWriteResponse>

        public override void WriteToStream(SLSRTCWriteResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(SLSRTCWriteResponse messageData, Stream stream)
        {
        }

        #endregion
    }
}
