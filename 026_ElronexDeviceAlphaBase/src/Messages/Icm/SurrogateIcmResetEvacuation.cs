/*
 * Sends the reset evacuation command with no payload of its own; all stream handling is inherited.
 */
using Elronex.Device.AlphaBase.Messages.Icm;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.ResetEvacuation)]
    internal class SurrogateIcmResetEvacuation : IcmMessageSurrogate<IcmResetEvacuation>
    {
        public SurrogateIcmResetEvacuation(IChecksum checksum) : base(checksum)
        {
        }
    }
}
