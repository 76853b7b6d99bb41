/*
 * Encodes beep commands after the 04 07 prefix as one volume byte and three two-byte fields for
 * frequency, on time and off time, nine bytes in all. Two presets use fixed bytes and volume 100,
 * while Custom converts the message's own values.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4Message(new byte[] { 0x04, 0x07})]
    internal class SurrogateTWN4Beep : TWN4MessageSurrogate<TWN4Beep>
    {
        #region Implementation of MessageSurrogate<TWN4Beep>

        public override void WriteToStream(TWN4Beep messageData, Stream stream)
        {
            // A beep value outside the three cases writes nothing here, leaving only the 04 07
            // prefix.
            switch (messageData.beep)
            {
                case TWN4Beep.Beep.Duration:
                {
                    // The fixed fields are two bytes each, the same width IntToByteArray produces
                    // for Custom.
                    var Frequency = new byte[] { 0x60, 0x09 };
                    var OnTime = new byte[] { 0x32, 0x00 };
                    var OffTime = new byte[] { 0x32, 0x00 };

                    WriteToStream(stream, 100, Frequency, OnTime, OffTime);
                    break;
                }
                case TWN4Beep.Beep.SoundOK:
                {
                    var Frequency = new byte[] { 0x09, 0x08 };
                    var OnTime = new byte[] { 0x32, 0x00 };
                    var OffTime = new byte[] { 0x32, 0x00 };

                    WriteToStream(stream, 100, Frequency, OnTime, OffTime);
                    break;
                }
                case TWN4Beep.Beep.Custom:
                {
                    // The volume cast keeps only the low eight bits.
                    WriteToStream(
                        stream, 
                        (byte)messageData.volume, 
                        IntToByteArray(messageData.frequency), 
                        IntToByteArray(messageData.on_time), 
                        IntToByteArray(messageData.off_time));
                    break;
                }
            }
        }

        public override void ReadFromStream(TWN4Beep messageData, Stream stream)
        {
        }

        private void WriteToStream(Stream stream, byte Volume, byte[] Frequency, byte[] OnTime, byte[] OffTime)
        {
            stream.WriteByte(Volume);
            stream.Write(Frequency, 0, Frequency.Length);
            stream.Write(OnTime, 0, OnTime.Length);
            stream.Write(OffTime, 0, OffTime.Length);
        }

        private byte[] IntToByteArray(int value)
        {
            // The cast to ushort keeps only the low 16 bits, so 70000 becomes 4464; BitConverter
            // then gives two bytes in machine byte order.
            return BitConverter.GetBytes((ushort)value);
        }

        #endregion
    }
}
