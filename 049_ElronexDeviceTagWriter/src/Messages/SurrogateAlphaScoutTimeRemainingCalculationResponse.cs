/*
 * Encodes the remaining-time calculation reply as a single acknowledgement byte. The write
 * truncates ack to eight bits, and the read keeps ReadByte's int, which is -1 if no byte is left.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseTimeRemainingCalculation, MinContentLength = 3)]
    internal class SurrogateAlphaScoutTimeRemainingCalculationResponse : AlphaScoutMessageSurrogate<AlphaScoutTimeRemainingCalculationResponse>
    {
        public override void WriteToStream(AlphaScoutTimeRemainingCalculationResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutTimeRemainingCalculationResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
