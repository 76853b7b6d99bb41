/*
 * Encodes request code 0x06, whose content is the BitConverter bytes of seconds_since_1970; their
 * count follows the field's type, and the base class writes that count as the length byte.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x06)]
    internal class SurrogateSLSRTCWriteRequest : SLSMessageSurrogate<SLSRTCWriteRequest>
    {
        #region Overrides of MessageSurrogate<SLSRTCWriteRequest>

        public override void WriteToStream(SLSRTCWriteRequest messageData, Stream stream)
        {
            var bytes = BitConverter.GetBytes(messageData.seconds_since_1970);
            stream.Write(bytes, 0, bytes.Length);
        }

        public override void ReadFromStream(SLSRTCWriteRequest messageData, Stream stream)
        {
        }

        #endregion
    }
}
