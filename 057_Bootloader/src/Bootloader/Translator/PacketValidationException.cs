/*
 * Exception holding a rejected frame and its validation report. ToString prints every byte in
 * two-digit hex, such as 0x55 0x0A, followed by the report, and DoBootload logs that text.
 */
using System;
using System.Linq;
using System.Text;

namespace Bootloader.Translator
{
    public class PacketValidationException : Exception
    {
        private readonly byte[] _packet;
        private readonly StringBuilder _issues;

        public PacketValidationException(byte[] packet, StringBuilder issues)
        {
            _packet = packet;
            _issues = issues;
        }

        public override string ToString()
        {
            var bytes = String.Join(" ", _packet.Select(b => String.Format("0x{0:X2}", b)));
            return String.Format("BYTES: {0}{1}{2}", bytes, Environment.NewLine, _issues);
        }
    }
}
