/*
 * Carries AlphaBaseBatteryPower as a single content byte for the BatteryPower command, tagged
 * through HackedAlphaBaseMessage with BaseStation then ExternalPc.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [HackedAlphaBaseMessage(AlphaBaseMessageCommand.BatteryPower, AlphaBaseDeviceType.BaseStation, AlphaBaseDeviceType.ExternalPc, MinContentLength = 0)]
    internal class SurrogateAlphaBaseBatteryPower : AlphaBaseMessageSurrogate<AlphaBaseBatteryPower>
    {
        public SurrogateAlphaBaseBatteryPower(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseBatteryPower messageData, Stream stream)
        {
            // In an unchecked context the cast keeps only the low eight bits, so a power above 255
            // does not survive.
            stream.WriteByte((byte)messageData.power);
        }

        public override void ReadFromStream(AlphaBaseBatteryPower messageData, Stream stream)
        {
            // Stream.ReadByte gives 0 to 255, or -1 once the stream has ended.
            messageData.power = stream.ReadByte();
        }
    }
}
