/*
 * Decodes response code 0x85, whose content is a 4-byte seconds count read as Int32 in
 * BitConverter byte order; any bytes after the first four are ignored.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x85)]
    internal class SurrogateSLSRTCReadResponse : SLSMessageSurrogate<SLSRTCReadResponse>
    {
        #region Overrides of MessageSurrogate<SLSRTCReadResponse>

        public override void WriteToStream(SLSRTCReadResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(SLSRTCReadResponse messageData, Stream stream)
        {
            var data = new byte[4];
            stream.Read(data, 0, data.Length);
            messageData.seconds_since_1970 = BitConverter.ToInt32(data, 0);
        }

        #endregion
    }
}
