/*
 * Adds no payload handling; the jumpseat position request is read and written by the inherited
 * surrogate.
 */
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.JumpseatPositionRequest)]
    internal class SurrogateIcmJumpseatPositionRequest : IcmMessageSurrogate<IcmJumpseatPositionRequest>
    {
        public SurrogateIcmJumpseatPositionRequest(IChecksum checksum) : base(checksum)
        {
        }
    }
}
