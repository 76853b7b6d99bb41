/*
 * Adds no payload handling; the name request is read and written entirely by the inherited
 * surrogate.
 */
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.FirefighterNameRequest)]
    internal class SurrogateIcmFirefighterNameRequest : IcmMessageSurrogate<IcmFirefighterNameRequest>
    {
        public SurrogateIcmFirefighterNameRequest(IChecksum checksum) : base(checksum)
       {
        }
    }
}
