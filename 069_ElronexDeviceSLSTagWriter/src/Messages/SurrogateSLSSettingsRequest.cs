/*
 * Encodes request code 0x03 as a set flag byte, a 2-byte settings id and, for a set request only,
 * exactly four value bytes, giving 3 or 7 content bytes.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x03)]
    internal class SurrogateSLSSettingsRequest : SLSMessageSurrogate<SLSSettingsRequest>
    {
        #region Overrides of MessageSurrogate<SLSSettingsRequest>

        public override void WriteToStream(SLSSettingsRequest messageData, Stream stream)
        {
            stream.WriteByte((byte) (messageData.set ? 0x01 : 0x00));

            var data = BitConverter.GetBytes((UInt16) messageData.settings_id);
            stream.Write(data, 0, 2);

            if (messageData.set)
            {
                // Only the first four value bytes are sent and shorter values are padded: a 2-byte
                // value writes 2 bytes then 4-2=2 zeros, null writes 4 zeros, and 6 bytes give
                // Max(0,-2)=0 padding.
                if (messageData.value != null)
                    stream.Write(messageData.value, 0, Math.Min(4, messageData.value.Length));
                var counter = 4;

                if (messageData.value != null)
                    counter = Math.Max(0, counter - messageData.value.Length);

                for (var index = 0; index < counter; index++)
                    stream.WriteByte(0x00);
            }
        }

        public override void ReadFromStream(SLSSettingsRequest messageData, Stream stream)
        {
        }

        #endregion
    }
}
