/*
 * Nothing is written or read for the device data response because both stream methods are empty.
 * GetDirection returns Response no matter which command value is supplied.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseDeviceData)]
    internal class SurrogateAlphaScoutDeviceDataResponse : AlphaScoutMessageSurrogate<AlphaScoutDeviceDataResponse>
    {
        public override void WriteToStream(AlphaScoutDeviceDataResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutDeviceDataResponse messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Response;
        }
    }
}
