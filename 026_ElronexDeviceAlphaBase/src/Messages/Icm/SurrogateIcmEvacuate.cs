/*
 * Sends the evacuate command with no payload of its own; all stream handling is inherited.
 */
using Elronex.Device.AlphaBase.Messages.Icm;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.Evacuate)]
    internal class SurrogateIcmEvacuate : IcmMessageSurrogate<IcmEvacuate>
    {
        public SurrogateIcmEvacuate(IChecksum checksum) : base(checksum)
        {
        }
    }
}
