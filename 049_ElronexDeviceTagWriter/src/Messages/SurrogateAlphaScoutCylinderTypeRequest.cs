/*
 * Sends the cylinder type as one byte holding its enum value and reads it back by casting the
 * byte. Any value is accepted unchanged, even one the enum does not name.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestCylinderType)]
    internal class SurrogateAlphaScoutCylinderTypeRequest : AlphaScoutMessageSurrogate<AlphaScoutCylinderTypeRequest>
    {
        public override void WriteToStream(AlphaScoutCylinderTypeRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.cylinder_type);
        }

        public override void ReadFromStream(AlphaScoutCylinderTypeRequest messageData, Stream stream)
        {
            messageData.cylinder_type = (AlphaScoutCylinderTypeRequest.CylinderType)stream.ReadByte();
        }
    }
}
