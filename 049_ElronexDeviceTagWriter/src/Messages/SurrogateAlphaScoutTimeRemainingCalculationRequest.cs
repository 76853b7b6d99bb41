/*
 * Sends the pressure point for the remaining-time calculation as one byte holding the enum value.
 * Reading casts the byte back, which accepts values the enum does not name and gives -1 at end of
 * stream.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestTimeRemainingCalculation)]
    internal class SurrogateAlphaScoutTimeRemainingCalculationRequest : AlphaScoutMessageSurrogate<AlphaScoutTimeRemainingCalculationRequest>
    {
        public override void WriteToStream(AlphaScoutTimeRemainingCalculationRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.calc_pressure_point);
        }

        public override void ReadFromStream(AlphaScoutTimeRemainingCalculationRequest messageData, Stream stream)
        {
            messageData.calc_pressure_point = (AlphaScoutTimeRemainingCalculationRequest.CalcPressurePoint)stream.ReadByte();
        }
    }
}
