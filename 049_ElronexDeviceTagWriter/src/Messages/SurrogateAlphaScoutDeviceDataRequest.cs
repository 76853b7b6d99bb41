/*
 * The device data request has no payload: both stream methods are empty. GetDirection always
 * answers Request, ignoring the command argument instead of working out a direction from it.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestDeviceData)]
    internal class SurrogateAlphaScoutDeviceDataRequest : AlphaScoutMessageSurrogate<AlphaScoutDeviceDataRequest>
    {
        public override void WriteToStream(AlphaScoutDeviceDataRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutDeviceDataRequest messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Request;
        }
    }
}
