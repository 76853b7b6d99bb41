/*
 * Serializes AlphaBaseRadiomoduleNotPowered for the PowerLoss command, tagged through
 * HackedAlphaBaseMessage with BaseStation then ExternalPc. The message has no content bytes, so
 * writing and reading are empty and MinContentLength is zero.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [HackedAlphaBaseMessage(AlphaBaseMessageCommand.PowerLoss, AlphaBaseDeviceType.BaseStation, AlphaBaseDeviceType.ExternalPc, MinContentLength = 0)]
    internal class SurrogateAlphaBaseRadiomoduleNotPowered : AlphaBaseMessageSurrogate<AlphaBaseRadiomoduleNotPowered>
    {
        public SurrogateAlphaBaseRadiomoduleNotPowered(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseRadiomoduleNotPowered messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseRadiomoduleNotPowered messageData, Stream stream)
        {
        }
    }
}
