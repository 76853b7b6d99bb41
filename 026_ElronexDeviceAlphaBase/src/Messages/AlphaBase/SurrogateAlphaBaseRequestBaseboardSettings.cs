/*
 * Serializes AlphaBaseRequestBaseboardSettings for the RequestBaseboardSettings command, tagged
 * with ExternalPc then BaseStation. The request carries no data, so both stream methods do nothing
 * and a zero-length body is accepted.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [AlphaBaseMessage(AlphaBaseMessageCommand.RequestBaseboardSettings, AlphaBaseDeviceType.ExternalPc, AlphaBaseDeviceType.BaseStation, MinContentLength = 0)]
    internal class SurrogateAlphaBaseRequestBaseboardSettings : AlphaBaseMessageSurrogate<AlphaBaseRequestBaseboardSettings>
    {
        public SurrogateAlphaBaseRequestBaseboardSettings(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseRequestBaseboardSettings messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseRequestBaseboardSettings messageData, Stream stream)
        {
        }
    }
}
