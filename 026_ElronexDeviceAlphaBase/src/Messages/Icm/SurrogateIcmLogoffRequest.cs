/*
 * Adds no payload handling; the logoff request is read and written by the inherited surrogate.
 */
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageFromIcm(IcmMessageCommand.LogoffRequest)]
    internal class SurrogateIcmLogoffRequest : IcmMessageSurrogate<IcmLogoffRequest>
    {
        public SurrogateIcmLogoffRequest(IChecksum checksum) : base(checksum)
        {
        }
    }
}
