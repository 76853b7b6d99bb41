/*
 * Packed 12-byte addressed-frame header, with Checksum at offset 8 and Ack at offset 10, the
 * offsets the framer relies on.
 */
using System.Runtime.InteropServices;

namespace NetworkFrames
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NetworkHeader
    {
        public ushort Preamble;
        public ushort SourceAddress;
        public ushort DestinationAddress;
        public ushort Length;
        public ushort Checksum;
        public byte Ack;
        public byte Command;
    }
}
