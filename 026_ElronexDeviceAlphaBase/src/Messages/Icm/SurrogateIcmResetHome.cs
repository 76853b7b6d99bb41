/*
 * Sends the reset home command with no payload of its own; all stream handling is inherited.
 */
using Elronex.Device.AlphaBase.Messages.Icm;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.ResetHome)]
    internal class SurrogateIcmResetHome : IcmMessageSurrogate<IcmResetHome>
    {
        public SurrogateIcmResetHome(IChecksum checksum) : base(checksum)
        {
        }
    }
}
