/*
 * Encodes LED commands as raw TWN4 bytes. The attribute's empty prefix means WriteContent adds
 * nothing in front of them, and ContainedInStream returns false for an empty prefix, so this
 * surrogate never matches incoming data.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4Message(new byte[] {})]
    internal class SurrogateSwitchLED : TWN4MessageSurrogate<SwitchLED>
    {
        #region Implementation of MessageSurrogate<SwitchLED>

        public override void WriteToStream(SwitchLED messageData, Stream stream)
        {
            switch (messageData.state)
            {
                case SwitchLED.LedState.Off:
                {
                    // Off sends 04 02 followed by the led value cast to one byte.
                    var command = new byte[] { 0x04, 0x02, (byte)messageData.led };
                    stream.Write(command, 0, command.Length);
                    break;
                }
                case SwitchLED.LedState.Blink:
                {
                    // Blink sends 04 05 and the led byte followed by two further two-byte fields,
                    // seven bytes in all.
                    var command = new byte[] { 0x04, 0x05, (byte)messageData.led };
                    var command1 = new byte[] { 0xf4, 0x01 };
                    var command2 = new byte[] { 0xf4, 0x01 };
                        
                    stream.Write(command, 0, command.Length);
                    stream.Write(command1, 0, command1.Length);
                    stream.Write(command2, 0, command2.Length);
                    break;
                }
                default:
                {
                    // Every other state, including any unlisted value, is sent as 04 03 with the
                    // led byte.
                    var command = new byte[] { 0x04, 0x03, (byte)messageData.led };
                    stream.Write(command, 0, command.Length);
                    break;
                }
            }
        }

        public override void ReadFromStream(SwitchLED messageData, Stream stream)
        {
        }

        #endregion
    }
}
