/*
 * Serializes the calibration response as one acknowledgement byte: WriteToStream keeps only the
 * low eight bits of ack, and ReadFromStream stores the int from ReadByte, which is -1 at end of
 * stream.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseCalibration, MinContentLength = 3)]
    internal class SurrogateAlphaScoutCalibrationResponse : AlphaScoutMessageSurrogate<AlphaScoutCalibrationResponse>
    {
        public override void WriteToStream(AlphaScoutCalibrationResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutCalibrationResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
