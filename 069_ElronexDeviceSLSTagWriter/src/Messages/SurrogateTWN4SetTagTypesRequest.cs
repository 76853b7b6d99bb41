/*
 * Encodes prefix 05 02, then the BitConverter bytes of lf followed by those of hf, with lf first.
 * There is nothing to decode for this request, so ReadFromStream is empty.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4Message(new byte[] { 0x05, 0x02 })]
    internal class SurrogateTWN4SetTagTypesRequest : TWN4MessageSurrogate<TWN4SetTagTypesRequest>
    {
        #region Implementation of MessageSurrogate<TWN4SetTagTypesRequest>

        public override void WriteToStream(TWN4SetTagTypesRequest messageData, Stream stream)
        {
            var hf = System.BitConverter.GetBytes(messageData.hf);
            var lf = System.BitConverter.GetBytes(messageData.lf);

            stream.Write(lf, 0, lf.Length);
            stream.Write(hf, 0, lf.Length);
        }

        public override void ReadFromStream(TWN4SetTagTypesRequest messageData, Stream stream)
        {
        }

        #endregion
    }
}
