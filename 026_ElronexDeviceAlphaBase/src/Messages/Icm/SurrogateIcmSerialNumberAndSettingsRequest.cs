/*
 * Adds no payload handling; the serial number and settings request is read and written by the
 * inherited surrogate.
 */
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.SerialNumberAndSettingsRequest)]
    internal class SurrogateIcmSerialNumberAndSettingsRequest : IcmMessageSurrogate<IcmSerialNumberAndSettingsRequest>
    {
        public SurrogateIcmSerialNumberAndSettingsRequest(IChecksum checksum) : base(checksum)
        {
        }
    }
}
