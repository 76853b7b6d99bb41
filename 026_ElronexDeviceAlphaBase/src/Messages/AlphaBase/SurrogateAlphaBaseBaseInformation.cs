/*
 * Converts AlphaBaseBaseInformation to and from five bytes: a three-byte serial number, then
 * firmware minor and firmware major at one byte each. WriteToStream turns the hex text in
 * serial_id into bytes through GetBytesFromString, and ReadFromStream rebuilds that text as six
 * hex digits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [HackedAlphaBaseMessage(AlphaBaseMessageCommand.BaseInformation, AlphaBaseDeviceType.BaseStation, AlphaBaseDeviceType.ExternalPc, MinContentLength = 0)]
    internal class SurrogateAlphaBaseBaseInformation : AlphaBaseMessageSurrogate<AlphaBaseBaseInformation>
    {
        public SurrogateAlphaBaseBaseInformation(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseBaseInformation messageData, Stream stream)
        {
            List<byte> serial = GetBytesFromString(messageData.serial_id).ToList();
            // Writes the last three serial bytes and pads with leading zeros when there are fewer:
            // "1A2B" gives 00 1A 2B, and "0102030405" gives 03 04 05.
            for (int i = 3; i > 0; i--)
            {
                stream.WriteByte(serial.Count - i < 0 ? (byte)0 : serial[serial.Count - i]);
            }

            stream.WriteByte((byte)messageData.firmware_minor);
            stream.WriteByte((byte)messageData.firmware_major);
        }

        public override void ReadFromStream(AlphaBaseBaseInformation messageData, Stream stream)
        {
            // Each byte becomes two uppercase hex digits, so a serial written as "1A2B" reads back
            // as "001A2B".
            messageData.serial_id = string.Format("{0}{1}{2}", stream.ReadByte().ToString("X2"), stream.ReadByte().ToString("X2"), stream.ReadByte().ToString("X2"));
            messageData.firmware_minor = stream.ReadByte();
            messageData.firmware_major = stream.ReadByte();
        }

        private IEnumerable<byte> GetBytesFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Enumerable.Empty<byte>();
            }

            // Odd-length input gets a leading zero so that every pair parses: "ABC" becomes 0A BC.
            // Characters that are not hex make byte.Parse throw.
            if (value.Length % 2 == 1)
            {
                value = "0" + value;
            }

            return Enumerable.Range(0, value.Length / 2).Select(offset => byte.Parse(value.Substring(offset * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }
    }
}
