/*
 * Packed 8-byte header, with Checksum at offset 4 and Ack at offset 6, as the framer expects.
 */
using System.Runtime.InteropServices;

namespace NetworkFrames
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PointToPointHeader
    {
        public ushort Preamble;
        public ushort Length;
        public ushort Checksum;
        public byte Ack;
        public byte Command;
    }
}
