/*
 * Decoder for SLS response code 0x87, which is request code 0x07 with the high bit set.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x87)]
    internal class SurrogateSLSEventLogRawResponse : SLSMessageSurrogate<SLSEventLogRawResponse>
    {
        #region Overrides of MessageSurrogate<SLSEventLogRawResponse>

        public override void WriteToStream(SLSEventLogRawResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(SLSEventLogRawResponse messageData, Stream stream)
        {
            // The content is a 4-byte length followed by a 2-byte expected CRC, both in
            // BitConverter byte order.
            var data = new byte[4];
            stream.Read(data, 0, data.Length);
            messageData.length = BitConverter.ToInt32(data, 0);

            data = new byte[2];
            stream.Read(data, 0, data.Length);
            messageData.crc_expected = BitConverter.ToUInt16(data, 0);
        }

        #endregion
    }
}
