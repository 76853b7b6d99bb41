/*
 * Serializes AlphaBaseSystemOverload for the SystemOverload command, tagged through
 * HackedAlphaBaseMessage with RadioModule then BaseStation. No content follows the command, so
 * both stream methods are empty.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [HackedAlphaBaseMessage(AlphaBaseMessageCommand.SystemOverload, AlphaBaseDeviceType.RadioModule, AlphaBaseDeviceType.BaseStation, MinContentLength = 0)]
    internal class SurrogateAlphaBaseSystemOverload : AlphaBaseMessageSurrogate<AlphaBaseSystemOverload>
    {
        public SurrogateAlphaBaseSystemOverload(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseSystemOverload messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseSystemOverload messageData, Stream stream)
        {
        }
    }
}
