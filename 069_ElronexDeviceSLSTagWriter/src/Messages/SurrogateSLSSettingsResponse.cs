/*
 * Decodes response code 0x83 from a result byte, a 2-byte settings id and four value bytes.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x83)]
    internal class SurrogateSLSSettingsResponse : SLSMessageSurrogate<SLSSettingsResponse>
    {
        #region Overrides of MessageSurrogate<SLSSettingsResponse>

        public override void WriteToStream(SLSSettingsResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(SLSSettingsResponse messageData, Stream stream)
        {
            // Any nonzero byte counts as success, and so does ReadByte's -1 at end of stream.
            messageData.result = stream.ReadByte() != 0x00;

            var data = new byte[2];
            stream.Read(data, 0, data.Length);
            // The id is read as a signed Int16 before the cast to SLSSettingsType.
            messageData.settings_id = (SLSSettingsType) BitConverter.ToInt16(data, 0);

            data = new byte[4];
            stream.Read(data, 0, data.Length);
            messageData.value = data;
        }

        #endregion
    }
}
