/*
 * Adds no payload handling of its own; reading and writing of this request come entirely from the
 * inherited surrogate.
 */
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageFromIcm(IcmMessageCommand.DateTimeInformationRequest)]
    internal class SurrogateIcmDateTimeInformationRequest : IcmMessageSurrogate<IcmDateTimeInformationRequest>
    {
        public SurrogateIcmDateTimeInformationRequest(IChecksum checksum) : base(checksum)
       {
        }
    }
}
