/*
 * Frame header fields, serialized big-endian in the order declared here.
 */
namespace MIVANOR.Domain
{
    public struct Header
    {
        public uint Preamble;
        public ushort Length;
        public byte Rest;
        public ushort MLength;
        public ushort MType;
    }
}
