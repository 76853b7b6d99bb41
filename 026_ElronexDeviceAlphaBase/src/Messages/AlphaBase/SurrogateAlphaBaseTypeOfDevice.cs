/*
 * Carries AlphaBaseTypeOfDevice as one content byte holding type_id, for the TypeOfDevice command,
 * tagged through HackedAlphaBaseMessage with BaseStation then ExternalPc.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [HackedAlphaBaseMessage(AlphaBaseMessageCommand.TypeOfDevice, AlphaBaseDeviceType.BaseStation, AlphaBaseDeviceType.ExternalPc, MinContentLength = 0)]
    internal class SurrogateAlphaBaseTypeOfDevice : AlphaBaseMessageSurrogate<AlphaBaseTypeOfDevice>
    {
        public SurrogateAlphaBaseTypeOfDevice(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseTypeOfDevice messageData, Stream stream)
        {
            // In an unchecked context only the low eight bits of type_id are written.
            stream.WriteByte((byte)messageData.type_id);
        }

        public override void ReadFromStream(AlphaBaseTypeOfDevice messageData, Stream stream)
        {
            // Stream.ReadByte yields 0 to 255, or -1 at the end of the stream.
            messageData.type_id = stream.ReadByte();
        }
    }
}
