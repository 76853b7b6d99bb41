using System.IO;
using Elronex.ErrorDetection;

namespace Elronex.Device.SLS.TagWriter
{
    /// <summary>
    /// Checksum of SLS frames and event logs: CRC-16/CCITT with start value 0xFFFF over the rest
    /// of the stream.
    /// </summary>
    internal static class Crc
    {
        public static ushort Calculate(Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return new Crc16Ccitt(0xFFFF).ComputeChecksum(buffer.ToArray());
            }
        }
    }
}
