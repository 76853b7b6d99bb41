/*
 * Sends the logoff command with no payload; all stream handling is inherited.
 */
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.Logoff)]
    internal class SurrogateIcmLogoff : IcmMessageSurrogate<IcmLogoff>
    {
        public SurrogateIcmLogoff(IChecksum checksum) : base(checksum)
        {
        }
    }
}
