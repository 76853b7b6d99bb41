/*
 * Adds no payload handling; the manual pass confirmation is read and written entirely by the
 * inherited surrogate.
 */
using Elronex.Device.AlphaBase.Messages.Icm;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.ManualPass)]
    internal class SurrogateIcmManualPassConfirmation : IcmMessageSurrogate<IcmManualPassConfirmation>
    {
        public SurrogateIcmManualPassConfirmation(IChecksum checksum)
            : base(checksum)
        {
        }
    }
}
